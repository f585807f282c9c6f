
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
}
