using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// Places one decal sticker (an NGUI texture child of DecalRenderTex or DecalRenderTexIcon) on
	/// the 512x512 decal texture that the decal camera renders. viewport is the centre of the
	/// sticker's area in that camera's viewport (0..1, y up); translate is a pixel offset from it;
	/// rotate is in degrees; a flip of 1 on an axis mirrors the sticker along it.
	/// </summary>
	public class DecalPosition : MonoBehaviour
	{
		public Vector2 viewport;
		public Vector2 translate;
		public Vector2 scale;
		public float rotate;
		public Vector2 flip;

		/// <summary>
		/// Applies the values set above; the camera is the one that draws this sticker's layer.
		/// </summary>
		public void InitPos()
		{
			Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
			transform.position = cam.ViewportToWorldPoint(new Vector3(viewport.x, viewport.y, 0f));
			transform.localPosition += new Vector3(translate.x, translate.y, 0f);
			transform.localRotation = Quaternion.Euler(0f, 0f, rotate);
			transform.localScale = new Vector3(flip.x == 1f ? -scale.x : scale.x, flip.y == 1f ? -scale.y : scale.y, 1f);
		}
	}
}
