/*
 * Once the network is connected, sends the nickname registration built from the values
 * WaitNickname captured, then handles the reply. On success it publishes a succeed event, stores
 * the nickname and advances the setup step to character selection while staying in this state. On
 * failure it publishes a failed event, clears the nickname and returns to WaitNickname. A later
 * BeginnerSettingEnd event moves on to OpenFirstGameScene.
 */
using UnityEngine;
using System.Collections;

namespace RALNEZO.FSM.UCB
{
	public class SendUCBNicknamePacket : IFSM, EventManager.IHandler
	{
		public static SendUCBNicknamePacket Inst = null;
		
		public SendUCBNicknamePacket() { }

		private void Awake()
		{
			Inst = this;
		}
		
		protected override void Open()
		{	
			base.Open();
			FenveviaRegisterNicknameRes.Register(this);
			BeginnerSettingEnd.Register(this);
			StartCoroutine(WaitConnection());
		}
		
		protected override void Close()
		{
			base.Close();
			// Stopping the coroutine on close keeps a late connection from sending after the state
			// has been left.
			StopAllCoroutines();
			
			FenveviaRegisterNicknameRes.Unregister(this);
			BeginnerSettingEnd.Unregister(this);
		}

		private IEnumerator WaitConnection()
		{
			while (!MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.isConnected)
				yield return null;
			
			FenveviaRegisterNicknameReq packet = FenveviaRegisterNicknameReq.Instance();
			// Reads WaitNickname's fields, which its Register handler fills just before changing
			// to this state.
			packet.nickname    = WaitNickname.Inst.targetNickname;
			packet.recommender = WaitNickname.Inst.targetFriend;
			packet.nation      = WaitNickname.Inst.targetNation;
			RALNEZO.Network.Proxy.Send(packet, true);
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is FenveviaRegisterNicknameRes)
			{
				FenveviaRegisterNicknameRes res = iEvent as FenveviaRegisterNicknameRes;
				switch(res.errorcode)
				{
				case 0L: // success

					NetworkStateEvent ssSuccess = NetworkStateEvent.Instance();
					ssSuccess.action = Define.NetworkStateAction.NicknameRegisterSucceed;
					ssSuccess.Execute();
					
					GameStartingInfo.registeredNickname = res.nickname;
					GameStartingInfo.beginnerSettingStep = GameStartingInfo.BeginnerStep.SetCharacter;
					// There is no state change on success; the state stays open until
					// BeginnerSettingEnd arrives.
					break;
				default: // error

					NetworkStateEvent ssFailed = NetworkStateEvent.Instance();
					ssFailed.action = Define.NetworkStateAction.NicknameRegisterFailed;
					ssFailed.Execute();
					
					GameStartingInfo.registeredNickname = string.Empty;
					IFSM.ChangeTo(WaitNickname.Inst);
					break;
				}
			}
			else if (iEvent is BeginnerSettingEnd)
			{
				IFSM.ChangeTo(OpenFirstGameScene.Inst);
			}
		}

	} // class SendUCBNicknamePacket

} // namespace DC.FSM.UCB
