/*
 * Loads the lobby at most once per instance, then immediately routes to SendUserInfoPacket when
 * online or to IdleState otherwise.
 */
using UnityEngine;

namespace RALNEZO.FSM
{
	public class OpenFirstGameScene : IFSM
	{
		public static OpenFirstGameScene Inst;

		bool initialized = false;

		public OpenFirstGameScene() { }

		void Awake()
		{
			Inst = this;
		}

		protected override void Open()
		{
			base.Open();
			
			// The flag keeps a reopened state from loading the lobby again.
			if (false == initialized)
			{
				LoadingCon.Inst.LoadLobby();
				initialized = true;
			}

			if (BinaryProperty.isOnline)
			{
				IFSM.ChangeTo(SendUserInfoPacket.Inst);
			}
			else
			{
				IFSM.ChangeTo(IdleState.Inst);
			}
		}

		protected override void Close()
		{
			base.Close();
		}
	} // class OpenFirstGameScene

} // namespace DC.FSM
