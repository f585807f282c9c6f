/*
 * Serializable traffic car behaviour: top speed, honk chance, reaction distance, dodge effect
 * duration, and head light chance, scale and speed. The constructor creates headLight. Extract is
 * inherited and leaves these values unchanged.
 */
using System;
using UnityEngine;

namespace RALNEZO
{
	
	[Serializable]
	public class TrafficPref : ICarPref
	{
		
		public HeadLight headLight;
		
		public float maxSpeedKM = 60f;
		public float honkChance = 0.4f;
		public float reactionDist = 50f;
		public float dodgeeVFXActiveTime = 0.2f;
		
		public TrafficPref (){
			headLight = new TrafficPref.HeadLight ();
		}
		
		[Serializable]
		public class HeadLight
		{
			public float Chance = 0.5f;
			public float Scale = 3;
			public float Speed = 0.1f;
		}
		
		public override void Init () {
		}
		
		public void Dispose () {
			
		}
	}
}
