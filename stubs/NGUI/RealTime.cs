// Part of the NGUI stand-in: RealTime, the clock that runs on while the game's time scale is 0.
using UnityEngine;

public static class RealTime
{
    public static float time { get { return Time.realtimeSinceStartup; } }
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
