// Part of the stand-in for the Unity engine: the Mathf members that the track geometry calls.
namespace UnityEngine
{
    public static partial class Mathf
    {
        public static float Repeat(float t, float length) { return Clamp(t - Floor(t / length) * length, 0f, length); }
        public static float Atan2(float y, float x) { return (float)System.Math.Atan2(y, x); }
        public static float Asin(float f) { return (float)System.Math.Asin(f); }
    }
}
namespace UnityEngine
{
    public partial class AudioSource
    {
        public AudioClip clip;
        public bool loop;
    }

    public partial class AudioClip
    {
        /// <summary>Seconds; a blank placeholder clip has none.</summary>
        public float length;
    }

    public partial class ParticleSystem
    {
        /// <summary>Seconds from Play until the first particle.</summary>
        public float startDelay;
    }
}
