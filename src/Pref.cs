/*
 * Holds the game's preference blocks in a singleton and defines the stage-level preference
 * classes. On Awake, Pref takes every block from DevSetup.Inst.dev and then calls
 * ExtractStageData, so blocks that override Extract can replace defaults with values from the
 * current stage. OverrideSystemPref can later swap the eight system blocks, leaving the player and
 * stage blocks as they are. The stage classes read track and checkpoint data through StageHelper.
 * TrackPref recomputes its half width in Init after its Extract runs.
 */
using UnityEngine;
using System;
using RALNEZO.Content;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Master;

namespace RALNEZO
{
	public class Pref : MonoSingletonUndying<Pref>
	{
		
		/////////////////////////////////////////// SYSTEM
		public DebugPref debug ;
		public DriftPref drift ;
		public CameraPref cam ;
		public ComboPref combo ;
		public InteractionPref interAct ;
		public HUVPref huv ;
		public FXPref fx ;
		public LODPref lod ;
		
		/////////////////////////////////////////// PLAYER
		public PlayerPref player ;
		
		/////////////////////////////////////////// STAGE
		public CellCreationPref cellCreation ;
		public CellAllocationPref cellCombine ;
		public TrackPref track ;
		public TrafficPref traffic ;
		public BuildingCreationPref building ;
		public TrafficCreationPref trafficCreation ;
		public CheckPointPref checkPoint ;
		
		private void Awake (){
			Init ();
		}
		
		/// <summary>
		/// Every field is assigned before ExtractStageData runs. That order matters:
		/// ExtractStageData calls Extract on each field, so a null block would throw there.
		/// </summary>
		private void Init (){
			
			DevSetup pref = DevSetup.Inst;
			
			Dev.Log.Normal( pref );
			Dev.Log.Normal( pref.dev );
			
			debug 				= pref.dev.debug;
			drift 				= pref.dev.drift;
			cam 					= pref.dev.cam;
			combo 				= pref.dev.combo;
			interAct 			= pref.dev.interAct;
			huv 					= pref.dev.huv;
			fx 						= pref.dev.fx;
			lod 					= pref.dev.lod;
			player 				= pref.dev.player;
			
			cellCreation 	= pref.dev.cellCreation;
			cellCombine 	= pref.dev.cellCombine;
			track 				= pref.dev.track;
			building			= pref.dev.building;
			traffic 			= pref.dev.traffic;
			trafficCreation = pref.dev.trafficCreation;
			checkPoint		= pref.dev.checkPoint;
			
			ExtractStageData();
		}
		
		/// <summary>
		/// Replaces only debug, drift, cam, combo, interAct, huv, fx and lod. No Extract runs here,
		/// so stage-derived values such as the drift sign flag or the HUV spawn interval are not
		/// reapplied to the new blocks until ExtractStageData is called again.
		/// </summary>
		public void OverrideSystemPref (DevSetup.Dev dev){
			debug = dev.debug;
			drift = dev.drift;
			cam = dev.cam;
			combo = dev.combo;
			interAct = dev.interAct;
			huv = dev.huv;
			fx = dev.fx;
			lod = dev.lod;
		}
		
		/// <summary>
		/// Returns early when IngameAttb.INST is null, which leaves every block at its current
		/// values. Otherwise each block's Extract runs in the listed order with the same stage
		/// instance. Blocks without an Extract override, such as debug, cam, combo and player, are
		/// left unchanged.
		/// </summary>
		public void ExtractStageData () {
			
			if( null == IngameAttb.INST ) return;
			
			RALNEZO.Content.Instance.IStage iStage = IngameAttb.INST.IStageInst;
			
			debug.Extract(iStage);
			drift.Extract(iStage);
			cam.Extract(iStage);
			combo.Extract(iStage);
			interAct.Extract(iStage);
			huv.Extract(iStage);
			fx.Extract(iStage);
			lod.Extract(iStage);
			player.Extract(iStage);
			cellCreation.Extract(iStage);
			cellCombine.Extract(iStage);
			track.Extract(iStage);
			traffic.Extract(iStage);
			building.Extract(iStage);
			trafficCreation.Extract(iStage);
			checkPoint.Extract(iStage);
		}
	}
	
	
	/// <summary>
	/// Building deployment rate and build-time spacing. Extract is inherited and does nothing, so
	/// these values do not vary by stage.
	/// </summary>
	[System.Serializable]
	public class BuildingCreationPref : IStagePref
	{
		
		public BuildingCreationPref.BuildTime buildtime;
		
		public int deployPerSec = 100;
		
		public BuildingCreationPref(){
			buildtime = new BuildingCreationPref.BuildTime();
		}
		
		[System.Serializable]
		public class BuildTime
		{
			public float primaryDist = 5;
			public float secondaryDist = 1;
			public int fillerMaxSize = 10;
			public int deployDistFromPlayerCell = 3;
		}
		
		public override void Init ()
		{
		}
		
		public void Dispose ()
		{
			buildtime = null;
		}
	
	}
	
	[System.Serializable]
	public class CellAllocationPref : IStagePref
	{
		
		public CellAllocationPref.BuildTime buildtime ;
		
		public int preCombineCount = 5;
		public int minStraightCount = 7;
		public int maxStraightCount = 8;
		public int minCurveCount = 2;
		public int maxCurveCount = 3;
		
		public CellAllocationPref () {
			buildtime = new CellAllocationPref.BuildTime ();
		}
		
