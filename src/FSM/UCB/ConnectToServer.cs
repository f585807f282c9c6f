using System.Collections;

namespace RALNEZO.FSM.UCB
{
	/// <summary>
	/// 서버에 접속
	/// </summary>
	public class ConnectToServer : IFSM
	{
        public static ConnectToServer Inst;

        void Awake()
        {
            Inst = this;
        }
		#region Protected Methods
		protected override void Open()
		{
			base.Open();
			StartCoroutine(Connect());
		}
		
		private IEnumerator Connect()
		{
			// Keeps the connection alive only while the connect is pending.
			MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.KeepConnection = true;
			
			float elapsed = 0;
			while (MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.isConnected == false) 
			{
				yield return null;
				elapsed += UnityEngine.Time.deltaTime;
				// Connector 타임아웃과 일치 시키면서  Disconnected.Inst에서 정상처리 할 수 있도록 하자.
				if (BinaryProperty.connectionTimeout < elapsed)
				{
					MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.Disconnect(Zenbeto.Network.ConnectionError.Type.TryConnectionTimeout);
				}
			}
			
			MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.KeepConnection = false;
			
			// 정말 소켓 연결이 완료 되었을 때에만 호출, 다른 FSM(InGameState모드 전환)과는 다르게 반드시 호출해 주어야 한다.
			RALNEZO.FSM.Disconnected.Connected();
			// Lifts the network wait that a loss put up (waiting false).
			RALNEZO.WaitNetwork.EXECUTE();
            IFSM.ChangeTo(RALNEZO.FSM.UCB.SendUCBLoginPacket.Inst);
		}

		protected override void Close()
		{
			// Stops a connect that is still running so it cannot change state after leaving.
			StopAllCoroutines();
			base.Close();
		}
		#endregion
	}
} // namespace DC.FSM
