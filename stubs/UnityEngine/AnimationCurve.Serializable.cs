// Part of the stand-in for the Unity engine: an AnimationCurve is serialized with the script that holds it (a view's copy keeps its keys).
namespace UnityEngine
{
    [System.Serializable]
    public partial class AnimationCurve
    {
    }
}
