using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// The camera that draws a 3D model (a vehicle on show) into a render texture for a UI
	/// texture. Draw takes a texture from RTPool of the widget's size for its user and shows it in
	/// the widget; Pitch turns the camera up or down around the model.
	/// </summary>
	public class RTCamera : MonoBehaviour
	{
		public static RTCamera Inst = null;

		public new Camera camera;

		void Awake()
		{
			Inst = this;
			if( null == camera )
			{
				camera = GetComponent<Camera>();
			}
		}

		void OnDestroy()
		{
			if( this == Inst ) Inst = null;
		}

		public void Draw( UITexture target, string user )
		{
			RenderTexture rt = MonoSingletonUndyingPassive<RTPool>.INST.Capture( target.width, target.height, 16, user );

			camera.targetTexture	= rt;
			target.mainTexture		= rt;
			camera.Render();
		}

		/// <summary>
		/// Degrees about the camera's own right axis through center.
		/// </summary>
		public void Pitch( Vector3 center, float deltaV )
		{
			transform.RotateAround( center, transform.right, deltaV );
		}
	}
}
