using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// Moves the cinematic camera: while in ORBIT it circles the target at a fixed distance and
	/// height, looking at it. NONE leaves the camera alone (the main camera is in use).
	/// </summary>
	public class CinematicDirector
	{
		public enum Mode
		{
			NONE,
			ORBIT,
		}

		public Mode CamState { get; private set; }

		public float distance		= 8.0f;
		public float height			= 3.0f;
		public float degreePerSec	= 60.0f;

		float angle = 0.0f;

		public void Orbit()
		{
			angle		= 0.0f;
			CamState	= Mode.ORBIT;
		}

		public void Stop()
		{
			CamState = Mode.NONE;
		}

		public void Update( Transform camera, Transform target, float deltaTime )
		{
			if( Mode.ORBIT != CamState || null == target ) return;

			angle += degreePerSec * deltaTime;

			Vector3 offset	= Quaternion.Euler( 0.0f, angle, 0.0f ) * ( target.forward * distance );
			camera.position	= target.position + offset + Vector3.up * height;
			camera.LookAt( target.position );
		}
	}
}
