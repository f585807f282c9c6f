/*
 * Masks the pixels of a UITexture by how close they are, in CIE Lab space, to a source color, and
 * lets the shader tint them toward a target color. Start builds an Alpha8 mask on the CPU from the
 * texture's pixels and starts the Refresh coroutine. Every 0.1 seconds, Refresh asks IsChanged
 * whether the inspector values differ from the cached ones. It rebuilds the mask only when the
 * source, the range or the curve changed. A change of target alone just pushes the new color.
 * DiffCalc is a separate coroutine that scans pairs of colors for the smallest and largest Lab
 * distance.
 */
using UnityEngine;
using System.Collections;


namespace RALNEZO
{
	public class ColorConverterLAB : MonoBehaviour {
		public Color32 source = Color.yellow;
		public Color32 target = Color.red;
		/// <summary>
		/// Compared directly against ColorDiff's Lab distance in UpdateMaskTexture, so it is in the
		/// same units as that distance.
		/// </summary>
		[Range(0,11677)] public int range = 3000;

		public Material customMtrl;
		public Shader customShader;
		/// <summary>
		/// Maps the normalized distance 0..1 to a mask value; the alpha written is one minus that
		/// value.
		/// </summary>
		public AnimationCurve curve;


		private float diff;
		public float maxDiff;
		private float minDiff;

		Texture2D sourceTex;
		UITexture uiTexture;

		public Texture2D maskTexture;

		/// <summary>
		/// Cached values from the last IsChanged call that reported a change; they start as white
		/// and zero, so the first poll normally reports a change.
		/// </summary>
		Color32 prevSrc = Color.white;
		Color32 prevTgt = Color.white;
		float prevRange;
		int prevCurve1;
		int prevCurve2;
		int prevCurve3;
		/// <summary>
		/// Set by IsChanged and read immediately afterwards by Refresh, so the two calls must stay
		/// in that order.
		/// </summary>
		bool rebuildMask;

		// Use this for initialization
		void Start () 
		{
			// Set to the opposite extremes so that the first distance DiffCalc compares replaces
			// both.
			maxDiff = float.MinValue;
			minDiff = float.MaxValue;

			uiTexture = gameObject.GetComponent<UITexture>();
			sourceTex = uiTexture.mainTexture as Texture2D;

			// Alpha8 stores a single channel, so only the alpha of each mask pixel is kept.
			maskTexture = new Texture2D(sourceTex.width, sourceTex.height, TextureFormat.Alpha8, false);
			UpdateMaskTexture();
			// Refresh yields once before its first check, so it first runs on a later frame, after
			// the material setup below.
			StartCoroutine(Refresh());

			uiTexture.shader = customShader;
			uiTexture.material = customMtrl;
			uiTexture.material.SetTexture("_DiffTex", maskTexture);
			uiTexture.material.SetColor("_TargetColor", target);

			Evaluation.ASSERT(uiTexture.material.HasProperty("_DiffTex"));
			Evaluation.ASSERT(uiTexture.material.HasProperty("_TargetColor"));
		}

		/// <summary>
		/// Goes from RGB to Lab through XYZ, since Lab is defined relative to XYZ.
		/// </summary>
		LabColor toLAB(Color32 color)
		{
			XYZColor c = toXYZ(color);

			LabColor l = toLAB(c);

			return l;
		}

		struct LabColor
		{
			public float L;
			public float a;
			public float b;
		}

		struct XYZColor
		{
			public float x;
			public float y;
			public float z;
		}

		XYZColor toXYZ(Color32 color)
		{
			float rLinear = color.r;
			float gLinear = color.g;
			float bLinear = color.b;

			// Convert to a sRGB form
			if (rLinear > 0.04045f)
			{
				rLinear = Mathf.Pow((rLinear + 0.055f) / (1 + 0.055f), 2.4f);
			}
			else
			{
				rLinear = rLinear / 12.92f;
			}

			if (gLinear > 0.04045f)
			{
				gLinear = Mathf.Pow((gLinear + 0.055f) / (1 + 0.055f), 2.4f);
			}
			else
			{
				gLinear = gLinear / 12.92f;
			}

			if (bLinear > 0.04045f)
			{
				bLinear = Mathf.Pow((bLinear + 0.055f) / (1 + 0.055f), 2.4f);
			}
			else
			{
				bLinear = bLinear / 12.92f;
			}

			rLinear *= 100;
			gLinear *= 100;
			bLinear *= 100;


			// Convert to XYZ
			float x = rLinear * 0.4124f + gLinear * 0.3576f + bLinear * 0.1805f;
			float y = rLinear * 0.2126f + gLinear * 0.7152f + bLinear * 0.0722f;
			float z = rLinear * 0.0193f + gLinear * 0.1192f + bLinear * 0.9505f;

			XYZColor c = new XYZColor();
			c.x = x;
			c.y = y;
			c.z = z;

			return c;
		}

		LabColor toLAB(XYZColor xyz)
		{
			// Divides by the D65 reference white so that white maps to 1 on each axis.
			float xyzX = xyz.x / 95.047f;
			float xyzY = xyz.y / 100.0f;
			float xyzZ = xyz.z / 108.883f;

			// Cube root above 0.008856, and the linear segment below it that keeps the Lab curve
			// continuous near black.
			if (xyzX > 0.008856f)
			{
				xyzX = Mathf.Pow(xyzX, (1.0f/3.0f));
			}
			else
			{
				xyzX = 7.787f * xyzX + 16.0f/116.0f;
			}

			if (xyzY > 0.008856f)
			{
				xyzY = Mathf.Pow(xyzY, (1.0f/3.0f));
			}
			else
			{
				xyzY = 7.787f * xyzY + 16.0f/116.0f;
			}

			if (xyzZ > 0.008856f)
			{
				xyzZ = Mathf.Pow(xyzZ, (1.0f/3.0f));
			}
			else
			{
				xyzZ = 7.787f * xyzZ + 16.0f/116.0f;
			}

			float l = 116 * xyzY - 16;
			float a = 500 * (xyzX - xyzY);
			float b = 200 * (xyzY - xyzZ);

			LabColor c = new LabColor();
			c.L = l;
			c.a = a;
			c.b = b;

			return c;
		}

