/*
 * Serializable drift tuning: line offset, stabilising force, braking, heading speed and prediction
 * distances, plus input-area sign settings, back light strengths and build-time switches. Extract
 * changes only inputArea.showDriftActionSign for the current stage. Event stages hide the sign.
 * When a DriftSignHideStage binary property exists, the sign shows up to and including that target
 * stage and hides after it.
 */
using UnityEngine;

namespace RALNEZO
{
	[System.Serializable]
	public class DriftPref : IPreference
	{
		public float driftLineOffset = 4f;
		public float maxStableForce = 2000;
		public float breackingFactor = 4;
		public float headingSpeed = 2 ;
		public float predicSec = 1f;
		public float predicMinDist = 20f;
		public float predicMaxDist = 60;
		
		/// <summary>
		/// inputArea has no initializer, but Extract writes to it, so it must be assigned before
		/// Extract runs or the write throws.
		/// </summary>
		public InputArea inputArea;
		public BackLightStrength lightStrength;
		public BuildTime buildTime;
		
		public DriftPref (){}
		
		
		[System.Serializable]
		public class InputArea
		{
			public float distanceToStart = 0;
			public float showSignBeforeSec = 2.5f;
			public bool showDriftActionSign = true;
			public Area goodArea;
			public Area perfectArea;
			
			[System.Serializable]
			public class Area
			{
				public float length = 5f;
				public float rectHeight = 5f;
				public Material material;
			}
		}
		
		[System.Serializable]
		public class BackLightStrength
		{
			public float normal = 0.3f;
			public float drift = 2f;
		}
		
		[System.Serializable]
		public class BuildTime
		{
			public bool splitDriftZoneWithDirection ;
			public bool cutDriftLineOnCellEdge ;
		}
		
		
		public override void Init ()
		{
		}
		
		public void Dispose () {}
		
		
		public override void Extract (RALNEZO.Content.Instance.IStage instance)
		{
			
			
			// Event stages always fall through to the else branch. When the property is absent and
			// the stage is not an event stage, showDriftActionSign keeps whatever value it already
			// had.
			if ( BinaryProperty.Has("DriftSignHideStage") 
				&& !instance.isEventStage ) 
			{
				ToTagetStageShow (instance);
			}
			else if ( instance.isEventStage )
			{
				inputArea.showDriftActionSign=false;
			}
		}
		
		private void OnePlayedHide (RALNEZO.Content.Instance.IStage instance)
		{
		
			string playedID = PlayerPrefs.GetString("DriftSignHideStage", string.Empty);
			string targetID = BinaryProperty.Get("DriftSignHideStage");
			
			if ( string.IsNullOrEmpty(targetID) )
				return;
			
			RALNEZO.Content.Instance.NormalStage stage = instance as RALNEZO.Content.Instance.NormalStage;
			if ( targetID == stage.stock.ID)
			{
				PlayerPrefs.SetString("DriftSignHideStage", stage.stock.ID);
			}
			else if(string.Empty == playedID)
			{
				inputArea.showDriftActionSign=true;
			}
			else 
			{
				inputArea.showDriftActionSign=false;
			}	
		}

		private void ToTagetStageShow (RALNEZO.Content.Instance.IStage instance)
		{
			
			// The current stage's number is compared with the number of the stage named by the
			// property.
			int myIDnum = RALNEZO.Content.Helper.StageHelper.IFlyweight( instance).IDNum;
			
			RALNEZO.Content.Flyweight.NormalStage stage = null;
			// If the property names no stage in the pool, the sign is shown rather than hidden.
			if ( ! RALNEZO.Content.Flyweight.NormalStage.POOL.Get ( BinaryProperty.Get("DriftSignHideStage"), out stage) ) 
			{
				inputArea.showDriftActionSign=true;
				return;
			}
			
			// Example: with target IDNum 5, stages 3 and 5 show the sign and stage 6 hides it.
			if ( myIDnum <= stage.IDNum )
			{
				inputArea.showDriftActionSign=true;
			}
			else 
			{
				inputArea.showDriftActionSign=false;
			}
		}
	}
}
