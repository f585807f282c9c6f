using System;
using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// Helpers over a Transform's hierarchy. Recursive visits the transform's own GameObject first,
	/// then every descendant depth first.
	/// </summary>
	public static class TransformEx
	{
		public static void Recursive( this Transform tx, Action<GameObject> func )
		{
			if( null == tx ) return;

			func( tx.gameObject );

			for( int i = 0; i < tx.childCount; ++i )
			{
				Recursive( tx.GetChild( i ), func );
			}
		}

		public static void Recursive<T>( this Transform tx, T arg, Action<GameObject, T> func )
		{
			if( null == tx ) return;

			func( tx.gameObject, arg );

			for( int i = 0; i < tx.childCount; ++i )
			{
				Recursive( tx.GetChild( i ), arg, func );
			}
		}

		/// <summary>
		/// The first descendant (not tx itself) named name, searched depth first; null when there
		/// is none.
		/// </summary>
		public static Transform FindDownward( this Transform tx, string name )
		{
			for( int i = 0; i < tx.childCount; ++i )
			{
				Transform child = tx.GetChild( i );
				if( child.name == name ) return child;

				Transform found = child.FindDownward( name );
				if( null != found ) return found;
			}

			return null;
		}

		/// <summary>
		/// Puts tx on the UI where worldPos shows through the main camera: the point goes into the
		/// main camera's viewport and back out through the UI camera, at the UI's own depth.
		/// </summary>
		public static void SetWorld2UIPos( this Transform tx, Vector3 worldPos )
		{
			Vector3 pos = Camera.main.WorldToViewportPoint( worldPos );
			pos.z = 0.0f;
			tx.position = UICamera.mainCamera.ViewportToWorldPoint( pos );
		}
	}
}
