// Part of the NGUI stand-in (the user-interface kit): RealTime, NGUI's clock that runs on while the
// game's time scale is 0 (a paused game), as the score board and tweenControl read it.
using UnityEngine;

public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
