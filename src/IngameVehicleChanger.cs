/*
 * Removes its own GameObject as soon as it starts; vehicleName is not read here.
 */
using UnityEngine;

public class IngameVehicleChanger : MonoBehaviour
{
	public string vehicleName;
	void Start () 
	{
		Destroy(gameObject);
	}
	void OnEnable ()
	{
	}
}
