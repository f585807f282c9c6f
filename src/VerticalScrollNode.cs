/*
 * Unity component forming a doubly linked node with Prev/Next links and an index; lifecycle
 * callbacks forward to overridable hooks for subclasses.
 */
using System;
using UnityEngine;

namespace RALNEZO {

	public class VerticalScrollNode : MonoBehaviour
	{
		public VerticalScrollNode Prev;
		public VerticalScrollNode Next;

		/// <summary>
		/// Starts at -1 and returns to -1 on destroy.
		/// </summary>
		int index = -1;

		public int Index { get{ return index; } set{ index = value; } }


		#region MSUBehaviour

		void Awake() {
			_Awake();
		}

		void Start() {
			_Start();
		}

		void OnDestroy() {
			// Subclass hook runs before links and index are cleared.
			_OnDestroy();

			Prev = null;
			Next = null;
			index = -1;
		}

		protected virtual void _Awake(){}
		protected virtual void _Start(){}
		protected virtual void _OnDestroy(){}

		#endregion MSUBehaviour
	}
}
