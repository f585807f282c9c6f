/*
 * A state that, while open, waits for a BeginnerSettingEnd event and then moves the machine to
 * OpenFirstGameScene. Awake publishes the instance that other states use as a transition target.
 */
using UnityEngine;

namespace RALNEZO.FSM
{
	public class BeginnerSetting : IFSM, EventManager.IHandler
	{
		public static BeginnerSetting Inst = null;
		
		public BeginnerSetting() { }
	
		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is BeginnerSettingEnd)
			{
				IFSM.ChangeTo(OpenFirstGameScene.Inst);
			}
		}
		
		private void Awake()
		{
			Inst = this;
		}
	
		protected override void Open()
		{
			base.Open();
			
			BeginnerSettingEnd.Register(this);
		}
	
		protected override void Close()
		{
			base.Close();
			
			BeginnerSettingEnd.Unregister(this);
		}
	}
}
