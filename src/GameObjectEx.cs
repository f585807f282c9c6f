using System;
using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// Helpers over a GameObject's hierarchy. Recursive visits the object itself first, then every
	/// descendant depth first, active or not.
	/// </summary>
	public static class GameObjectEx
	{
		public static void Recursive( this GameObject go, Action<GameObject> func )
		{
			if( null == go ) return;

			TransformEx.Recursive( go.transform, func );
		}

		public static void Recursive<T>( this GameObject go, T arg, Action<GameObject, T> func )
		{
			if( null == go ) return;

			TransformEx.Recursive( go.transform, arg, func );
		}

		/// <summary>
		/// Puts go under parent where it stands in the world: callers place it first (the cell
		/// gates, the random boxes) or zero its local transform after (a driver's seat).
		/// </summary>
		public static void SetParent( this GameObject go, Transform parent )
		{
			go.transform.parent = parent;
		}

		public static void SetParent( this GameObject go, GameObject parent )
		{
			SetParent( go, ( null == parent ) ? null : parent.transform );
		}

		/// <summary>
		/// The first descendant named name, searched depth first; null when there is none.
		/// </summary>
		public static GameObject FindDownward( this GameObject go, string name )
		{
			Transform t = go.transform.FindDownward( name );
			return ( null == t ) ? null : t.gameObject;
		}
	}
}
