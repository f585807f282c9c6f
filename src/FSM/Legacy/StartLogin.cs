using RALNEZO.Network;
using UnityEngine;

namespace RALNEZO.FSM.Legacy
{
	/// <summary>
	/// 로그인
	/// </summary>
	public class StartLogin : IFSM
	{
		public static StartLogin Inst;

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

			// Clears pending login requests before choosing a path.
			LoginRequestQueue.Clear();

			//서버에서 받은 userID 값이 있으면 (회원가입 했으면)
			if (MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.userID != string.Empty) 
			{ 
				GameStartingInfo.beginnerSettingStep = GameStartingInfo.BeginnerStep.SettingEnd;
				IFSM.ChangeTo(Legacy.SendLoginPacket.Inst);
			}
			else
			{
				// 회원에 등록되어 있지 않으므로 닉네임을 입력하게 해준다.
				GameStartingInfo.beginnerSettingStep = GameStartingInfo.BeginnerStep.SetNickName;
				IFSM.ChangeTo(Legacy.OpenLoginUI.Inst);
			}
		}

		protected override void Close()
		{
			base.Close();
		}
		#endregion
	}
} // namespace DC.FSM
