// Part of the stand-in for the Unity engine: the immediate-mode GUI (draws nothing, its Event) and GeometryUtility.
namespace UnityEngine
{
    public partial class GUIStyle
    {
        public FontStyle fontStyle;
        public int fontSize;
    }
    public partial class GUISkin : ScriptableObject
    {
        public GUIStyle button = new GUIStyle(), label = new GUIStyle();
    }
    /// <summary>Nothing is drawn and no button is ever pressed.</summary>
    public static partial class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
    }

    public enum EventType { Repaint = 7, Layout = 8 }
    /// <summary>The event of the OnGUI pass that is running: the frame loop runs a Layout and a Repaint pass.</summary>
    public partial class Event
    {
        public static Event current;
        public EventType type;
    }

    public static partial class GeometryUtility
    {
        /// <summary>The six planes (left, right, bottom, top, near, far) of the camera's view, normals inward.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            Vector3 p = t.position, f = t.forward;
            float v = camera.fieldOfView * 0.5f * Mathf.Deg2Rad, h = Mathf.Atan(Mathf.Tan(v) * Screen.width / Screen.height);
            Quaternion r = t.rotation;
            return new[]
            {
                new Plane(r * new Vector3(Mathf.Cos(h), 0, Mathf.Sin(h)), p), new Plane(r * new Vector3(-Mathf.Cos(h), 0, Mathf.Sin(h)), p),
                new Plane(r * new Vector3(0, Mathf.Cos(v), Mathf.Sin(v)), p), new Plane(r * new Vector3(0, -Mathf.Cos(v), Mathf.Sin(v)), p),
                new Plane(f, p + f * camera.nearClipPlane), new Plane(-f, p + f * camera.farClipPlane),
            };
        }
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane pl in planes)
            {
                Vector3 e = bounds.extents, n = pl.normal;
                Vector3 far = bounds.center + new Vector3(n.x >= 0 ? e.x : -e.x, n.y >= 0 ? e.y : -e.y, n.z >= 0 ? e.z : -e.z);
                if (pl.GetDistanceToPoint(far) < 0) return false;
            }
            return true;
        }
    }
}
