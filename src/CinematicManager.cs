using System.Collections;
using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// The opening shot of a race: once the player's car is there and the in-game UI has loaded, the cinematic camera circles it
	/// for duration seconds between CinematicCamActions Play and End. The in-game UI hides
	/// meanwhile, and End lets the countdown (or the story tutorial) begin.
	/// </summary>
	public class CinematicManager : MonoBehaviour
	{
		public static CinematicManager Inst = null;

		public Camera				CinematicCamera;
		public CinematicDirector	director	= new CinematicDirector();
		public float				duration	= 3.0f;

		void Awake()
		{
			Inst = this;

			if( null == CinematicCamera )
			{
				GameObject go = new GameObject( "CinematicCamera" );
				go.transform.parent = transform;
				CinematicCamera = go.AddComponent<Camera>();
			}
			CinematicCamera.enabled = false;
		}

		void OnDestroy()
		{
			if( this == Inst ) Inst = null;
		}

		IEnumerator Start()
		{
			// The in-game UI hides while the camera plays, so its panels (the countdown's among them)
			// load first.
			while( null == Player.Inst || false == Utility.IsIngameReadyLate() ) yield return null;

			Transform target = Player.Inst.transform;

			director.Orbit();
			CinematicCamera.enabled = true;
			Notify( Define.CinematicAction.Play );

			for( float elapsed = 0.0f; elapsed < duration; elapsed += Time.deltaTime )
			{
				director.Update( CinematicCamera.transform, target, Time.deltaTime );
				yield return null;
			}

			director.Stop();
			CinematicCamera.enabled = false;
			Notify( Define.CinematicAction.End );
		}

		void Notify( Define.CinematicAction action )
		{
			CinematicCamActions e	= CinematicCamActions.Instance();
			e.action				= action;
			e.Execute();
		}
	}
}
