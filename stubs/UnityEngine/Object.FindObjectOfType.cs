// Part of the stand-in for the Unity engine: the generic FindObjectOfType that the tests call.
namespace UnityEngine
{
    public partial class Object
    {
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }
}
