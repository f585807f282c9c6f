/*
 * One row of the score board. Play counts a GameRecord value up from zero on the first child that
 * has a TweenNumber. For the Exp and Mito rows, an event icon may show when a GM setting turns a
 * boost on. The child object is shown when the best score was updated or the game is offline. The
 * row then reports its type to ScoreBoard.Inst. Start hides every child, and Play reveals all of
 * them except child.
 */
using System;
using UnityEngine;

namespace RALNEZO {
	public class ScoreElement : MonoBehaviour {
		public enum Type {
			None,
			TotalScore,
			Distance,
			Combo,
			Exp,
			KillHUV,
			BonusPoint,
			Mito,
		}
		
		public Type type = Type.None;
		public GameObject child;
		
		public float durationSec = 1.0f;

		TweenNumber tweenNumber;
		public GameObject eventIcon;
		private bool activeEventIcon = false;

		// Shared Component ----------
		public void Start()
		{	
			// Uses the first direct child that carries a TweenNumber.
			for( int i = 0, e = base.transform.childCount ; i < e ; ++i ) {
				tweenNumber = base.transform.GetChild(i).gameObject.GetComponent<TweenNumber>();
				if( null != tweenNumber ) {
					break;
				}
			}
			Evaluation.ASSERT(null != tweenNumber);
			
			// private 으로 바꾸면 통합이 필요한 부분
			ShowTitleOnly(); 

			// anim 에서 활성화 시킴
			if (null != eventIcon) 
			{
				eventIcon.SetActive (false);
			}
		}

		void ShowTitleOnly()
		{
			gameObject.SetActive(true);
			
			// Hides every direct child while the row object itself stays active.
			foreach( Transform t in base.transform ) {
				t.gameObject.SetActive(false);
			}
		}

		void ShowAllExceptChild()
		{
			gameObject.SetActive(true);
			
			foreach( Transform t in base.transform ) {
				// Child stays hidden until OnAllTweenFinished decides whether to show it.
				if( null != child && t == child.transform ) {
					t.gameObject.SetActive(false);
					continue;
				}
				
				t.gameObject.SetActive(true);
			}
		}

		// Child Component ---------
		public void Play()
		{
			switch( type ) {
			case Type.TotalScore:
				{
					tweenNumber.Init(0L);
					tweenNumber.Play(Singleton<GameRecord>.Inst.score, durationSec);
					// Every row sets OnEventIconAction as the tween callback, which leads to
					// OnAllTweenFinished.
					tweenNumber.callback = OnEventIconAction;
				}
				break;
			case Type.Distance:
				{
					tweenNumber.Init(0L, string.Empty, "m");
					tweenNumber.Play(Singleton<GameRecord>.Inst.distance, durationSec);
					tweenNumber.callback = OnEventIconAction;
				}
				break;
			case Type.Combo:
				{
					tweenNumber.Init(0L);
					tweenNumber.Play(Singleton<GameRecord>.Inst.bestComboCount, durationSec);
					tweenNumber.callback = OnEventIconAction;
				}
				break;
			case Type.Exp:
				{	
					tweenNumber.Init(0L);
					tweenNumber.Play(Singleton<GameRecord>.Inst.experience, durationSec);

					GMSettingListener.GMValues gmValue;
					// When the setting is absent, activeEventIcon keeps its earlier value, which
					// starts false.
					if (MonoSingletonUndyingPassive<GMSettingListener>.INST.Get("event_exp_boost", out gmValue))
					{
						this.activeEventIcon = gmValue.BoolValue;
					}
					tweenNumber.callback = OnEventIconAction;
				}
				break;
			case Type.KillHUV:
				{
					tweenNumber.Init(0L);
					tweenNumber.Play(Singleton<GameRecord>.Inst.huvkillcnt, durationSec);
					tweenNumber.callback = OnEventIconAction;
				}
				break;
			case Type.BonusPoint:
				{
					tweenNumber.Init(0L, string.Empty, "%");
					tweenNumber.Play(Singleton<GameRecord>.Inst.bonusPointBoost, durationSec);
					tweenNumber.callback = OnEventIconAction;
				}
				break;
			case Type.Mito: 
				{
					tweenNumber.Init(0L);
					tweenNumber.Play(Singleton<GameRecord>.Inst.mito, durationSec);

					GMSettingListener.GMValues gmValue;
					if (MonoSingletonUndyingPassive<GMSettingListener>.INST.Get("event_mito_boost", out gmValue))
					{
						this.activeEventIcon = gmValue.BoolValue;
					}
					tweenNumber.callback = OnEventIconAction;
				}
				break;
			default:
				// None or any unlisted type asserts and returns without revealing the row's
				// children.
				Evaluation.ASSERT(false);
				return;
			}

			ShowAllExceptChild();
		}

		private void OnEventIconAction()
		{
			// With the icon on, the report waits for the icon's TweenAlpha to finish. Otherwise it
			// happens at once.
			if (null != this.eventIcon && this.activeEventIcon)
			{
				var tweenAlpha = this.eventIcon.GetComponent<TweenAlpha>();
				Evaluation.ASSERT(tweenAlpha);
				tweenAlpha.onFinished.Add( new EventDelegate(this.OnAllTweenFinished));
				this.eventIcon.SetActive(true);
			}
			else
			{
				this.OnAllTweenFinished();
			}
		}

		public void OnAllTweenFinished()
		{
			UITweener tweener = null;
			
			if (null != child) {
				if( Singleton<GameRecord>.Inst.bestScoreUpdated || false == BinaryProperty.isOnline ) {
					child.SetActive(Singleton<GameRecord>.Inst.bestScoreUpdated || false == BinaryProperty.isOnline);
					
					UITweener[] tweeners = child.GetComponents< UITweener >();
					// Waits on the longest tweener with style Once, since looping and ping-pong
					// tweeners are skipped. For example, with durations of 0.5 and 1.2, the report
					// waits for the 1.2 tweener.
					float busiestTime = 0.0f;
					foreach( UITweener t in tweeners ) {
						if( true == t.style.Equals(UITweener.Style.Once) && busiestTime < t.duration ) {
							tweener = t;
							busiestTime = t.duration;
						}
					}				
				}
			}
			
			if( null != tweener ) {
				tweener.onFinished.Add(new EventDelegate(OnChildTweenFinished));
			}
			else {
				// With no child tweener to wait for, the row reports immediately.
				ScoreBoard.Inst.OnTweenFinished(type);
			}
		}

		public void OnChildTweenFinished()
		{
			ScoreBoard.Inst.OnTweenFinished(type);
		}
	}
}
