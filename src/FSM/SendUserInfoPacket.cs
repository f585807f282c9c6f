/*
 * Sends the batch of startup requests once online and waits for the UserInfoRes reply before
 * moving to IdleState. Opening registers for the reply and starts a coroutine that waits for the
 * table load to finish, then for a network connection, and then sends everything in one go. A
 * successful reply sets a flag, so any later open skips straight to IdleState without resending.
 * Close stops the coroutines and unregisters the handler.
 */
using UnityEngine;
using System.Collections;

namespace RALNEZO.FSM
{
	public class SendUserInfoPacket : IFSM, EventManager.IHandler
	{
		public static SendUserInfoPacket Inst = null;

		bool wasRequestedAlready = false;

		public SendUserInfoPacket() { }

		private void Awake()
		{
			Inst = this;
		}
		
		protected override void Open()
		{	
			base.Open();
			
			// when the request of server is inconsistent to the request of client
			if (this.wasRequestedAlready)
			{
				GotoNext();
				return;
			}
			
			// Registered before the coroutine sends UserInfoReq, so the reply has a listener when
			// it comes back.
			UserInfoRes.Register(this);
			
			StartCoroutine(WaitTableAndSend());
		}
		
		protected override void Close()
		{
			base.Close();
			// Leaving the state while a coroutine is still waiting means none of the requests are
			// sent.
			StopAllCoroutines();
			UserInfoRes.Unregister(this);
		}

		// 테이블 리로드 이후 보내도록 보장
		private IEnumerator WaitTableAndSend()
		{
			while (LoadingWorker.State.Finished != LoadingCon.Inst.GetState(Loading.Cat.Table))
			{
				Dev.Log.Net("UserInfo State is waiting table load.");
				yield return null;
			}

			// The connection wait runs as its own coroutine, started only after the table load
			// reaches Finished.
			StartCoroutine( WaitConnectionAndSend() );
		}

		private IEnumerator WaitConnectionAndSend()
		{
			// Checked every frame; once connected, all the requests below go out in the same
			// frame.
			while (!MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.isConnected)
				yield return null;

			MonoSingletonUndyingPassive<GMSettingListener>.INST.ReqAttendRewardList();

			RALNEZO.Network.Proxy.Send(ListCharacterReq.Instance(), false);
			RALNEZO.Network.Proxy.Send(ListCarReq.Instance(), false);
			RALNEZO.Network.Proxy.Send(UserItemReq.Instance(), false);
			RALNEZO.Network.Proxy.Send(ListStageReq.Instance(), false);
			RALNEZO.Network.Proxy.Send(ListFriendReq.Instance(), false);

			// event change flags
			RALNEZO.Network.Proxy.Send(NoticePageReq.Instance(), false);

			RALNEZO.Network.Proxy.Send(UserInfoReq.Instance(), false);

			// 	category 3
			RALNEZO.Network.Proxy.Send(ListMainMissionReq.Instance(), false);
			RALNEZO.Network.Proxy.Send(ListDailyMissionReq.Instance(), false);
			
			// 	category 4
			RALNEZO.Network.Proxy.Send(GachaListReq.Instance(), false);	
			RALNEZO.Network.Proxy.Send(GetMyGuildStateReq.Instance(), false);
			

			MonoSingletonUndyingPassive<InAppHelper>.INST.OnPacket();
			DeviceInfo.SendSimple();
			MonoSingletonUndyingPassive<PushNotifyManager>.INST.VerifyDeviceID();

			MonoSingletonUndyingPassive<AppConditionManager>.INST.UnRegisterLocalPush();

			// update rank reward timer
			MonoSingletonUndyingPassive<GMSettingListener>.INST.ReqRankReward();
			MonoSingletonUndyingPassive<GMSettingListener>.INST.ReqCrewRankReward();
			MonoSingletonUndyingPassive<GMSettingListener>.INST.ReqEventUpgradeAndGacha();
		}
		
		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is UserInfoRes)
			{
				UserInfoRes res = iEvent as UserInfoRes;
				// A nonzero error code leaves the state open with no transition.
				if (0 == res.errorcode)
				{
					this.wasRequestedAlready = true;
					
					GotoNext();
				}
			}
		}
		
		private void GotoNext()
		{
			IFSM.ChangeTo(IdleState.Inst);
		}
		
		private void ReqRankRewadList()
		{
		}
	}
}
