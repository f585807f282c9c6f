/*
 * Holds the texture a gacha car preview draws into and releases that texture whenever the
 * component is disabled.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO
{
	public class GachaCarInfo : MonoBehaviour
	{
		public UITexture tex;
		
		private void Start()
		{
			Evaluation.ASSERT(this.tex);
		}
		
		private void OnDisable()
		{
			if (null != tex)
			{
				Utility.ReleaseInnerTexture(this.tex, name);
				this.tex.mainTexture = null;
			}
		}
	}
}
