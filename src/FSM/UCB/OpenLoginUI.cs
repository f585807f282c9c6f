/*
 * Loads the login scene and waits for it. Open registers for SceneLoadCompleted before asking
 * LoadingCon to load, the completed event moves to WaitNickname, and Close unregisters the
 * handler.
 */
using RALNEZO.Network;
using UnityEngine;

namespace RALNEZO.FSM.UCB
{
	/// <summary>
	/// 로그인 UI 보여짐
	/// </summary>
	public class OpenLoginUI : IFSM, EventManager.IHandler
	{
		public static OpenLoginUI Inst;

		#region Mono MessageQue
		void Awake()
		{
			// Other states pass this instance to ChangeTo.
			Inst = this;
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
				IFSM.ChangeTo(WaitNickname.Inst);
			}
		}
		#endregion

		
		protected override void Close()
		{
			base.Close();
			SceneLoadCompleted.Unregister(this);
		}
	}
} // namespace DC.FSM
