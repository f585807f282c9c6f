/*
 * Recolors a UITexture on the GPU: Start assigns the custom shader and material, then loads the
 * source color, the target color and the range into the shader properties. The Refresh coroutine,
 * once running, writes the same values every 0.1 seconds to the material NGUI actually draws with.
 * The shader does the per-pixel work, so this class only keeps the shader inputs current.
 */
using UnityEngine;
using System.Collections;


namespace RALNEZO
{
	public class ColorConvertRGB : MonoBehaviour 
	{
		public Color32 source = Color.yellow;
		public Color32 target = Color.red;
		[Range(0,255)] public int range = 100;
		
		public Material customMtrl;
		public Shader customShader;
		
		UITexture uiTexture;
		
		// Use this for initialization
		void Start () 
		{
			uiTexture = gameObject.GetComponent<UITexture>();
			uiTexture.shader = customShader;
			uiTexture.material = customMtrl;
			uiTexture.material.SetColor("_TargetColor", target);
			uiTexture.material.SetColor("_SourceColor", source);
			// The byte range is normalized to 0..1 for the shader, so the default 100 becomes
			// about 0.392.
			uiTexture.material.SetFloat("_Range", range/255.0f);

			Evaluation.ASSERT(uiTexture.material.HasProperty("_TargetColor"));
		}
		
		/// <summary>
		/// Returns the straight-line RGB distance between two colors; with channels in 0..1 the
		/// result lies between 0 and sqrt(3).
		/// </summary>
		float ColorDist(Color a, Color b)
		{
			float diffR = a.r - b.r;
			diffR *= diffR;

			float diffG = a.g - b.g;
			diffG *= diffG;

			float diffB = a.b - b.b;
			diffB *= diffB;

			float diff = Mathf.Sqrt(diffR + diffG + diffB);

			return diff;
		}

		IEnumerator Refresh()
		{
			yield return 0;
			
			while (true) 
			{
				// The draw call can be null until NGUI has built it, so each pass is skipped until
				// it exists.
				if (null != uiTexture && null != uiTexture.drawCall)
				{
					// The draw call's dynamic material is the instance that is rendered, so values
					// set on uiTexture.material would not show here.
					Material mtrl = uiTexture.drawCall.dynamicMaterial;

					mtrl.shader = customShader;
					mtrl.SetColor("_TargetColor", target);
					mtrl.SetColor("_SourceColor", source);
					mtrl.SetFloat("_Range", range/255.0f);
				}

				yield return new WaitForSeconds(0.1f);
			}
		}
	}
} 
