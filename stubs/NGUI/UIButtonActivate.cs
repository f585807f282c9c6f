// Part of the NGUI stand-in (the user-interface kit): a click sets the target object active (or inactive).
using UnityEngine;

public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick () { if (target != null) NGUITools.SetActive(target, state); }
}
