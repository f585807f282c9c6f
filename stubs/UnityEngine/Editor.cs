// Part of the stand-in for the Unity engine: the UnityEditor namespace, which a file names; no editor runs here.
namespace UnityEditor
{
    public static partial class EditorApplication
    {
    }
}
