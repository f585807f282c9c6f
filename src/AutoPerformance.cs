/*
 * Declares a plain class whose Start and Update methods are empty.
 */
using UnityEngine;

public class AutoPerformance  {
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