		IEnumerator DiffCalc()
		{
			// Each array holds all 256^3 = 16,777,216 RGB colors, at 12 bytes per entry, so about
			// 201 MB per array.
			LabColor[] list1 = new LabColor[256*256*256];
			LabColor[] list2 = new LabColor[256*256*256];

			int idx = 0;
			for (int Sr = 0; Sr <= 255; Sr++)
			{
				for (int Sg = 0; Sg <= 255; Sg++)
				{
					for (int Sb = 0; Sb <= 255; Sb++)
					{
						Color32 color = new Color32((byte)Sr, (byte)Sg, (byte)Sb, 255);

						LabColor LAB = toLAB(color);
						list1[idx] = LAB;
						list2[idx] = LAB;

						idx++;
					}
				}
			}

			int count = 0;
			int sleepInterval = 5000;
			int sleepAt = sleepInterval;

			// Compares every color with every color, 2^48 pairs. Each pair updates the diff field
			// and the running min and max.
			for (int i = 0; i < list1.Length; ++i)
			{
				for (int j = 0; j < list2.Length; ++j)
				{
					diff = ColorDiff(list1[i], list2[j]);

					maxDiff = Mathf.Max(diff, maxDiff);
					minDiff = Mathf.Min(diff, minDiff);

					count++;
					// Yields one frame after each 5000 comparisons so that the scan spreads over
					// frames instead of blocking one.
					if (sleepAt < count)
					{
						sleepAt += sleepInterval;
						Dev.Log.Normal("Diff Calculating.. min : " + minDiff + " max : " + maxDiff);
						yield return 0;
					}
				}
			}

			yield break;
		}

		/// <summary>
		/// Euclidean distance in Lab (CIE76); zero means identical colors.
		/// </summary>
		float ColorDiff(LabColor a, LabColor b)
		{
			float diff = Mathf.Sqrt(Mathf.Pow(a.L - b.L, 2) + Mathf.Pow(a.a - b.a, 2) +
			                        Mathf.Pow(a.b - b.b, 2));

			return diff;
		}

		IEnumerator Refresh()
		{
			yield return 0;
			
			while (true) 
			{
				if (null != uiTexture && null != uiTexture.drawCall)
				{
					if (IsChanged())
					{
						Material mtrl = uiTexture.drawCall.dynamicMaterial;

						// A change of target alone skips this per-pixel rebuild.
						if (rebuildMask)
							UpdateMaskTexture();

						// The shader and texture are set again because the dynamic material
						// belongs to the draw call, not to the customMtrl assigned in Start.
						mtrl.shader = customShader;
						mtrl.SetTexture("_DiffTex", maskTexture);
						mtrl.SetColor("_TargetColor", target);
					}
				}

				yield return new WaitForSeconds(0.1f);
			}
		}

		void UpdateMaskTexture()
		{
			// The source is converted once per rebuild, not once per pixel.
			LabColor LabSource = toLAB(source);

			for (int h = 0; h < sourceTex.height; h += 1)
			{
				for (int w = 0; w < sourceTex.width; w += 1)
				{
					// GetPixel returns a float Color, which is converted implicitly to Color32
					// here.
					Color32 RGBSource = sourceTex.GetPixel(w, h);
					LabColor LabPixel = toLAB(RGBSource);

					float diff = ColorDiff(LabPixel, LabSource);

					// Pixels at or beyond range keep alpha 0. Inside the range, x = diff/range;
					// for example, range 3000 and diff 1500 give x = 0.5, and if the curve gives
					// 0.2 there, the alpha is 0.8.
					Color final = Color.gray;
					final.a = 0f;
					if (diff < range)
					{
						float x = Mathf.Clamp01(diff / (float)range);
				
						float mask = curve.Evaluate(x);
				
						final.a = 1f - mask;
					}

					maskTexture.SetPixel(w, h, final);
				}
			}
			// Uploads the rebuilt mask to the GPU so that the shader sees it.
			maskTexture.Apply();
		}

		bool IsChanged()
		{
			rebuildMask = false;

			// The curve is fingerprinted at three points, scaled by 10000 and truncated, so edits
			// that leave these samples the same are not detected.
			int curve1 = (int)(curve.Evaluate(0.2f) * 10000);
			int curve2 = (int)(curve.Evaluate(0.5f) * 10000);
			int curve3 = (int)(curve.Evaluate(0.8f) * 10000);
			bool rtn = prevSrc.Equals(source) && prevTgt.Equals(target) && prevRange == range &&
				curve1 == prevCurve1 && curve2 == prevCurve2 && curve3 == prevCurve3;

			if (rtn)
				return false;

			// Target is left out because it only feeds _TargetColor, which needs no mask rebuild.
			rebuildMask = (!prevSrc.Equals(source) || prevRange != range ||
			               prevCurve1 != curve1 || prevCurve2 != curve2 || prevCurve3 != curve3);

			prevSrc = source;
			prevTgt = target;
			prevRange = range;

			prevCurve1 = curve1;
			prevCurve2 = curve2;
			prevCurve3 = curve3;

			return true;
		}
	}
} 
