using UnityEngine;

/// <summary>
/// Removes every direct child named "LOD0" at start.
/// </summary>
public class LODControl : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		foreach(Transform t in transform)
		{
			if(t.gameObject.name == "LOD0")
			{
				Destroy(t.gameObject);
			}//if
		}//foreach
	}
}