		[System.Serializable]
		public class BuildTime
		{
			public float combineIntervalSec = 0.1f;
		}
		
		
		public override void Init () {
		}
		
		public void Dispose () {
			buildtime = null;
		}
		
		/// <summary>
		/// When the stage has track data, the straight and curve count ranges come from it.
		/// Otherwise the defaults of 7 to 8 straights and 2 to 3 curves stay. Init runs afterwards
		/// but is empty here.
		/// </summary>
		public override void Extract (RALNEZO.Content.Instance.IStage instance) {
			
			RALNEZO.Content.Flyweight.Track fw = RALNEZO.Content.Helper.StageHelper.TrackFly (instance);
			if (fw != null) {
				minStraightCount = fw.MinStraightCount;
				maxStraightCount = fw.MaxStraightCount;
				minCurveCount = fw.MinCurveCount;
				maxCurveCount = fw.MaxCurveCount;
			}
			
			Init ();
		}
		
	}

	
	[System.Serializable]
	public class CellCreationPref : IStagePref
	{
		
		public CellCreationPref.BuildTime buildtime ;
		
		public CellCreationPref (){
			buildtime = new CellCreationPref.BuildTime ();
		}
		
		[System.Serializable]
		public class BuildTime
		{
			public float cellRadius = 50f;
		}
		
		public override void Init ()
		{
		}
		
		public void Dispose ()
		{
			buildtime = null;
		}
		
		/// <summary>
		/// Only cellRadius follows the track data; without a track it keeps 50.
		/// </summary>
		public override void Extract (RALNEZO.Content.Instance.IStage instance) {
			
			RALNEZO.Content.Flyweight.Track fw = RALNEZO.Content.Helper.StageHelper.TrackFly (instance);
			if (fw != null)
				buildtime.cellRadius = fw.CellRadius;
			
			Init ();
		}
	}
	
	
	[System.Serializable]
	public class CheckPointPref : IStagePref
	{
	
		public float distance = 1000f;
	
		public CheckPointPref (){
		}
		
		public override void Init () {
		}
		
		public void Dispose () {
		}
	
		/// <summary>
		/// Unlike the track-based extractors, this one has no null check and always overwrites
		/// distance from StageHelper, so the default 1000 is replaced whenever it runs.
		/// </summary>
		public override void Extract (RALNEZO.Content.Instance.IStage instance) {
			distance = RALNEZO.Content.Helper.StageHelper.CheckPointDist(instance);
			
			Init ();
		}
	}
	
	
	[System.Serializable]
	public class HUVCreationPref : IStagePref
	{
		public HUVCreationPref (){			
		}
		
		public override void Init () {
		}
		
		public void Dispose () {
		}
	}
	
	
	[System.Serializable]
	public class TrackPref : IStagePref
	{	
		
		public TrackPref.BuildTime buildtime;
		
		public TrackPref (){
			buildtime = new TrackPref.BuildTime ();
		}
		
		
		[System.Serializable]
		public class BuildTime
		{			
			public bool useLineGeometry = false;
			/// <summary>
			/// Not serialized because Init recomputes it from laneCount and laneWidth; it stays 0
			/// until Init runs.
			/// </summary>
			[NonSerialized] public float trackHalfWidth;
			public int laneCount = 2;
			public float laneWidth = 4.5f;
			public float lineArcDepth = 5f;
			public float sideWidth = 2f;
			public string trackTexture = string.Empty;
			public string outsideTexture = string.Empty;
			public int rectHeight = 10;
			public float lineWidth = 0.1f;
			public float roadTexture_V = 0.05f;
		}
		
		public override void Init () {
			// laneCount holds the lanes on one half, so 2 lanes of 4.5 give a half width of 9.
			buildtime.trackHalfWidth = buildtime.laneCount * buildtime.laneWidth;
		}
		
		public void Dispose () {
			buildtime = null;
		}
		
		/// <summary>
		/// Track values are replaced only when the stage has track data.
		/// </summary>
		public override void Extract (RALNEZO.Content.Instance.IStage instance) {
			
			RALNEZO.Content.Flyweight.Track fw = RALNEZO.Content.Helper.StageHelper.TrackFly (instance);
			
			if (fw != null) {
				// Integer division: a total of 4 gives 2, and an odd total such as 5 also gives 2.
				buildtime.laneCount 		= fw.TotalLaneCount / 2;
				buildtime.laneWidth 		= fw.PerLaneWidth;
				buildtime.lineArcDepth 	= fw.LineArcDepth;
				buildtime.sideWidth 		= fw.OutsideWidth;
				buildtime.trackTexture 	= fw.TrackTexture;
				buildtime.outsideTexture 	= fw.OutsideTexture;
			}
			
			// Init must follow so that trackHalfWidth matches the lane values, whether they came
			// from the track or stayed at the defaults.
			Init ();
		}
	}
	
	
	/// <summary>
	/// Traffic count and spawn-check tuning. Extract is inherited and does nothing, so stage data
	/// leaves these values unchanged.
	/// </summary>
	[System.Serializable]
	public class TrafficCreationPref : IStagePref
	{
		
		public int trafficCount = 10;
		
		public float checkInterval = 0.1f;
		public float popChance = 80f;
		public float popOnMove = 10;
		public float popDistance = 100f;
		public int withdarwDistFromPlayerCell = 3;
		
		public TrafficCreationPref () {
		}
		
		public override void Init () {
		}
		
		public void Dispose () {
		}
	}
}
