/*
 * Serializable camera tuning with a normal and a drift Mode, each grouping follow position,
 * look-at offsets, shake and roll settings, plus booster shield and booster warmup blocks. The
 * constructor creates both modes and Dispose clears them again. boosterShield has no initializer,
 * so it stays null until something assigns it. Extract is inherited from IPreference and does
 * nothing, so stage data never changes these values.
 */
using UnityEngine;

namespace RALNEZO
{
	
	[System.Serializable]
	public class CameraPref : IPreference
	{
		
		public BoosterShield boosterShield ;
		public bool followMesh ;
		public float boosterDampMult = 0.8f;
		public float rotateDamp = 5;
		
		public Mode normal;
		public Mode drift;
		
		/// <summary>
		/// Both modes are created here, and each Mode creates its own four sub-blocks, so the whole
		/// Mode tree is non-null after construction.
		/// </summary>
		public CameraPref (){
			normal = new Mode ();
			drift = new Mode ();
		}
		
		public override void Init () {
		}
		
		/// <summary>
		/// Clears only the two modes; boosterShield and boosterWarmup keep their references.
		/// </summary>
		public void Dispose () {
			normal = null;
			drift = null;
		}
		
		
		[System.Serializable]
		public class BoosterShield
		{
			public AnimationCurve speedGraph;
			public float speedAmp = 0.5f;
			public float boosterAmp = 0.5f;
		}
		
		[System.Serializable]
		public class Mode
		{
			public Position pos = new Position ();
			public LookAt look = new LookAt ();
			public Shake shake = new Shake ();
			public Roll roll = new Roll ();
			
			[System.Serializable] public class Position
			{
				public float distance = 10;
				public float height = 5;
				public float distanceDamp = 10;
				public float heightDamp = 4;
			}
			[System.Serializable] public class LookAt
			{
				/// <summary>
				/// Look-at distance and height are kept at two speed ends, with fastestKM as the
				/// speed paired with the fastest values.
				/// </summary>
				public Value slowest = new Value();
				public Value fastest = new Value();
				public float fastestKM = 300;
				public float damp = 0.5f;
				[System.Serializable] public class Value
				{
					public float distance = 0;
					public float height = 6;
				}
			}
			[System.Serializable] public class Shake
			{
				public bool onHighSpeed = true;
				public bool onBooster=true;
				public float randLength = 0.05f;
				public float maxShake = 0.5f;
				public float damp = 0.5f;
			}
			[System.Serializable] public class Roll
			{
				public float maxRoll = 10;
				public float amplification = 5;
				public float damp = 5;
			}
		}
		
		[System.Serializable]
		public class BoosterWarmup
		{
			public float maxOffset = 1.5f;
			public float forwardSpeed = 1;
			public float backwardSpeed = -1 ;
		}
		
		public BoosterWarmup boosterWarmup = new BoosterWarmup ();		
	}
}
