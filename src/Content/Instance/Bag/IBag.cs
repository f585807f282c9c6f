using System;
using System.Collections;
using System.Collections.Generic;

namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ IBag

    /// <summary>
    /// A container of the player's instances, kept in the order they were added. A bag is itself
    /// content: the receivers announce it with Proxy.NotifyContentChanged after they fill it.
    /// </summary>
    public abstract class IBag<T> : IInstance, IEnumerable<T> where T : class
    {
        protected List<T> list = new List<T>();

        public int Count { get { return list.Count; } }

        public virtual void Add(T inst)
        {
            list.Add(inst);
            Dirty();
        }

        public virtual void Clear()
        {
            list.Clear();
            Dirty();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        protected T Find(Predicate<T> match)
        {
            return list.Find(match);
        }

        protected bool RemoveAll(Predicate<T> match)
        {
            if (0 == list.RemoveAll(match))
                return false;

            Dirty();
            return true;
        }
    }
}
