/*
 * Plays AudioSources for callers and tracks them in three maps, one per sound type, keyed by
 * instance ID, each entry keeping the source's own base volume. Playing scales a source's volume
 * by its type's volume. Pause, resume and volume-change events walk every tracked source through
 * one shared loop with a per-source callback. Awake reads the saved volumes, and UI volume always
 * follows the SFX setting. Entries leave a map only through stop or a later play of the same
 * source.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RALNEZO
{
	public class SoundManager : MonoSingletonUndyingPassive<SoundManager>, EventManager.IHandler
	{
		public enum Type
		{
			FX,
			UI,
			BGM,
		}
		/// <summary>
		/// Per-source action used by ProcessAllAudio; the float is the volume of that source's
		/// type.
		/// </summary>
		private delegate void Callback(AudioInfo info, float var);

		/// <summary>
		/// volume is the source's unscaled base, restored on stop. paused records whether the
		/// source was playing when the game paused.
		/// </summary>
		private class AudioInfo
		{
			public AudioSource audio;
			public float volume;
			public bool paused;
		}
		private	bool		gamePaused = false;
		public float masterVolume = 1f;
		private float fxVolume = 1f;
		private float bgmVolume = 1f;
		private float uiVolume = 1f;
		private Dictionary<int, AudioInfo> fxs = new Dictionary<int, AudioInfo>();
		private Dictionary<int, AudioInfo> uis = new Dictionary<int, AudioInfo>();
		private Dictionary<int, AudioInfo> bgms = new Dictionary<int, AudioInfo>();
		#region static function
		/// <summary>
		/// The static entry points do nothing when no instance exists.
		/// </summary>
		public static void Play (AudioSource audio, Type type)
		{
			if(null == INST)
			{
				return;
			}
			INST.play(audio, type);
		}
		public static void Stop (AudioSource audio, Type type)
		{
			if(null == INST)
			{
				return;
			}
			INST.stop(audio, type);
		}
		public static bool Contanin(AudioSource audio, Type type)
		{
			if(null == INST)
			{
				return false;
			}
			return INST.contain(audio, type);
		}
		#endregion
		#region public functions
		public float FXVolume{
			get { return fxVolume; }
		}
		public float BgmVolume{
			get { return bgmVolume; }
		}
		public float UIVolume{
			get { return uiVolume; }
		}

		public void Awake()
		{
			masterVolume = AudioListener.volume;
			bgmVolume = PlayerPrefs.GetFloat("GameSetting.BGM", 1);
			fxVolume = PlayerPrefs.GetFloat("GameSetting.SFX", 1);
			// UI volume starts equal to the SFX setting; both default to 1 when nothing is saved.
			uiVolume = fxVolume;

			PauseGame.Register(this);
			OptionButtonEvent.Register(this);
		}

		private void OnDestroy()
		{
			PauseGame.Unregister(this);
			OptionButtonEvent.Unregister(this);
		}
		public void OnEvent(IEvent iEvent)
		{
			if(iEvent is PauseGame)
			{
				PauseGame pauseGame = iEvent as PauseGame ;
				// Repeated events with the same pause value are ignored. A second pause would
				// otherwise overwrite each paused flag with false, because the sources would no
				// longer be playing.
				if(gamePaused == pauseGame.pause)
				{
					return;
				}
				gamePaused = pauseGame.pause;
				if(gamePaused)
				{
					// manual decides whether music pauses as well; a non-manual pause leaves BGM
					// playing.
					bool manual = pauseGame.manual;
					PauseAll(manual);
				}
				else
				{
					// Resume always includes music; music that was never paused is not
					// restarted.
					ResumeAll(true);
				}
			}
			else if(iEvent is OptionButtonEvent)
			{
				OptionButtonEvent buttonEvent = iEvent as OptionButtonEvent ;
				if(Define.OptionAction.SFXVolume == buttonEvent.action)
				{
					// One slider sets both the effects and UI volumes, and Dirty rescales every
					// tracked source at once.
					fxVolume = buttonEvent.value;
					uiVolume = buttonEvent.value;
					Dirty();
				}
				else if(Define.OptionAction.BGMVolume == buttonEvent.action)
				{
					bgmVolume = buttonEvent.value;
					Dirty();
				}
			}
		}
		#endregion
		#region core functions
		private void play (AudioSource audio, Type type)
		{
			if(null == audio)
			{
				return;
			}
			// Unknown types fall back to the effects volume, matching GetList.
			float volume = (fxVolume);
			if(Type.FX == type)
			{
				volume = (fxVolume);
			}
			else if(Type.UI == type)
			{
				volume = (uiVolume);
			}
			else if(Type.BGM == type)
			{
				volume = (bgmVolume);
			}
			// A type volume below 0.1 skips the sound and leaves it untracked. For example, with
			// SFX at 0.05 no effects play, while BGM at 0.1 still plays.
			if(volume < 0.1f)		// the minimal!
			{
				return ;
			}

			// Removing first stops any earlier entry for the same source and puts its base volume
			// back, so the base is not read scaled and Add cannot throw on a duplicate key.
			RemoveIfExist(audio, type);

			AudioInfo info = new AudioInfo();
			info.audio = audio;
			info.volume = audio.volume;

			// Example: a source at 0.8 with BGM volume 0.5 plays at 0.4, and 0.8 is kept as its
			// base.
			audio.volume = volume * audio.volume;
			audio.Play();

			Dictionary<int, AudioInfo> list = GetList(type);
			list.Add(audio.GetInstanceID(), info);
		}
		private void stop (AudioSource audio, Type type)
		{
			if(null == audio)
			{
				return;
			}

			int id = audio.GetInstanceID();
			Dictionary<int, AudioInfo> list = GetList(type);
			AudioInfo info = null;
			list.TryGetValue(id, out info);
			// Untracked sources are left alone and not even stopped.
			if(null == info)
			{
				return;
			}
			if(null != info.audio)
			{
				info.audio.Stop();
				info.audio.volume = info.volume;
			}

			list.Remove(id);
		}
		private bool contain(AudioSource audio, Type type)
		{
			Dictionary<int, AudioInfo> list = GetList(type);
			return (list.ContainsKey(audio.GetInstanceID())); 
		}
		#endregion
		#region help functions
		private Dictionary<int, AudioInfo> GetList(Type type)
		{
			switch(type)
			{
			case Type.BGM:
				return bgms;
			case Type.UI:
				return uis;
			default:
				return fxs;
			}
		}
		private void RemoveIfExist(AudioSource audio, Type type)
		{
			Evaluation.ASSERT(audio);
			if(null == audio)
			{
				return;
			}
			int id = audio.GetInstanceID();
			Dictionary<int, AudioInfo> list = GetList(type);
			AudioInfo info = null;
			list.TryGetValue(id, out info);
			if(null == info)
			{
				return;
			}
			if(null != info.audio)
			{
				info.audio.Stop();
				info.audio.volume = info.volume;
			}
			list.Remove(id);
		}
		private void PauseAll(bool encludeBGM)
		{
			ProcessAllAudio(Pause, encludeBGM);
		}
		private void ResumeAll(bool encludeBGM)
		{
			ProcessAllAudio(Resume, encludeBGM);
		}
		private	void Dirty()
		{
			ProcessAllAudio(ChangeVolume, true);
			NGUITools.soundVolume = uiVolume;
		}
		private void ChangeVolume(AudioInfo info, float masterVol)
		{
			if(null != info && null != info.audio)
			{
				// Recomputes from the stored base so changes never compound. A base of 0.8 set to
				// 0.5 and then to 1.0 gives 0.4 and then 0.8.
				info.audio.volume = masterVol * info.volume;
			}
		}
		private void Pause(AudioInfo info, float masterVol)
		{
			if(null != info && null != info.audio)
			{
				// Recorded before Pause, which stops isPlaying from reporting true, so Resume
				// later restarts only the sounds that were audible.
				info.paused = info.audio.isPlaying;
				info.audio.Pause();
			}
		}
		private void Resume(AudioInfo info, float masterVol)
		{
			if(null != info && null != info.audio)
			{
				// Only sources that were paused while playing are restarted, so currently playing
				// and finished sounds are left as they are.
				if(info.paused && !info.audio.isPlaying)
				{
					info.paused = false;
					info.audio.Play();
				}
			}
		}
		/// <summary>
		/// Effects and UI are always visited, BGM only when encludeBGM is true, and each callback
		/// receives its own type's volume.
		/// </summary>
		private void ProcessAllAudio(Callback callback, bool encludeBGM)
		{
			foreach(KeyValuePair<int, AudioInfo> pair in fxs)
			{
				AudioInfo info = pair.Value;
				callback(info, this.fxVolume);
			}
			foreach(KeyValuePair<int, AudioInfo> pair in uis)
			{
				AudioInfo info = pair.Value;
				callback(info, this.uiVolume);
			}
			if(!encludeBGM)
			{
				return;
			}
			foreach(KeyValuePair<int, AudioInfo> pair in bgms)
			{
				AudioInfo info = pair.Value;
				callback(info, this.bgmVolume);
			}
		}
		#endregion
	}
}
