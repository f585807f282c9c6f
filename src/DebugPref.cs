/*
 * Serializable debug switches: toggles for traffic, HUV, buildings, random boxes and checkpoints,
 * drawing flags for cell gates and drift, prediction and player lines, drift behaviour overrides,
 * and a track list. Extract is inherited and does nothing, so stage data never changes it. Init
 * and Dispose are empty, and BuildTime has no fields.
 */
using UnityEngine;

namespace RALNEZO
{
	[System.Serializable]
	public class DebugPref : IPreference
	{
		
		/// <summary>
		/// No initializer, so buildtime is null until something assigns it.
		/// </summary>
		public DebugPref.BuildTime buildtime;
		
		public bool enableTraffic = true;		
		public bool enableHUV = true;
		public bool enableBuilding = true;		
		public bool enableRandomBox = true;		
		public bool enableCheckPoint = true;
		
		public bool drawCellGate = false;
		public bool drawDriftLine = false;
		public bool drawDriftGate = false;
		public bool drawPridicLine = false;
		public bool drawPlayerPath = false;
		public bool showSlipForce = false;
		
		public bool foreceOnBacklight = false;
		public bool disableLongDrift = false;
		public bool autoDrift = true;
		public bool parallelDrift = false;
		public bool showEvent = false;		
		public bool showScoreMitoBooster = true;		
		public int randomBoxIndex=0;		
		public bool scheduledCell = false;		
		
		public Define.Track[] trackList;
		
		public DebugPref (){
		}
		
		[System.Serializable]
		public class BuildTime
		{
		}
		
		public override void Init ()
		{
		}
		
		public void Dispose ()
		{
		}
		
	}
}
