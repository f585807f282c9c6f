using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Hands out effects by type: skid marks and wheel smoke as drawn strips, every other type as a
    /// sound whose clip the scene's FXManager object holds (sounds, by Define.EffectType). Release
    /// takes an effect back; an effect that is not managed releases itself when it has played.
    /// </summary>
    public class FXManager : MonoSingleton<FXManager>
    {
        public AudioClip[] sounds = new AudioClip[0];

        public Effect Create(Define.EffectType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.transform.parent = transform;
            switch (type)
            {
            case Define.EffectType.SKIDMARK:
                go.AddComponent<MeshRenderer>();
                return go.AddComponent<SkidMark>();
            case Define.EffectType.WHEELSMOKE:
                go.AddComponent<MeshRenderer>();
                return go.AddComponent<WheelSmoke>();
            default:
                SoundEffect sound = go.AddComponent<SoundEffect>();
                int index = (int)type;
                sound.source.clip = index < sounds.Length ? sounds[index] : null;
                return sound;
            }
        }

        public void Release(Effect effect)
        {
            if (null != effect)
            {
                Destroy(effect.gameObject);
            }
        }
    }
}
