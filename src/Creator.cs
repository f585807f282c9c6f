using UnityEngine;


namespace RALNEZO
{
	/// <summary>
	/// Builds the booster screen geometry on this object once, when it starts.
	/// </summary>
	public class Creator : MonoBehaviour {

		// Use this for initialization
		void Start () {
			Utility.CreateBoosterScreenGeom(gameObject, 1f, 1);
		}
		
		// Update is called once per frame
		void Update () {
		
		}
	}
}
