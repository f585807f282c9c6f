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
		/// Mounts go under parent with an identity local transform, so it sits exactly at the
		/// mount point.
		/// </summary>
		public static void SetParent( this GameObject go, Transform parent )
		{
			Transform t		= go.transform;
			t.parent		= parent;
			t.localPosition	= Vector3.zero;
			t.localRotation	= Quaternion.identity;
			t.localScale	= Vector3.one;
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
