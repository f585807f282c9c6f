using UnityEngine;
using System;

namespace RALNEZO.FSM
{
	/// <summary>
	/// 접속 끊김 상태
	///		인터넷이 끊김 (Socket Disconnected)
	///		Server 15초 무응답 (Server Timeout)
	/// </summary>
	public class Disconnected : IFSM
	{
		#region Static
		/// <summary>
		/// Counts disconnects in a row; it resets only through Connected() or when the app resumes.
		/// </summary>
		private static int sequentialDisconnectedCount = 0;
		#endregion
		
		#region Members
		public static Disconnected Inst = null;
		#endregion
		
		#region Static Methods
		/// <summary>
		/// 소켓 연결에 성공한 시점에서 호출해 주어야만 카운트가 리셋된다.
		/// socket.Disconnect와 socket.ConnectAsync가 항상 1:1 대응되지 않기 때문에 명시적으로 호출해주는 방식
		/// </summary>
		public static void Connected()
		{
			// Must be called after each successful socket connect, or the count keeps growing
			// toward the retry limit.
			sequentialDisconnectedCount = 0;
		}
		#endregion
		
		#region Mono MessageQue
		void Awake()
		{
			Inst = this;
		}

		void OnApplicationPause(bool paused)
		{
			if (paused)
			{
				return;
			}
			// 아이폰 5 / iOS 7.1.2
			// 포인자베네 갔다가 돌아오자마자 연결끊김 뜸 -.-
			// App 돌아오면 1회 건너 뛰게 ~ 하자.
			sequentialDisconnectedCount = 0;			
		}
		#endregion
		
		#region Protected Methods
		protected override void Open()
		{
			base.Open();
			
			// Stops the manager from keeping the connection alive while disconnected.
			MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.KeepConnection = false;
			
			// While Hold is set, nothing is counted and no move is made, so a pending message box
			// is not stacked.
			if (MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.Hold)
			{
				// 소켓 접근 보호 과정 중, 정리될때 까지 기다린다...
				return;
			}
			
			sequentialDisconnectedCount++;
			// The first loss of a row puts up the network wait (its box after connectionTimeout);
			// ConnectToServer lifts it once connected.
			if (1 == sequentialDisconnectedCount)
			{
				WaitNetwork wait = WaitNetwork.Instance();
				wait.waiting = true;
				wait.Execute();
			}
			
			Zenbeto.Network.ConnectionError err = MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.LastConnectionError;
			// A server timeout always shows the retry or quit box, no matter the count.
			if (null != err
				&& err.reason == Zenbeto.Network.ConnectionError.Type.ResponseTimeout)
			{
				Content.Instance.Localize timeoutMsg = Content.Flyweight.Localize.POOL.Create("Server_doesnt_response");
				ShowMessage(timeoutMsg.ToString());
			}
			else if (BinaryProperty.connectionTryCount < sequentialDisconnectedCount)
			{
				ShowMessage(Content.Flyweight.Localize.POOL.Create("Disconnected_Try_again_later").ToString());
			}
		}
		
		private void ShowMessage(string msg)
		{
			// Hold blocks Update from moving on until the player picks an option in the box.
			MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.Hold = true;
			
            string dcmStr = "DC_Mobile";
            Content.Instance.Localize dcmLoc = Content.Flyweight.Localize.POOL.Create(dcmStr);

			Content.Instance.Localize retryLoc = Content.Flyweight.Localize.POOL.Create("Retry");
			Content.Instance.Localize quitLoc = Content.Flyweight.Localize.POOL.Create("Quit");	
			// 재시도하기면, 소켓 관련 처리들을 정리하지 못 했으므로 재 로그인을 시키자.!!
			MessageBox.Open(dcmLoc.ToString(), msg, retryLoc.ToString(), quitLoc.ToString(), delegate ()
			                {
				MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.Hold = false;
				GoToNext();
			},
			Utility.Quit,
			MessageBox.Type.Message);
		}
		
		protected override void Close()
		{
			base.Close();
		}
		#endregion
		
		#region Mono MessageQue
		void Update()
		{
			// Runs only while this is the current state, since the component stays active at other
			// times.
			if(IFSM.current != this) return;
			
			if(MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.Hold) return;

			// A non-zero count means this state was entered by a real disconnect, so it reconnects
			// right away.
			if(sequentialDisconnectedCount != 0) 
			{
				GoToNext();
				return;
			}

			// Also reconnects when packets are waiting to be sent.
			if(!MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.isQueueEmpty)
			{
				GoToNext();
			}
		}
		#endregion
		
		#region Fucntions
		private void GoToNext()
		{
			IFSM.ChangeTo(StartNet.Inst);
		}
		#endregion
	}
} // namespace DC.FSM
