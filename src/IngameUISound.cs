/*
 * Plays one clip on enable, on disable or on NGUI click, as chosen by trigger. The volume is
 * scaled by the SoundManager UI volume. Playback needs the AudioSource that Awake adds, so every
 * handler checks it first.
 */
using UnityEngine;

namespace RALNEZO 
{
	public class IngameUISound : MonoBehaviour
	{
		public enum Trigger
		{
			OnEnable, //!< When the object is enabled
			OnDisable, //!< When the object gets disabled
			OnClick, //!< When the button gets clicked
		}

		public Trigger trigger = Trigger.OnClick;

		public AudioClip clip;

		[Range(0f, 1f)]public float volume = 1f;
		[Range(0f, 2f)] public float pitch = 1f;
		
		AudioSource audioSource;

		public bool stopOnDisable = true;
		
		void Awake()
		{
			Evaluation.ASSERT(clip);
			audioSource = gameObject.AddComponent<AudioSource>();
			Evaluation.ASSERT(audioSource);
		}
		
		void OnEnable()
		{
			if( null != audioSource && trigger == Trigger.OnEnable )
			{
				audioSource.pitch = pitch;
				audioSource.PlayOneShot(clip, volume*MonoSingletonUndyingPassive<SoundManager>.INST.UIVolume );
			}
		}
		
		void OnDisable()
		{
			// stopOnDisable cuts off any sound still playing, including one started on enable.
			if( null != audioSource && stopOnDisable == true )
			{
				audioSource.Stop();
			}
			
			if( null != audioSource && trigger == Trigger.OnDisable )
			{
				// A temporary object plays the clip and is destroyed once the clip ends. A 2 s
				// clip at pitch 0.5 lives 4 s, and a pitch of 0 or less destroys it at once.
				GameObject oneShot = new GameObject("IngameUISound");
				AudioSource oneShotSource = oneShot.AddComponent<AudioSource>();
				oneShotSource.pitch = pitch;
				oneShotSource.PlayOneShot(clip, volume*MonoSingletonUndyingPassive<SoundManager>.INST.UIVolume );
				Destroy(oneShot, pitch > 0f ? clip.length / pitch : 0f);
			}
		}

		void OnClick()
		{
			if( null != audioSource && trigger == Trigger.OnClick )
			{
				audioSource.pitch = pitch;
				audioSource.PlayOneShot(clip, volume*MonoSingletonUndyingPassive<SoundManager>.INST.UIVolume );
			}
		}
	}
}
