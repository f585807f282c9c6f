/*
 * Resolves a fixed set of named layers once, when the object wakes, and keeps each layer's index
 * beside a one-bit mask for it. Other code reads them through the singleton, for example to
 * compare a collider's gameObject.layer with gateLayer or to give a camera per-layer cull
 * distances, so Awake must have run before those reads.
 */
using UnityEngine;
using System;


namespace RALNEZO
{
	/// <summary>
	/// The layer fields hold indices from LayerMask.NameToLayer; NonSerialized keeps them out of
	/// saved data, so they stay zero until Awake fills them, and a name the project does not define
	/// gives -1.
	/// </summary>
	public class Layers : MonoSingletonUndying<Layers>
	{
		/////////////////////////////////////
		//Layer
		[NonSerialized] public int playerLayer;
		[NonSerialized] public int friendLayer;
		[NonSerialized] public int rivalLayer;
		[NonSerialized] public int gateLayer;
		[NonSerialized] public int cellLayer;
		[NonSerialized] public int guardRailLayer;
		[NonSerialized] public int trafficLayer;
		[NonSerialized] public int shadowLayer;
		[NonSerialized] public int HUVLayer;
		[NonSerialized] public int Garage3DLayer;
		[NonSerialized] public int driftNoticeZoneLayer;
		[NonSerialized] public int defaultSmallLayer;
		[NonSerialized] public int defaultMiddleLayer;
		[NonSerialized] public int defaultLargeLayer;
		[NonSerialized] public int dangerousAreaLayer;

		//Mask
		[NonSerialized] public int playerMask;
		/// <summary>
		/// Single-bit masks for calls that take a layer mask; each is 1 shifted left by the
		/// matching layer index, so layer 9 gives 512.
		/// </summary>
		[NonSerialized] public int friendMask;
		[NonSerialized] public int rivalMask;
		[NonSerialized] public int gateMask;
		[NonSerialized] public int cellMask;
		[NonSerialized] public int guardRailMask;
		[NonSerialized] public int trafficMask;
		[NonSerialized] public int shadowMask;
		[NonSerialized] public int HUVMask;
		[NonSerialized] public int Garage3DMask;
		[NonSerialized] public int driftNoticeZoneMask;
		[NonSerialized] public int defaultSmallMask;
		[NonSerialized] public int defaultMiddleMask;
		[NonSerialized] public int defaultLargeMask;
		[NonSerialized] public int dangerousAreaMask;
		/////////////////////////////////////
		
		void Awake()
		{
			//Layer
			playerLayer = LayerMask.NameToLayer("Player");
			friendLayer = LayerMask.NameToLayer("Friend");
			rivalLayer = LayerMask.NameToLayer("Rival");
			gateLayer = LayerMask.NameToLayer("Gate");
			cellLayer = LayerMask.NameToLayer("Cell");
			guardRailLayer = LayerMask.NameToLayer("GuardRail");
			trafficLayer = LayerMask.NameToLayer("Traffic");
			shadowLayer = LayerMask.NameToLayer("Shadow");
			HUVLayer = LayerMask.NameToLayer("HUV");
			Garage3DLayer = LayerMask.NameToLayer("Garage3D");
			driftNoticeZoneLayer = LayerMask.NameToLayer("DriftNoticeZone");
			defaultSmallLayer = LayerMask.NameToLayer("DefaultSmall");
			defaultMiddleLayer = LayerMask.NameToLayer("DefaultMiddle");
			defaultLargeLayer = LayerMask.NameToLayer("DefaultLarge");
			dangerousAreaLayer = LayerMask.NameToLayer("DangerousArea");

			//Mask
			playerMask = 1 << playerLayer;
			// The masks are built after all the lookups because each one depends on the index just
			// read.
			friendMask = 1 << friendLayer;
			rivalMask = 1 << rivalLayer;
			gateMask = 1 << gateLayer;
			cellMask = 1 << cellLayer;
			guardRailMask = 1 << guardRailLayer;
			trafficMask = 1 << trafficLayer;
			shadowMask = 1 << shadowLayer;
			HUVMask = 1 << HUVLayer;
			Garage3DMask = 1 << Garage3DLayer;
			driftNoticeZoneMask = 1 << driftNoticeZoneLayer;
			defaultSmallMask = 1 << defaultSmallLayer;
			defaultMiddleMask = 1 << defaultMiddleLayer;
			defaultLargeMask = 1 << defaultLargeLayer;
			dangerousAreaMask = 1 << dangerousAreaLayer;
		}
	}
}
