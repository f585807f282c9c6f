// Part of the stand-in for the Unity engine: PlayerPrefs.SetFloat, which the options view's volume buttons call.
namespace UnityEngine
{
    public static partial class PlayerPrefs
    {
        public static void SetFloat(string key, float value) { P[key] = (double)value; }
    }
}
