using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// A sound effect of FXManager: plays its clip from an AudioSource where its input places it.
    /// Unmanaged, it goes back to FXManager once its clip has played.
    /// </summary>
    public class SoundEffect : Effect
    {
        public AudioSource source;
        private float endAt;

        protected override void Awake()
        {
            source = gameObject.AddComponent<AudioSource>();
        }

        public override void Play()
        {
            // Through SoundManager, as FX does, so the SFX option reaches the effect.
            SoundManager.Play(source, SoundManager.Type.FX);
            endAt = Time.time + (null != source.clip ? source.clip.length : 0f);
        }

        public override void Stop()
        {
            SoundManager.Stop(source, SoundManager.Type.FX);
        }

        public override bool IsPlaying()
        {
            return source.isPlaying;
        }

        public override void SetPitch(float pitch)
        {
            source.pitch = pitch;
        }

        public override void SetVolume(float vol)
        {
            source.volume = vol;
        }

        private void Update()
        {
            if (source.isPlaying && !source.loop && endAt <= Time.time)
            {
                source.Stop();
                if (!input.managed && null != FXManager.Inst)
                {
                    FXManager.Inst.Release(this);
                }
            }
        }
    }
}
