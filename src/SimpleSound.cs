/*
 * Plays one clip when its object is enabled or disabled, and stops it on disable or when a
 * GameOver event arrives. Awake adds a dedicated AudioSource and registers with GameOver, and
 * OnDestroy unregisters.
 */
using UnityEngine;

namespace RALNEZO
{
  /// <summary>
  /// script: MonoBehaviour, 목적: 사운드
  /// </summary>
  public class SimpleSound : MonoBehaviour, EventManager.IHandler
  {
    public AudioClip clip;

    [Range(0.0f, 1.0f)]
    public float volume = 1.0f;
    
    [Range(0.0f, 2.0f)]
    public float pitch = 1.0f;

    public Trigger trigger = Trigger.OnEnable;
    public bool stopOnDisable = true;

    private AudioSource audioSource;

    public enum Trigger
    {
      OnEnable,
      OnDisable
    }

    void Awake()
    {
      Evaluation.ASSERT(this.clip);

      this.audioSource = this.gameObject.AddComponent<AudioSource>();
      Evaluation.ASSERT(this.audioSource);

      GameOver.Register(this);
    }

    void OnDestroy()
    {
      GameOver.Unregister(this);
    }

    void OnEnable()
    {
      if (null != this.audioSource && Trigger.OnEnable == this.trigger)
      {
        this.audioSource.pitch = this.pitch;
        // The final volume is volume times the SoundManager FX volume; for example, 0.8 × 0.5
        // gives 0.4.
        this.audioSource.PlayOneShot(this.clip, this.volume * MonoSingletonUndyingPassive<SoundManager>.INST.FXVolume);
      }
    }

    void OnDisable()
    {
      if (null != this.audioSource && this.stopOnDisable)
      {
        this.audioSource.Stop();
      }

      if (null != this.audioSource && Trigger.OnDisable == this.trigger)
      {
        // A disabled object cannot keep its sound going, so a temporary object at the same
        // position plays the clip. That object is destroyed after clip length divided by pitch;
        // for example, a 2 s clip at pitch 0.5 gives 4 s, and pitch 0 destroys it at once.
        GameObject oneShot = new GameObject("SimpleSound");
        oneShot.transform.position = this.transform.position;
        AudioSource oneShotSource = oneShot.AddComponent<AudioSource>();
        oneShotSource.pitch = this.pitch;
        oneShotSource.PlayOneShot(this.clip, this.volume * MonoSingletonUndyingPassive<SoundManager>.INST.FXVolume);
        Destroy(oneShot, this.pitch > 0f ? this.clip.length / this.pitch : 0f);
      }
    }

    /// <summary>
    /// IEvent event hanler
    /// </summary>
    /// <param name="iEvent"></param>
    public void OnEvent(IEvent iEvent)
    {
      if (iEvent is GameOver)
      {
        if (null != this.audioSource)
        {
          this.audioSource.Stop();
        }
      }
    }
  }
}
