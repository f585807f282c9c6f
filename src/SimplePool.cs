using System.Collections.Generic;

namespace RALNEZO
{
    /// <summary>
    /// Pool of reusable instances: Create takes a released one or makes a new one; Release keeps it
    /// for the next Create unless the pool already holds limit instances (0 = unlimited).
    /// </summary>
    public class SimplePool<T> : Singleton<SimplePool<T>> where T : class, new()
    {
        public int limit = 0;

        private readonly Stack<T> free = new Stack<T>();

        public T Create()
        {
            return free.Count > 0 ? free.Pop() : new T();
        }

        public void Release(T inst)
        {
            if (null == inst || free.Contains(inst))
            {
                return;
            }
            if (limit > 0 && free.Count >= limit)
            {
                return;
            }
            free.Push(inst);
        }
    }
}
