/*
 * Shows a one-time "rate us" prompt and keeps its progress on the server under the tag "RateUs".
 * TryOpen creates a single persistent instance. Its Start asks the server for the saved state, and
 * the events it registers for then move that state forward. A successful finish of the configured
 * stage moves it to Satisfied. A later daily-attendance Close event opens the popup, whose answer
 * becomes Rated, Later or Refused. When the server confirms a save of Rated, the state moves to
 * Rewarded, a message-box list is requested and the object destroys itself.
 */
using UnityEngine;
using RALNEZO.Content.Generic;
using RALNEZO.Network;
using GameResource;
namespace RALNEZO
{
	public class RateUs : MonoBehaviour, EventManager.IHandler
	{			
		private const string key = "RateUs";
		private const string svrTag = "RateUs";
		private const string targetStage = "RateAfterThisStage";
		/// <summary>
		/// Live-instance counter: Create adds one and DestroyRate removes one, so TryOpen refuses
		/// while an instance exists or is being torn down.
		/// </summary>
		private static int allocCount = 0;
		/// <summary>
		/// Values travel to the server as their ToString names and come back through Enum.Parse, so
		/// renaming a member changes what is stored. The field starts as Invalid, the first member,
		/// so stage events are ignored until GetDataRes sets a real state.
		/// </summary>
		private enum State
		{
			Invalid,
			None,
			Satisfied,
			Rated,
			Later,
			Refused,
			Rewarded,
		}
		private State state;	
		/// <summary>
		/// Time.time threshold for ShowPopUp. It starts at 0, so the first popup is not held back.
		/// </summary>
		private float sleepUntil;
		
		#region MonoBehaviour
		
		private static RateUs Inst = null;
		/// <summary>
		/// Opens only when the target-stage property exists and no instance is alive.
		/// </summary>
		public static void TryOpen()
		{
			if (false == BinaryProperty.Has(targetStage))
				return;

			if (null != Inst)
				return;
			
			if (0 != allocCount)
				return;

			Create();
		}
		
		private static void Create()
		{
			allocCount++;
			var go = new GameObject(key);
			go.AddComponent<RateUs>();
		}
		
		/// <summary>
		/// Registers for the four event types that drive OnEvent and keeps the object across scene
		/// loads; DestroyRate undoes each step.
		/// </summary>
		private void Awake ()
		{
			Inst = this;
			GameObject.DontDestroyOnLoad(gameObject);
			
			EndStageRes.Register(this);
			DailyAttendState.Register(this); 
			GetDataRes.Register(this);
			SetDataRes.Register(this);
		}
		
		/// <summary>
		/// Loads the stored state; the reply arrives as GetDataRes in OnEvent.
		/// </summary>
		private void Start () 
		{
			var req = GetDataReq.Instance();
			req.datatag = svrTag;
			Proxy.Send(req, false);
		}
		
		#endregion
		
		#region EventManager.IHandler

		public void OnEvent (IEvent iEvent)
		{
			// Refused and Rewarded are final: every later event is ignored.
			if (State.Refused == state || State.Rewarded == state)
				return;
			
			if (iEvent is EndStageRes)
			{
				// Only advances from None, so it waits until the server state has loaded as empty.
				if (State.None != state)
					return;

				var target = BinaryProperty.Get(targetStage);
				var res = iEvent as EndStageRes;
				if (string.IsNullOrEmpty(target) == true || 0 != res.errorcode || res.id != target)
					return;
				
				ChangeStateAndNotify(State.Satisfied);
			}
			else if (iEvent is DailyAttendState)
			{
				// The popup appears only after the attendance dialog closes, and only in Satisfied
				// or Later.
				if (State.Satisfied != state && State.Later != state)
					return;
				
				var status = iEvent as DailyAttendState;
				if (Define.DailyAttendAction.Close != status.action)
					return;
				
				ShowPopUp();
			}
			else if (iEvent is GetDataRes)
			{
				var res = iEvent as GetDataRes;
				if (0 != res.errorcode || svrTag != res.datatag)
					return;
				
				// An empty stored value means nothing was saved yet.
				if (true == string.IsNullOrEmpty(res.datavalue))
					state = State.None;
				else
					state = (State)System.Enum.Parse(typeof(State), res.datavalue);
				
				if (State.Rewarded == state || State.Refused == state)
				{
					DestroyRate();
				}
				else if (State.Rated == state)
				{
					ChangeStateAndNotify(State.Rewarded);
				}
			}
			else if (iEvent is SetDataRes)
			{
				var res = iEvent as SetDataRes;
				var req = res.trigger as SetDataReq;
				Evaluation.ASSERT(req);
				
				if (0 != res.errorcode || svrTag != req.datatag)
					return;
				
				// Only a confirmed save of "Rated" grants the reward path.
				if (req.datavalue == State.Rated.ToString())
				{
					ChangeStateAndNotify(State.Rewarded);
					OnRewarded();
				}
			}
		}
		
		#endregion

		private void ShowPopUp()
		{
			// After the popup is shown it stays closed for 60 s; REMIND extends that to 3600 s
			// from the answer.
			if (Time.time < sleepUntil)
				return;
			
			sleepUntil = Time.time + 60f;
			
			var the_text = Content.Flyweight.Localize.POOL.Create("If_you_enjoy_using_DriftCity").ToString();
			
			var popup = AndroidRateUsPopUp.Create("Rate Us", the_text, BinaryProperty.googlePlayStore);
			popup.OnComplete += (AndroidDialogResult result) =>
			{ 
				switch(result) 
				{
				case AndroidDialogResult.RATED:
					ChangeStateAndNotify(State.Rated);
					break;
					
				case AndroidDialogResult.REMIND:
					ChangeStateAndNotify(State.Later);
					sleepUntil = Time.time + 3600f; 
					break;
					
				case AndroidDialogResult.DECLINED:
					ChangeStateAndNotify(State.Refused);
					break;
				}
			};
		}
		
		private void OnRewarded()
		{
			var req = ListMessageboxReq.Instance();
			Proxy.Send(req, false);
			
			DestroyRate();
		}
		
		/// <summary>
		/// Does nothing when the state is unchanged. Otherwise it updates the state locally first
		/// and then sends the save without waiting for it to succeed.
		/// </summary>
		private void ChangeStateAndNotify(State s)
		{
			if (state == s)
				return;
			
			state = s;
			var req = SetDataReq.Instance();
			req.datatag = svrTag;
			req.datavalue = state.ToString();
			Proxy.Send(req, false);
		}
		
		/// <summary>
		/// Reverses Awake and Create and clears Inst so that TryOpen can build a new instance
		/// later.
		/// </summary>
		private void DestroyRate()
		{
			EndStageRes.Unregister(this);
			DailyAttendState.Unregister(this);
			GetDataRes.Unregister(this);
			SetDataRes.Unregister(this);			
			allocCount--;
			Inst = null;
			GameObject.Destroy(gameObject);
		}
	}
}
