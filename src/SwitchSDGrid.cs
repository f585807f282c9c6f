/*
 * Once on Awake, adjusts a UIGrid's cell size and items per line for the screen's aspect ratio,
 * then re-fits the enclosing scroll view and removes itself.
 */
using UnityEngine;
using System;

namespace RALNEZO
{
	public class SwitchSDGrid : MonoBehaviour
	{
		public enum AspectRatios: int
		{
			_16by9				= 0,
			_4by3				= 1,
			_16by10				= 2,
		}
		
		[Serializable]
		public class ResolutionSize
		{
			public AspectRatios		ratio;
			public float			cellWidth;
			public float			cellHeight;
			public int				maxPerLine;
		}
		
		private UIGrid				grid;
		private UIScrollView		scroll;
		public ResolutionSize[]		resolutionSize;
		
		public float CalcAspectRatio { get
		{
			float aspectRatio = (float)(Screen.width) / (float)(Screen.height);
			return aspectRatio;
		}	}

		private void Awake()
		{
			grid = GetComponent<UIGrid>();
			Evaluation.ASSERT(grid);

			scroll = NGUITools.FindInParents<UIScrollView>(gameObject);
			Evaluation.ASSERT(scroll);

			Switch();
		}

		void Switch()
		{
			if(null == resolutionSize || 0 == resolutionSize.Length) {
				return;
			}
			
			float aspectRatio = CalcAspectRatio;
			
			AspectRatios ratios = AspectRatios._16by9;
			// Ratios up to 1.37 use the 4:3 entry and ratios up to 1.6 use the 16:10 entry, while
			// wider screens keep the grid's own values. For example, 1280x800 gives exactly 1.6
			// and picks 16:10.
			if(1.37f >= aspectRatio) {
				ratios = AspectRatios._4by3;
			} else if(1.37f < aspectRatio && 1.6f >= aspectRatio) {
				ratios = AspectRatios._16by10;
			}
			
			if(AspectRatios._16by9 != ratios) {
				foreach(ResolutionSize size in resolutionSize) {
					if(size.ratio == ratios) {
						// A zero in an entry keeps the grid's current value for that field. If
						// several entries share the ratio, the last one wins.
						grid.cellWidth = (0.0f == size.cellWidth) ? grid.cellWidth : size.cellWidth;
						grid.cellHeight = (0.0f == size.cellHeight) ? grid.cellHeight : size.cellHeight;
						grid.maxPerLine = (0 == size.maxPerLine) ? grid.maxPerLine : size.maxPerLine;
					}
				}
			}
			
			scroll.RestrictWithinBounds(false);
			Destroy(this);
		} // end of Switch
	}
}
