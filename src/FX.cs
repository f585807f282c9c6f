/*
 * Wraps a prefab made of audio sources, particle systems and IFL children so they can be played,
 * paused, stopped and polled as one effect. OnEnable collects the child components once. Play,
 * Pause and Stop then loop over those arrays, and the paused and stoped flags they set feed
 * IsAlive and IsPlaying. With aliveOnlyInCamera set, leaving every camera's view calls Stop, which
 * lets a poller such as FXAutoDestroy2 see the effect as finished.
 */
using UnityEngine;

namespace RALNEZO
{
  public class FX : MonoBehaviour
  {
    /// <summary>
    /// Key the factory uses to pool this effect, so it must equal a Define.FxType name; prefabs
    /// left at the None name are skipped when loading.
    /// </summary>
    public string effectType = Define.FxType.None.ToString();
    public Define.Scene exclusiveScene = Define.Scene.None;
    public bool aliveOnlyInCamera = true;

    protected AudioSource[] audios = null;
    protected ParticleSystem[] particles = null;
    protected IFL[] ifls = null;
    protected bool paused = false;
    protected bool stoped = false;

    private bool initialized = false;

    /// <summary>
    /// The initialized guard means collection runs on first activation only, so child components
    /// added later are never picked up.
    /// </summary>
    private void OnEnable()
    {
      if (false == initialized)
      {
        this.audios = this.gameObject.GetComponentsInChildren<AudioSource>();
        this.particles = this.gameObject.GetComponentsInChildren<ParticleSystem>();
        // Audio and particle lookups skip inactive children, but IFL lookups include them because
        // Stop deactivates their GameObjects and a later Play must find them again.
        this.ifls = this.gameObject.GetComponentsInChildren<IFL>(true);
        initialized = true;

        // The empty MeshRenderer exists only so Unity has a renderer to report visibility for,
        // which is what makes OnBecameInvisible fire; shadows are turned off on it.
        if (null == this.renderer && this.aliveOnlyInCamera)
        {
          MeshRenderer renderer = this.gameObject.AddComponent<MeshRenderer>();
          renderer.receiveShadows = false;
          renderer.castShadows = false;
        }
      }
    }

    private void OnBecameInvisible()
    {
      if (this.aliveOnlyInCamera)
      {
        Stop();
      }
    }

    /// <summary>
    /// Play with particle or sound.
    /// </summary>
    public void Play()
    {
      // Activating first runs OnEnable, which fills the component arrays on the first Play;
      // looping before this would find them still null.
      this.gameObject.SetActive(true);

      if (null != this.audios)
      {
        for (int i = 0; i < this.audios.Length; ++i)
        {
          SoundManager.Play(this.audios[i], SoundManager.Type.FX);
        }
      }

      if (null != this.particles)
      {
        for (int i = 0; i < this.particles.Length; ++i)
        {
          // Clear before Play restarts each particle system from empty, so a replayed or resumed
          // effect starts over rather than continuing.
          this.particles[i].Clear();
          this.particles[i].Play();
        }
      }

      if (null != this.ifls)
      {
        for (int i = 0; i < this.ifls.Length; ++i)
        {
          this.ifls[i].gameObject.SetActive(true);
          this.ifls[i].enabled = true;
        }
      }

      // Play resets both flags, so it also ends an earlier pause or stop.
      this.paused = false;
      this.stoped = false;
    }

    /// <summary>
    /// Pause effect.
    /// </summary>
    public void Pause()
    {
      // A repeated Pause returns at once, so the sound stop calls run only once per pause.
      if (this.paused)
      {
        return;
      }
      
      if (null != audios)
      {
        for (int i = 0; i < this.audios.Length; ++i)
        {
          // Audio is stopped through SoundManager, not paused, while particle systems keep their
          // state through Pause.
          SoundManager.Stop(this.audios[i], SoundManager.Type.FX);
        }
      }
      
      if (null != particles)
      {
        for (int i = 0; i < this.particles.Length; ++i)
        {
          this.particles[i].Pause();
        }
      }

      if (null != this.ifls)
      {
        for (int i = 0; i < this.ifls.Length; ++i)
        {
          // IFL objects stay active but disabled here, unlike Stop, which also deactivates them.
          this.ifls[i].enabled = false;
        }
      }
      
      this.paused = true;
    }

    /// <summary>
    /// Stop effect.
    /// </summary>
    public void Stop()
    {
      if (null != audios)
      {
        for (int i = 0; i < this.audios.Length; ++i)
        {
          SoundManager.Stop(this.audios[i], SoundManager.Type.FX);
        }
      }

      if (null != particles)
      {
        for (int i = 0; i < this.particles.Length; ++i)
        {
          if (null != this.particles[i])
          {
            this.particles[i].Stop();
          }
        }
      }

      if (null != this.ifls)
      {
        for (int i = 0; i < this.ifls.Length; ++i)
        {
          this.ifls[i].gameObject.SetActive(false);
          this.ifls[i].enabled = false;
        }
      }

      // stoped stays set until the next Play, and while it is set both IsAlive and IsPlaying
      // return false.
      this.stoped = true;
    }

    /// <summary>
    /// Sound and particle are played or paused.
    /// </summary>
    /// <returns></returns>
    public bool IsAlive()
    {
      // A stop outranks a pause, and a paused effect counts as alive even though nothing is
      // running; otherwise the live component state decides.
      if (this.stoped)
      {
        return false;
      }

      if (this.paused)
      {
        return true;
      }

      return IsPlaying();
    }

    /// <summary>
    /// Check the sound and particle is alive.
    /// </summary>
    /// <returns>True when sound or particle is alive.</returns>
    public bool IsPlaying()
    {
      if (this.stoped)
      {
        return false;
      }

      // Returns true as soon as any audio source, particle system, or active and enabled IFL is
      // running, and false when none are.
      if (null != audios)
      {
        for (int i = 0; i < this.audios.Length; ++i)
        {
          if (this.audios[i].isPlaying)
          {
            return true;
          }
        }
      }
      
      if (null != particles)
      {
        for (int i = 0; i < this.particles.Length; ++i)
        {
          if (this.particles[i].isPlaying)
          {
            return true;
          }
        }
      }

      if (null != this.ifls)
      {
        for (int i = 0; i < this.ifls.Length; ++i)
        {
          if (this.ifls[i].gameObject.activeInHierarchy && this.ifls[i].enabled)
          {
            return true;
          }
        }
      }

      return false;
    }

    public bool IsPaused()
    {
      if (this.paused)
      {
        return true;
      }

      if (null != audios)
      {
        for (int i = 0; i < this.audios.Length; ++i)
        {
          if (this.audios[i].isPlaying)
          {
            return true;
          }
        }
      }

      if (null != particles)
      {
        for (int i = 0; i < this.particles.Length; ++i)
        {
          if (this.particles[i].isPlaying)
          {
            return true;
          }
        }
      }

      if (null != this.ifls)
      {
        for (int i = 0; i < this.ifls.Length; ++i)
        {
          if (this.ifls[i].gameObject.activeInHierarchy && !this.ifls[i].enabled)
          {
            return true;
          }
        }
      }

      return false;
    }
  }
}
