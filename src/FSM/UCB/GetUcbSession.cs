using System.Collections;
using Dev;

namespace RALNEZO.FSM.UCB
{
	/// <summary>
	/// UCB 성공 후 GPBA
	/// </summary>
	public class GetUCBSession : IFSM
	{
		public static GetUCBSession Inst;
		
		/// <summary>
		/// Static, so a session kept from an earlier login skips the portal on reconnect.
		/// </summary>
		public static string ucbSession = string.Empty;

		#region Mono MessageQue
        void Awake()
        {
            Inst = this;
        }
		#endregion
		
		#region Protected Methods
		protected override void Open()
		{
			base.Open();
			StartCoroutine(CheckToAsset());
		}
		
		//에셋 로드가 끝났는지 체크
		IEnumerator CheckToAsset()
		{
			// Waits for assets only if the asset manager exists; the loop has no timeout.
			if (null != AssetManager.INST)
			{
				while (!AssetManager.INST.IsAllLoaded)
				{
					Log.Warning ("Waiting Loaded asset...");
					yield return null;
				}
			}

			// With no stored session, the portal is opened; otherwise it connects straight away.
			if( string.Empty == ucbSession)
			{
				OpenUCB(); // 업데이트 check (UCB)
			}
			else
			{
				GotoNext();
			}
		}

		//다음 스테이지로 이동하는 메소드
		void GotoNext()
		{			
			IFSM.ChangeTo(ConnectToServer.Inst);
		}
		
		protected override void Close()
		{
			base.Close();
		}
		#endregion

		//game portal을 오픈
		void OpenUCB()
		{
			AppInstallReporter.ReportAppStep("FenveviaLoginStart");
            MonoSingletonUndyingPassive<FENVEVIAManager>.INST.StartUCB(OnUCBCompleted);
		}

		//game portal이 성공 됐을때 호출되는 콜백
        void OnUCBCompleted(string session)
        {
            AppInstallReporter.ReportAppStep("FenveviaLoginClientEnd");
            // Stores the session before moving on so later passes skip the portal.
            ucbSession = session;
            GotoNext();
        }
	}
} // namespace DC.FSM
