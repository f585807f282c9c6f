// Part of the NGUI stand-in (the user-interface kit): the camera lookup the decal stickers use.
using UnityEngine;

public static partial class NGUITools
{
	/// <summary>The first active camera whose culling mask draws the layer; null when none does.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera)))
		{
			if ((cam.cullingMask & mask) != 0) return cam;
		}
		return null;
	}
}
