/*
 * Serializable HUV spawn and lifetime defaults. Extract takes the spawn interval from the current
 * stage's flyweight and keeps the default 5 when the stage value is 0.
 */
using UnityEngine;

namespace RALNEZO
{
	[System.Serializable]
	public class HUVPref : ICarPref
	{
		public float spawnInterval = 5;
		public float spawnDistance = 100;
		public float approachingTime = 3;
		public float lifeTime = 60;
		
		public HUVPref (){
		}
		
		public override void Init () {
		}
		
		public void Dispose () {
		}
		
		public override void Extract (RALNEZO.Content.Instance.IStage instance) {
			RALNEZO.Content.Flyweight.IStage fw = RALNEZO.Content.Helper.StageHelper.IFlyweight(instance);
			if(fw.SpawnInterval != 0) spawnInterval = fw.SpawnInterval;
		}
		
	}
}
