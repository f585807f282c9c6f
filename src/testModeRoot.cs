/*
 * Records itself in the static Inst on Awake, then destroys its own GameObject immediately in
 * Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace RALNEZO
{
	public class TestModeRoot : UnityEngine.MonoBehaviour
	{
		public static TestModeRoot Inst = null;
		[NonSerialized] public bool isFinished = false;
		
		private UIGrid[] grids = null;

		public TestModeRoot()
		{
		}
		
		void Awake()
		{
			TestModeRoot.Inst = this;
		}
		
		// Use this for initialization
		IEnumerator Start()
		{
			UnityEngine.Object.DestroyImmediate(this.gameObject);
			yield break;
		}

		void OnDestroy()
		{ 
		}
	}

} // end of namespace
