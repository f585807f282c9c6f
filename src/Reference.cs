namespace RALNEZO
{
    /// <summary>
    /// A link to an object that does not keep it alive: Get gives the object, or null once it has
    /// been collected or (for engine objects) destroyed.
    /// </summary>
    public class Reference<T> where T : class
    {
        private readonly System.WeakReference target = new System.WeakReference(null);

        public T Get()
        {
            T value = target.Target as T;
            UnityEngine.Object unityObject = value as UnityEngine.Object;
            if (null != value && (object)unityObject != null && !unityObject)
            {
                return null;
            }
            return value;
        }

        public void Set(T value)
        {
            target.Target = value;
        }
    }
}
