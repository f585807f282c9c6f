/*
 * Raises each listed label's font size by 50 per frame until its dynamic font texture reaches 2048
 * by 2048, then registers that font with UILabel.AddFont. Awake records which labels already
 * qualify; Update grows the rest and sets the static finished flag on a frame with nothing left,
 * after which each instance destroys itself on its next Update.
 */
using UnityEngine;

namespace RALNEZO
{
	public class EnlargeFontTexture : MonoBehaviour
	{
		public static bool finished = false;
		public UILabel[] labels;
		bool[] completed;

		int maxW = 2048;
		int maxH = 2048;

		void Awake()
		{
			if (null == labels || labels.Length == 0)
			{
				Destroy(this);
			}

			completed = new bool[labels.Length];
			for (int i = 0; i < completed.Length; i++)
			{
				Font font = labels[i].trueTypeFont;
				completed[i] = IsLargeEnough(font);
			}
		}

		void Update()
		{
			if( finished )
			{
				Dev.Log.Warning("Enlarge font texture Completed.");
				Destroy(this);
				return;
			}

			bool goNext = false;
			for( int i = 0; i < completed.Length; i++ )
			{
				if (completed[i])			continue;

				labels[i].fontSize += 50;
				goNext = true;
				Dev.Log.Warning("Enlarge font texture : " + labels[i] + " : " + labels[i].fontSize);

				Font font = labels[i].trueTypeFont;
				completed[i] = IsLargeEnough(font);
			}

			if (goNext)									return;

			finished = true;
		}
		
		bool IsLargeEnough(Font font)
		{
			if (
				null != font &&
				null != font.material && 
				null != font.material.mainTexture
			)
			{
				int width = font.material.mainTexture.width;
				int height = font.material.mainTexture.height;

				// Both sides must reach the limit; a 2048 by 1024 texture still counts as too
				// small.
				if (width >= maxW && height >= maxH)
				{
					UILabel.AddFont(font);
					return true;
				}
			}

			return false;
		}
	}
}
