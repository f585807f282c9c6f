using RALNEZO.Network;
using UnityEngine;

namespace RALNEZO.FSM.Legacy
{
	/// <summary>
	/// 입력한 닉네임으로 등록한다..
	/// </summary>
	public class WaitNickname : IFSM, EventManager.IHandler
	{
		public static WaitNickname Inst;
		public string targetNickname = string.Empty;
		public string targetFriend = string.Empty;
		public string targetNation = string.Empty;
		
		#region Mono MessageQue
		void Awake()
		{
			// 최초 호출 수정 배제 (예) 레드크리프 리부트)
			Destroy(this);
		}
		#endregion
		
		#region Protected Methods
		protected override void Open()
		{
			base.Open();
			
			// Registered before a possible state change, so Close can unregister it.
			NetworkStateEvent.Register(this);
			
			// A fresh start or a pending nickname step asks for a nickname; any other step skips
			// ahead to beginner setup.
			if (GameStartingInfo.beginnerSettingStep ==  GameStartingInfo.BeginnerStep.Start
				|| GameStartingInfo.beginnerSettingStep ==  GameStartingInfo.BeginnerStep.SetNickName)
			{
				var net = NetworkStateEvent.Instance();
				net.action = Define.NetworkStateAction.NickNameIsNotRegistered;
				net.Execute();
			}
			else
			{
				var net2 = NetworkStateEvent.Instance();
				net2.action = Define.NetworkStateAction.NicknameRegisterSucceed;
				net2.Execute();

				IFSM.ChangeTo(Legacy.BeginnerSetting.Inst);
			}
		}
		
		protected override void Close()
		{
			base.Close();
			NetworkStateEvent.Unregister(this);
		}
		#endregion
		
		
		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is NetworkStateEvent)
			{
				NetworkStateEvent e = iEvent as NetworkStateEvent;
				switch (e.action)
				{
				// Only a Register action is handled; input is saved first because
				// SendRegisterPacket reads it on open.
				case Define.NetworkStateAction.Register:
					targetNickname = e.nickName;
					targetFriend = e.friendNickname;
					targetNation = e.nation;
					IFSM.ChangeTo(Legacy.SendRegisterPacket.Inst);
					break;
				}
			}
			
		}
	}
} // namespace DC.FSM
