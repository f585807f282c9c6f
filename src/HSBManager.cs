/*
 * Hue-based recoloring through a material: Start converts sourceTex to an HSV texture, with
 * hue/360, saturation and value in red, green and blue and alpha kept. Refresh writes a hue
 * window, center plus or minus range, and a shift target to the UITexture's material. Refresh runs
 * after the conversion in Start and again on every enable.
 */
using UnityEngine;


namespace RALNEZO
{
	public class HSBManager : MonoBehaviour {
		public Texture2D sourceTex;

		public float center;
		public float range;
		
		public float target;
		
		UITexture tex;
		
		Texture2D hsv2;
		
		// Use this for initialization
		void Start () 
		{
			hsv2 = new Texture2D(sourceTex.width, sourceTex.height, sourceTex.format, false);
			for (int h = 0; h < hsv2.height; h += 1) 
			{
				for (int w = 0; w < hsv2.width; w += 1) 
				{
					Color color = sourceTex.GetPixel(w, h);
					color = ConvertingRGBToHSV(color);
					hsv2.SetPixel(w, h, color);
				}
			}
			hsv2.Apply();
			
			tex = gameObject.GetComponent<UITexture>();
			tex.mainTexture = hsv2;
			
			// OnEnable runs before Start on the first enable, so at that point Refresh sees hsv2
			// still null; this call applies the values once the texture exists.
			Refresh();
		}
		
		public void OnEnable()
		{
			Refresh();
		}
		
		private void Refresh()
		{
			float min = center - range;
			float max = center + range;
			float shift = target;
			
			UITexture tex = gameObject.GetComponent<UITexture>();
			
			Evaluation.ASSERT(tex.material.HasProperty("_Min"));
			
			tex.material.SetFloat("_Min", min);
			tex.material.SetFloat("_Max", max);
			tex.material.SetFloat("_Shift", shift);
			
			// Hack
			tex.mainTexture = null;
			tex.mainTexture = hsv2;
		}
		
		private static Color ConvertingRGBToHSV(Color rgb)
		{
			// cmax and cmin are taken from the channels themselves, so the AlmostEqual tests below
			// match one channel exactly.
			float cmax = (rgb.g < rgb.r) ? rgb.r : rgb.g;
			cmax = (rgb.b < cmax) ? cmax : rgb.b;
			
			float cmin = (rgb.r < rgb.g) ? rgb.r : rgb.g;
			cmin = (cmin < rgb.b) ? cmin : rgb.b;
			
			float h = 0;
			float s = (cmax != 0) ? (cmax - cmin) / cmax : 0;
			float v = cmax;
			
			if (s != 0)
			{
				float delta = cmax - cmin;
				
				// The hue sector depends on which channel is largest. For example, (1, 0.5, 0) has
				// delta 1 and red largest, so h = 0.5, which is 30 degrees, stored as about 0.083.
				if (AlmostEqual(cmax, rgb.r)) { h = (rgb.g - rgb.b) / delta; }
				else if (AlmostEqual(cmax, rgb.g)) { h = 2 + (rgb.b - rgb.r) / delta; }
				else if (AlmostEqual(cmax, rgb.b)) { h = 4 + (rgb.r - rgb.g) / delta; }
				
				h *= 60f;
				
				if (h < 0) { h += 360f; }
			}
			
			return new Color(h / 360f, s, v, rgb.a);
		}
		
		private static bool AlmostEqual(float a, float b)
		{
			// float.Epsilon is the smallest positive float, so this is effectively an exact
			// equality check.
			return Mathf.Abs(a - b) < float.Epsilon;
		}
		
		private static Color ConvertingHSVToRGB(Color hsv)
		{
			hsv = new Color(hsv.r * 360f, hsv.g, hsv.b);
			
			if (hsv.g == 0)
			{
				if (hsv.r == 0) { return new Color(hsv.b, hsv.b, hsv.b); }
				return new Color(0, 0, 0);
			}
			
			hsv.r = (hsv.r == 360) ? 0 : hsv.r;
			hsv.r /= 60;
			
			// i is the 60-degree sector, 0..5; hue 360 was folded to 0 above so that i never
			// reaches 6.
			int i = (int)hsv.r;
			
			float f = hsv.r - i;
			float p = hsv.b * (1 - hsv.g);
			float q = hsv.b * (1 - hsv.g * f);
			float t = hsv.b * (1 - hsv.g * (1 - f));
			
			Color rgb = new Color();
			switch (i)
			{
			case 0: rgb = new Color(hsv.b, t, p); break;
			case 1: rgb = new Color(q, hsv.b, p); break;
			case 2: rgb = new Color(p, hsv.b, t); break;
			case 3: rgb = new Color(p, q, hsv.b); break;
			case 4: rgb = new Color(t, p, hsv.b); break;
			case 5: rgb = new Color(hsv.b, p, q); break;
			}
			
			return new Color(rgb.r, rgb.g, rgb.b);
		}
	}
} 
