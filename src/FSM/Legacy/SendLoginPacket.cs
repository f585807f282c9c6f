/*
 * Logs in, then routes on the account state the server reports. Open jumps straight to the first
 * game scene when a session id already exists; otherwise it registers for three events and sends
 * the login request, and Close unregisters all three. A MyAccount change caused by the login reply
 * asks for user info once beginner setup is finished and a nickname is set. The user info reply
 * sends a missing character or vehicle back to the login UI, or else ends beginner setup, and that
 * end event moves on to the first game scene.
 */
using RALNEZO.Network;
using UnityEngine;

namespace RALNEZO.FSM.Legacy
{
	/// <summary>
	/// 게임에 접속
	/// </summary>
	public class SendLoginPacket : IFSM, EventManager.IHandler
	{
		public static SendLoginPacket Inst;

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

			// A session id other than -1 marks a re-login, which sends no new login packet.
			if (MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.sessionID != -1)
			{
				// 재로그인
				IFSM.ChangeTo(Legacy.OpenFirstGameScene.Inst);
				return;
			}

			ContentChanged.Register(this);
			BeginnerSettingEnd.Register(this);
			UserInfoRes.Register(this);

			LoginReq loginReq = LoginReq.Instance();
			loginReq.store = 101;
			loginReq.push = "???";
			loginReq.appid = "dcm_tw";
			// long.Parse throws if the build number is not numeric text, and the request is then
			// never sent.
			loginReq.clientver = long.Parse(BinaryProperty.buildNumber);
            loginReq.osver = 4;
			RALNEZO.Network.Proxy.Send(loginReq, true);
		}

		protected override void Close()
		{
			base.Close();

			ContentChanged.Unregister(this);
			BeginnerSettingEnd.Unregister(this);
			UserInfoRes.Unregister(this);
		}
		#endregion

		#region Override Methods
		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is ContentChanged)
			{
				ContentChanged recved = iEvent as ContentChanged;
				if (recved.contents == Define.Contents.MyAccount
					&& recved.triggerPacket is LoginRes)
				{
					// 초기 설정 5단계 모두 확인
					if (GameStartingInfo.beginnerSettingStep == GameStartingInfo.BeginnerStep.SettingEnd)
					{
						if (!string.IsNullOrEmpty(Content.Instance.MyAccount.Inst.nickName))
						{
							RALNEZO.Network.Proxy.Send(UserInfoReq.Instance(), false);
						}
					}
				}
				else if (recved.contents == Define.Contents.MyAccount
				         && recved.triggerPacket is UserInfoRes)
				{
					UserInfoRes res = recved.triggerPacket as UserInfoRes;
					// 초기 설정 순서대로 검증
					// 차량 선택 이벤트가 차량에 따라 다르므로 검증하기 복잡하다 (저장이 되지 않아 튜토리얼에서 처리해야 한다.)
					if (string.IsNullOrEmpty(res.info.curcharacter))
					{
						GameStartingInfo.beginnerSettingStep = GameStartingInfo.BeginnerStep.SetCharacter;
						IFSM.ChangeTo(Legacy.OpenLoginUI.Inst);
					}
					else if (res.info.curcar == 0)
					{
						GameStartingInfo.beginnerSettingStep = GameStartingInfo.BeginnerStep.SetVehicle;
						IFSM.ChangeTo(Legacy.OpenLoginUI.Inst);
					}
					else
					{
						BeginnerSettingEnd.EXECUTE();
					}
				}
			}
			else if (iEvent is BeginnerSettingEnd)
			{
				// 첫 로그인이 아니라, 재로그인에 대한 처리 (모험 버튼으로) 바로 첫씬으로 
				IFSM.ChangeTo(Legacy.OpenFirstGameScene.Inst);
			}
		}
		#endregion
	}
} // namespace DC.FSM
