/*
 * Waits for the player's nickname input, or skips ahead. If the setup step is SetNickName, it
 * publishes an event that asks for the nickname window. Otherwise it publishes a succeed event and
 * goes to BeginnerSetting. A Register event copies the nickname, friend and nation into public
 * fields, which SendUCBNicknamePacket reads, and then changes to that state.
 */
using UnityEngine;

namespace RALNEZO.FSM.UCB
{
	public class WaitNickname : IFSM, EventManager.IHandler
	{
		public static WaitNickname Inst = null;
		
		/// <summary>
		/// The three targets are kept across openings and are overwritten only by the next Register
		/// event.
		/// </summary>
		public string targetNickname = string.Empty;
		public string targetFriend = string.Empty;
		public string targetNation = string.Empty;

		public WaitNickname() { }

		private void Awake()
		{
			Inst = this;
		}
		
		protected override void Open()
		{	
			base.Open();

			// Registered before a possible state change, so Close can unregister it.
			NetworkStateEvent.Register(this);

			if (GameStartingInfo.BeginnerStep.SetNickName == GameStartingInfo.beginnerSettingStep)
			{
				NetworkStateEvent ssShowWindow = NetworkStateEvent.Instance();
				ssShowWindow.action = Define.NetworkStateAction.NickNameIsNotRegistered;
				ssShowWindow.Execute();
			}
			else
			{
				NetworkStateEvent ssSetCharacter = NetworkStateEvent.Instance();
				ssSetCharacter.action = Define.NetworkStateAction.NicknameRegisterSucceed;
				ssSetCharacter.Execute();

				IFSM.ChangeTo(BeginnerSetting.Inst);
			}
		}
		
		protected override void Close()
		{
			base.Close();
			
			NetworkStateEvent.Unregister(this);
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is NetworkStateEvent)
			{
				NetworkStateEvent ss = iEvent as NetworkStateEvent;
				switch(ss.action)
				{
				case Define.NetworkStateAction.Register:
					targetNickname = ss.nickName;
					targetFriend = ss.friendNickname;
					targetNation = ss.nation;
					IFSM.ChangeTo(SendUCBNicknamePacket.Inst);
					break;
				}
			}
		}
	} // class WaitNickname

} // namespace DC.FSM.UCB
