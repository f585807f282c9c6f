/*
 * Sends a nickname registration request built from the values WaitNickname stored, then branches
 * on the reply's error code. Open registers for RegisterRes before sending, and Close unregisters
 * it. Code 0 announces success, records the nickname, marks the character step as next and moves
 * on to the login packet. Any other code announces failure and returns to WaitNickname for another
 * entry.
 */
using RALNEZO.Network;

namespace RALNEZO.FSM.Legacy
{
	/// <summary>
	/// 입력한 닉네임으로 등록 패킷을 보낸다..
	/// </summary>
	public class SendRegisterPacket : IFSM, EventManager.IHandler
	{
		public static SendRegisterPacket Inst;
		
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

			RegisterRes.Register(this);
			RegisterReq req = RegisterReq.Instance();
			// These are the fields WaitNickname fills on its Register action; until that runs they
			// hold empty strings.
			req.nickname = WaitNickname.Inst.targetNickname;
			req.nation = WaitNickname.Inst.targetNation;
			req.store = 101;
			req.appid = "dcm_tw";
			// long.Parse throws if the build number is not numeric text, which stops Open before
			// the send.
			req.clientver = long.Parse(BinaryProperty.buildNumber);
            req.osver = 4;

			RALNEZO.Network.Proxy.Send(req, true);
		}
		
		protected override void Close()
		{
			base.Close();
			RegisterRes.Unregister (this);
		}
		#endregion
		
		public void OnEvent(IEvent iEvent)
		{
			if(iEvent is RegisterRes)
			{
				RegisterRes recv = iEvent as RegisterRes;
				
				switch (recv.errorcode)
				{
					case 0: // Success
                        {
                            var net = NetworkStateEvent.Instance();
                            net.action = Define.NetworkStateAction.NicknameRegisterSucceed;
                            net.Execute();

                            // 캐릭터 없이 로그인 하면 안되어서 캐릭터 설정을 먼저 넣어둔다
                            GameStartingInfo.registeredNickname = WaitNickname.Inst.targetNickname;
                            GameStartingInfo.beginnerSettingStep = GameStartingInfo.BeginnerStep.SetCharacter;
                            IFSM.ChangeTo(Legacy.SendLoginPacket.Inst);
                        }
						break;

					default: // Failed
                        {
                            var net = NetworkStateEvent.Instance();
                            net.action = Define.NetworkStateAction.NicknameRegisterFailed;
                            net.Execute();
                            IFSM.ChangeTo(Legacy.WaitNickname.Inst);
                        }
						break;
				}
			}
		}
	}
} // namespace DC.FSM
