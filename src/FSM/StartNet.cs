/*
 * Creates the network proxy singleton on open and moves straight to GetUCBSession, so the proxy
 * exists before the session state runs.
 */
using UnityEngine;

namespace RALNEZO.FSM
{
	public class StartNet : IFSM
	{
		public static StartNet Inst = null;

		public StartNet() { }

		void Awake()
		{
			Dev.Log.Warning("TESTS StartNet Awake");
			Inst = this;
		}

		protected override void Open()
		{
			Dev.Log.Warning("TESTS StartNet Open");
			
			base.Open();
			
			MonoSingletonUndyingPassive<RALNEZO.Network.Proxy>.CREATE();
			
			IFSM.ChangeTo(UCB.GetUCBSession.Inst);
		}

		protected override void Close()
		{
			base.Close();
		}
	}
}
