/*
 * Destroys its own GameObject as soon as it wakes.
 */
using UnityEngine;

public class InstantPause : MonoBehaviour 
{
	void Awake () 
	{
		Destroy(gameObject);
	}
}
