/*
 * Serializable effect settings: smoke range and start offset, plus build-time skid and smoke
 * counts and sizes. The constructor creates buildtime and Dispose nulls it, so buildtime must not
 * be read after Dispose.
 */
using UnityEngine;

namespace RALNEZO
{
	[System.Serializable]
	public class FXPref : IPreference
	{
		public BuildTime buildtime;
		
		public Vector2 smokeRange;
		
		public float smokeStartOffset = 1f;
		
		public FXPref (){
			buildtime = new FXPref.BuildTime ();
		}
		
		[System.Serializable]
		public class BuildTime
		{
			public int skidRectCount = 10;
			public float skidWidth = 0.1f;
			public int smokeRectCount = 5;
			public float skidFrameHeight = 1f;
			public float skidFrameStartOffset = 1f;
		}
		
		public override void Init () {
		}
		
		public void Dispose () {
			buildtime = null;
		}
	}
}
