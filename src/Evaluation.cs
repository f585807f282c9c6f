using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Assertions: a failed one is logged as an error with its message and the call stack, and the
    /// game goes on.
    /// </summary>
    public static class Evaluation
    {
        public static void ASSERT(bool condition)
        {
            ASSERT(condition, null);
        }

        public static void ASSERT(bool condition, string message)
        {
            if (!condition)
            {
                Debug.LogError("ASSERT failed" + (null == message ? "" : ": " + message) + "\n" + System.Environment.StackTrace);
            }
        }

        public static void ASSERT(object obj)
        {
            ASSERT(obj, null);
        }

        public static void ASSERT(object obj, string message)
        {
            UnityEngine.Object unityObject = obj as UnityEngine.Object;
            ASSERT(null != unityObject ? (bool)unityObject : null != obj, message);
        }

        public static void ASSERT(long value)
        {
            ASSERT(0 != value, null);
        }
    }
}
