/*
 * Serializable level-of-detail settings. Three ObjectCull tiers each pair a size threshold with a
 * cull distance, and an outline LOD switch has its own distance. The constructor creates all three
 * tiers and Dispose nulls them.
 */
using System;
using UnityEngine;


namespace RALNEZO
{
	[Serializable]
	public class LODPref : IPreference
	{
		
		public ObjectCull small ;
		public ObjectCull middle ;
		public ObjectCull large ;
		public bool outLineLOD = true;
		public float outLineDist = 90;
		
		
		public LODPref (){
			small = new LODPref.ObjectCull () ;
			middle = new LODPref.ObjectCull () ;
			large = new LODPref.ObjectCull () ;
		}
	
		[Serializable]
		public class ObjectCull
		{
			public float lessSize = 10;
			public float cullDistance = 50;
		}
		
		public override void Init () {
		}
		
		public void Dispose () {
			small = null;
			middle = null;
			large = null;
		}
		
	}
}
