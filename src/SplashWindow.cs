/*
 * Hides both logos on Awake by zeroing their alpha. After 8.5 seconds it waits each frame until
 * EnlargeFontTexture reports finished, logging a warning on every waiting frame, and then loads
 * the Launcher scene.
 */
using UnityEngine;
using System.Collections;

namespace RALNEZO
{
	public class SplashWindow : MonoBehaviour
	{
		public UISprite			pritadexLogo;
		public UISprite			quaribexLogo;

		void Awake()
		{
			Evaluation.ASSERT(null != pritadexLogo);
			Evaluation.ASSERT(null != quaribexLogo);
			
			Color color = pritadexLogo.color;
			color.a = 0.0f;
			pritadexLogo.color = color;

			color = quaribexLogo.color;
			color.a = 0.0f;
			quaribexLogo.color = color;
		}
		
		void Start()
		{
			StartCoroutine(Finish());
		}
		
		private IEnumerator Finish()
		{
			// Wait til the fade in and wait out is done
			yield return new WaitForSeconds(8.5f);

			while(!EnlargeFontTexture.finished)
			{
				Dev.Log.Warning("Waiting enlarge font texture..");
				yield return null;
			}
			Application.LoadLevel("Launcher");
		} // end of Finish
	}
}
