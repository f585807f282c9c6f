/*
 * Opens four HUD item slots at start, each with a fixed item ID and the shared tween settings
 * edited in the inspector. A slot whose item is not in the player's usable items removes itself
 * inside Open.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO
{
	public class UIIngameUsableItemCon : MonoBehaviour
	{
		[System.Serializable]
		public class TweenParam
		{
			/// <summary>
			/// Distance is in sprite heights and times are in seconds. fadeInScale sets the
			/// enlarged scale only for the fade-out variant.
			/// </summary>
			public float fadeInDist = 2f;
			public float fadeInScale = 1.5f;
			public float fadeInSec = 0.3f;
			public float staySec = 1.5f;
			public float fadeOutSec = 1f;

			public AnimationCurve fadeInCurve;
			public AnimationCurve stayCurve;
			public AnimationCurve fadeOutCurve;

		}

		public UIIngameUsableItem item1;
		public UIIngameUsableItem item2;
		public UIIngameUsableItem item3;
		public UIIngameUsableItem item4;

		public TweenParam tweenParam;

		void Start ()
		{
			Evaluation.ASSERT(item1);
			Evaluation.ASSERT(item2);
			Evaluation.ASSERT(item3);
			Evaluation.ASSERT(item4);

			item1.Open("I_cs_turbo", tweenParam);
			item2.Open("I_cs_startfuel", tweenParam);
			item3.Open("I_cs_boostercharge", tweenParam);
			item4.Open("I_cs_endfuel", tweenParam);
		}
	}
}
