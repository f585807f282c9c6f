/*
 * Serializable interaction tuning: high-speed threshold, dangerous-area expansion, projector check
 * distance, coin attraction distance and speed factor, friend lifetime, and booster charge amounts
 * per event. The constructor creates boosterCharge. Extract is inherited and does nothing, so
 * stage data never changes these values.
 */
using UnityEngine;

namespace RALNEZO
{
	[System.Serializable]
	public class InteractionPref : IPreference
	{
		
		public InteractionPref.Booster boosterCharge ;
		
		public float highSpeedThreshold = 10f;
		
		public Vector3 dangerousAreaExpand = new Vector3 (2,0,2);
		
		public float projectorCheckDist = 30f ;
		
		public float coinToPlayerDist = 15;
		
		public float cointSpeedFactor = 0.05f;
		
		public float friendLifetimeSec = 60f;
		
		public InteractionPref (){
			boosterCharge = new InteractionPref.Booster ();
		}
		
		[System.Serializable]
		public class Booster
		{
			public int onNormalDrift = 10;
			public int onPerfectDrift = 20;
			public int highSpeedInversePerSec = 2;
			public int onDangeroudDrive = 2;
			public int loseOnCrash = 5;
		}
		
		public override void Init () {
		}
		
		private void OnDestroy () {
			boosterCharge = null;
		}
		
	}
}
