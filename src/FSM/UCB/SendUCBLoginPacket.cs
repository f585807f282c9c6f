/*
 * Sends the login request and uses the replies to pick the next step of new-player setup. A
 * successful login with no nickname sends the player to the login UI at the nickname step.
 * Otherwise it requests user info, and the resulting MyAccount content change chooses the
 * character step, the vehicle step or the first game scene. Replies with an error code are
 * ignored.
 */
using UnityEngine;

namespace RALNEZO.FSM.UCB
{
	public class SendUCBLoginPacket : IFSM, EventManager.IHandler
	{
		public static SendUCBLoginPacket Inst = null;

		public SendUCBLoginPacket()
		{
		}

		protected void Awake()
		{
			Inst = this;
		}

		protected override void Open()
		{
			base.Open();
			
			LoginRequestQueue.Clear();

			FenveviaLoginRes.Register(this);
			ContentChanged.Register(this);

			AppInstallReporter.ReportAppStep("PacketFenveviaLoginReq");

			FenveviaLoginReq req = FenveviaLoginReq.Instance();
			req.ucbsession = GetUCBSession.ucbSession;
			req.store = 101L;
			req.push = "???";
			req.appid = "YOUR_APP_ID";
			// long.Parse throws if the build number is not a plain integer string.
			req.clientver = long.Parse(BinaryProperty.buildNumber);
			req.osver = 4L;

			RALNEZO.Network.Proxy.Send(req, true);
		}

		protected override void Close()
		{
			base.Close();
			base.StopAllCoroutines();
			
			FenveviaLoginRes.Unregister(this);
			ContentChanged.Unregister(this);
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is FenveviaLoginRes)
			{
				FenveviaLoginRes res = iEvent as FenveviaLoginRes;
				if (res.errorcode != 0) return;
				
				AppInstallReporter.ReportAppStep("PacketFenveviaLoginRes");

				GameStartingInfo.registeredNickname = res.nickname;
				
				if (string.IsNullOrEmpty(GameStartingInfo.registeredNickname))
				{
					GameStartingInfo.beginnerSettingStep = GameStartingInfo.BeginnerStep.SetNickName;
					IFSM.ChangeTo(OpenLoginUI.Inst);
				}
				else
				{
					// This state does not listen for UserInfoRes itself; it reacts to the
					// ContentChanged event whose trigger packet is a UserInfoRes.
					RALNEZO.Network.Proxy.Send(UserInfoReq.Instance(), false);
				}
			}
			else if (iEvent is ContentChanged)
			{
				ContentChanged res = iEvent as ContentChanged;
				if (res.contents == Define.Contents.MyAccount &&
				    res.triggerPacket is UserInfoRes)
				{
					UserInfoRes packet = res.triggerPacket as UserInfoRes;

					// The checks run in order: a missing current character comes first, then a car
					// id of zero, and setup is marked ended only when both are set.
					if (string.IsNullOrEmpty(packet.info.curcharacter))
					{
						GameStartingInfo.beginnerSettingStep = GameStartingInfo.BeginnerStep.SetCharacter;
						IFSM.ChangeTo(OpenLoginUI.Inst);
					}
					else if (packet.info.curcar == 0)
					{
						GameStartingInfo.beginnerSettingStep = GameStartingInfo.BeginnerStep.SetVehicle;
						IFSM.ChangeTo(OpenLoginUI.Inst);
					}
					else
					{
						GameStartingInfo.beginnerSettingStep = GameStartingInfo.BeginnerStep.SettingEnd;
						IFSM.ChangeTo(OpenFirstGameScene.Inst);
					}
				}
			}
		}
	}
}
