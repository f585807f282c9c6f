/*
 * Hue-shifts a UITexture through its shader. Awake replaces the main texture with an HSV copy
 * whose red channel holds hue as 0..1. Each frame Update works out the hue offset from source2 to
 * target2 and a hue window of plus or minus range around source2, all in degrees. It then writes
 * these values, the original RGB texture, saturation and brightness to the draw call's dynamic
 * material.
 */
using UnityEngine;


namespace RALNEZO
{
	public class ColorConverter : MonoBehaviour {
		public Color32 source2;
		public Color32 target2;
		[Range(0,180)] public float range = 30;

		[Range(-2,2)] public float saturation = 1;
		[Range(-4,4)] public float bright = 1;

		public Material mat;

		Texture2D sourceTex;
		UITexture uiTexture;

		void Awake()
		{
			uiTexture = GetComponent<UITexture>();

			sourceTex = uiTexture.mainTexture as Texture2D;
			
			// Same size and format as the source, with no mipmaps, so each pixel maps one to one;
			// the source must be a readable Texture2D for GetPixel.
			Texture2D hsv2 = new Texture2D(sourceTex.width, sourceTex.height, sourceTex.format, false);
			for (int h = 0; h < hsv2.height; h ++) 
			{
				for (int w = 0; w < hsv2.width; w ++) 
				{
					Color c = sourceTex.GetPixel(w, h);
					Color newC = Utility.RGBtoHSV(c);

					hsv2.SetPixel(w, h, newC);
				}
			}
			// Apply uploads the pixels set on the CPU to the GPU; without it the texture would
			// stay blank.
			hsv2.Apply();

			uiTexture.mainTexture = hsv2;
		}
		
		void Update () 
		{
			if (null != uiTexture && null != uiTexture.drawCall)
			{
				const int SCALE = 360;

				// The HSV red channel is hue in 0..1, so scaling by 360 gives whole degrees.
				int hSource = Mathf.FloorToInt(Utility.RGBtoHSV(source2).r * SCALE);
				int hTarget = Mathf.FloorToInt(Utility.RGBtoHSV(target2).r * SCALE);

				// The offset is wrapped into 0..360, for example source 60 and target 0 give -60,
				// which becomes 300.
				int diff = hTarget - hSource;

				// Range is capped at 180, so one wrap is enough. For example, source hue 10 with
				// range 30 gives a begin of -20, which wraps to 340, and an end of 40.
				float hBegin = hSource - range;
				float hEnd = hSource + range;

				if (diff < 0)
				{
					diff += SCALE;
				}
				else if (SCALE < diff)
				{
					diff -= SCALE;
				}
				
				if (hBegin < 0)
				{	
					hBegin += SCALE;
				}
				else if (SCALE < hBegin)
				{
					hBegin -= SCALE;
				}
				
				if (hEnd< 0)
				{	
					hEnd += SCALE;
				}
				else if (SCALE < hEnd)
				{	
					hEnd -= SCALE;
				}

				Material mtrl = uiTexture.drawCall.dynamicMaterial;
				// The shader gets the untouched RGB pixels beside the HSV main texture.
				mtrl.SetTexture("_RGBTex", sourceTex);
				mtrl.SetFloat("_Shift", diff);
				// Begin and end go back to 0..1 to match the hue stored in the texture.
				mtrl.SetFloat("_Begin", hBegin/SCALE);
				mtrl.SetFloat("_End", hEnd/SCALE);
				mtrl.SetFloat("_Sat", saturation);
				mtrl.SetFloat("_Bright", bright);
			}
		}
	}
} 
