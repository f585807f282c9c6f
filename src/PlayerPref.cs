/*
 * Serializable player car tuning in three blocks: drive (drag, turn speed, steer limit), fuel
 * (starting capacity and per-checkpoint decrease) and booster (capacity, acceleration, speed). The
 * constructor creates all three blocks and Dispose nulls them. Extract is inherited and leaves
 * these values unchanged.
 */
using UnityEngine;

namespace RALNEZO
{
	[System.Serializable]
	public class PlayerPref : ICarPref
	{
		
		public PlayerPref.Drive drive ;
		public PlayerPref.Fuel fuel ;
		public PlayerPref.Booster booster ;
		
		public PlayerPref (){
			fuel = new PlayerPref.Fuel ();
			booster = new PlayerPref.Booster ();
			drive = new PlayerPref.Drive ();
		}
		
		
		[System.Serializable]
		public class Drive
		{
			
			public float dragNormal = 0.1f;
			public float dragEmptyFuel = 5f;
			public float angularSpeed = 180;
			public float maxSteer = 45f;
		}
		
		[System.Serializable]
		public class Fuel
		{		
			public float startingCapacity = 50;
			public float decreasingPerCheckPont = 1;
			public float maxDecreasingCapacity = 15;
		}
		
		[System.Serializable]
		public class Booster
		{
			public int maxBooster = 100;
			public float accelKM = 10;
			public float speedKM = 50;
		}
		
		public override void Init ()
		{
			
		}
		
		public void Dispose ()
		{
			fuel = null;
			booster = null;
			drive = null;
		}

	}
}
