using RALNEZO.Network;
using UnityEngine;

namespace RALNEZO.FSM.Legacy
{
	/// <summary>
	/// 로그인 UI
	/// </summary>
	public class OpenLoginUI : IFSM, EventManager.IHandler
	{
		public static OpenLoginUI Inst;
		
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
			
			// 로그인 화면 전환을 기다리는 행위
			SceneLoadCompleted.Register(this);
			LoadingCon.Inst.LoadLogin();
		}
		#endregion
		#region Override Methods
		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is SceneLoadCompleted)
			{
				IFSM.ChangeTo(Legacy.WaitNickname.Inst);
			}
		}
		#endregion

		
		protected override void Close()
		{
			base.Close();
			// Unregistered on close so a later scene load does not move the machine again.
			SceneLoadCompleted.Unregister(this);
		}
	}
} // namespace DC.FSM
