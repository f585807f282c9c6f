// Part of the NGUI stand-in (the user-interface kit): plays a clip on a UI event (nothing is
// heard); Passive ones only play when a script calls Play.
using UnityEngine;

public partial class UIPlaySound : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, Custom, OnEnable, OnDisable, Passive }

	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
	public float volume = 1f;
	public float pitch = 1f;

	bool canPlay
	{
		get
		{
			if (!enabled) return false;
			UIButton btn = GetComponent<UIButton>();
			return btn == null || btn.isEnabled;
		}
	}

	protected virtual void OnHover(bool isOver)
	{
		if (trigger == (isOver ? Trigger.OnMouseOver : Trigger.OnMouseOut) && canPlay) Play();
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease) && canPlay) Play();
	}

	protected virtual void OnClick()
	{
		if (trigger == Trigger.OnClick && canPlay) Play();
	}

	bool mLooping;

	public void Play()
	{
		NGUITools.PlaySound(audioClip, volume, pitch);
	}

	/// <summary>Plays the clip over and over until Stop (nothing is heard).</summary>
	public void PlayLoop()
	{
		mLooping = audioClip != null;
	}

	public void Stop()
	{
		mLooping = false;
	}
}
