/*
 * Helpers for NGUI tweens. TweenForceEnd snaps every child tween to its end, TweenNumber counts a
 * label's number toward a target, and TweenPlayAll waits for all child tweens, or a time limit,
 * before running a callback. When its limit expires, TweenPlayAll adds TweenForceEnd, whose call
 * to TweenNumber.Stop jumps each count to its target and fires its callback.
 */
using UnityEngine;
using System;

namespace RALNEZO
{
	public class TweenForceEnd : MonoBehaviour
	{
		void Start()
		{
			UITweener[] tweens = gameObject.GetComponentsInChildren<UITweener>();
			foreach(var it in tweens) {
				// A factor of 1 is the end state. Number tweens are stopped separately because
				// they are not UITweeners.
				it.tweenFactor = 1.0f;
			}

			TweenNumber[] numberTweens = gameObject.GetComponentsInChildren<TweenNumber>();
			foreach(var it in numberTweens) {
				it.Stop();
			}

			Destroy(this);
		}
	}
	
	public class TweenNumber : MonoBehaviour
	{ 
		public System.Action	callback = null;
		public bool				initialized = false;
		
		private string			prefix = string.Empty;
		private string			suffix = string.Empty;
		
		private long			to = 0;
		private double			current = 0;
		private bool			hugeNumber = false;
		private double			speed = 0;
		
		private UILabel			label = null;
		private TweenScale		scaleTween = null;
		
		void Awake()
		{
			label = GetComponent<UILabel>();
			Evaluation.ASSERT(null != label);
			// Stopping here starts the component disabled, so Update runs only after Play or Set
			// enables it.
			Stop();
		}
		
		void Update()
		{
			current += speed * RealTime.deltaTime;

			// Once current passes the target, it is snapped back to it and Stop disables the
			// component.
			if(to < current) {
				current = to;
				OnFinished();
			}

			Upload();
		}
		
		public void Init(long value)
		{
			Init(value, string.Empty, string.Empty, false, true);
		}
		
		public void Init(long value, string _prefix, string _suffix)
		{
			Init(value, _prefix, _suffix, false, true);
		}
		
		public void Init(long value, string _prefix, string _suffix,
		                 bool _hugeNumber, bool scaleAnimation)
		{
			current = value;
			to = value;
			prefix = _prefix;
			suffix = _suffix;
			hugeNumber = _hugeNumber;

			if(false == scaleAnimation) {
				scaleTween = null;
			} else {
				scaleTween = GetComponent<TweenScale>();
			}
			
			Upload();
			initialized = true;
		}
		
		public void Play(long newTo, float durationSec)
		{
			if(to == newTo) {
				return;
			}

			PlaySound();

			to = newTo;
			double abs = to - current;

			// Counting from 0 to 1000 over 2 seconds gives 500 per second. Durations under a
			// millisecond use the largest speed, so the next Update passes the target at once.
			if(durationSec < 0.001f) {
				speed = double.MaxValue;
			} else {
				speed = abs / durationSec;
			}
			
			enabled = true;

			if(null != scaleTween) {
				scaleTween.ResetToBeginning();
				scaleTween.PlayForward();
			}
		}

		public void Set(long newValue)
		{
			if(to == newValue) {
				return;
			}
			
			to = newValue;
			current = to;
			speed = double.MaxValue;
			enabled = true;

			if(null != scaleTween) {
				scaleTween.ResetToBeginning();
				scaleTween.PlayForward();
			}
		}

		public void AddAndPlay(int add, float durationSec)
		{
			// The new target is the current target plus add, not the displayed value.
			long from = to + add;
			Play(from, durationSec);
		}
		
		public void Stop()
		{
			current = to;
			enabled = false;

			// The callback runs on every Stop, including a forced stop from TweenForceEnd.
			if(null != callback) {
				callback();
			}

			Upload();
			StopSound();
		}
		
		public void Upload()
		{
			string text = string.Empty;
			if(false == hugeNumber) {
				text = ((long)current).Thousand();
			} else {
				text = Utility.FormatHugeNum((long)current);
			}

			label.text = string.Format("{0}{1}{2}", prefix, text, suffix);
		}
		
		private void OnFinished()
		{
			// The callback runs once, inside Stop.
			Stop();
		}

		private void PlaySound()
		{
			UIPlaySound[] sounds = gameObject.GetComponents<UIPlaySound>();
			foreach(var it in sounds) {
				// Only sounds with the Passive trigger are looped while counting and stopped
				// afterwards.
				if(it.trigger != UIPlaySound.Trigger.Passive) {
					continue;
				}

				it.PlayLoop();
			}
		}

		private void StopSound()
		{
			UIPlaySound[] sounds = gameObject.GetComponents<UIPlaySound>();
			foreach(var it in sounds) {
				if(it.trigger != UIPlaySound.Trigger.Passive) {
					continue;
				}
				
				it.Stop();
			}
		}
	}

	public class TweenPlayAll : MonoBehaviour
	{
		/// <summary>
		/// resetToBegin and onFinished are not serialized, so code must set them before Start runs.
		/// </summary>
		[NonSerialized]
		public System.Action
						onFinished = null;
		[NonSerialized]
		public bool		resetToBegin = false;
		public bool		destroyTween = false;
		public float	playDuration = 0.0f; // do never end. use only positive value.

		private UITweener[]				tweens;
		private int						playingCount;
		private float					elapsed;

		private void Start()
		{
			tweens = gameObject.GetComponentsInChildren<UITweener>();
			
			foreach(UITweener o in tweens) {
				// Each child's finish handlers are replaced by this counter, so other handlers on
				// those tweens no longer run.
				o.onFinished.Clear();
				o.onFinished.Add(new EventDelegate(OnTweenFinished));
			}
			
			Play();
		}

		private void Play()
		{
			elapsed = 0.0f;

			playingCount = tweens.Length;
			if(0 == playingCount) {
				Finish();
				return;
			}
			
			// Without resetToBegin, the tweens are left as they are and are only counted.
			if(false == resetToBegin) {
				return;
			}
			
			foreach(UITweener o in tweens) {
				o.ResetToBeginning();
				o.PlayForward();
			}
		}

		private void Update()
		{
			// A playDuration below 0.001 disables the time limit. With 2.0, the tweens are forced
			// to their end about two seconds after Start.
			if(playDuration < 0.001f) {
				return;
			}

			elapsed += Time.deltaTime;

			if(playDuration <= elapsed) {
				gameObject.AddComponent<TweenForceEnd>();
				Finish();
			}
		}
		
		public void OnTweenFinished()
		{
			--playingCount;
			if(0 >= playingCount) {
				Finish();
			}
		}

		private void Finish()
		{
			if(null != onFinished) {
				onFinished();
			}

			if(destroyTween) {
				foreach(UITweener o in tweens) {
					Destroy(o);
				}
			}
			
			Destroy(this);
		}
	}
} // end of namespace
