/*
 * Keeps the rows of one or more tables as entities keyed by ID, one pool per entity type. Each
 * subclass adds its table paths and passes Load and Link to DoLoad; Load builds an entity from
 * each row, and Link calls Link on every stored entity so it can resolve the IDs of other rows.
 * Lookups go through Get, which asserts on a missing ID, or through the out form of Get, which
 * does not.
 */
using System.Collections;
using System.Collections.Generic;

namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A table pool of rows kept by their ID. A row with an empty ID is skipped; a repeated ID
    /// replaces the earlier row.
    /// </summary>
    public abstract class FlyweightPool<T, F> : TableLoaderSingle<T>
        where T : FlyweightPool<T, F>
        where F : Entity, new()
    {
        /// <summary>
        /// Sorted by the ID string, so enumeration is in string order, e.g. "10" comes before "2".
        /// _OnDestroy sets it to null, and Count and the enumerator check for that.
        /// </summary>
        protected SortedDictionary<string, F> list = new SortedDictionary<string, F>();

        public override int Count
        {
            get { return null == list ? 0 : list.Count; }
        }

        protected virtual void Load(CSVRow row)
        {
            F entity = new F();
            entity.Load(row);

            if (string.IsNullOrEmpty(entity.ID))
            {
                Evaluation.ASSERT(false, "[RALNEZO] Empty entity id : " + name);
                return;
            }

            // The indexer is used rather than Add, so a repeated ID overwrites the earlier row
            // instead of throwing.
            list[entity.ID] = entity;
        }

        /// <summary>
        /// The pool itself adds nothing here; each entity resolves its own references.
        /// </summary>
        protected virtual void Link()
        {
            foreach (var pair in list)
            {
                pair.Value.Link();
            }
        }

        /// <summary>
        /// Each entity is disposed before the dictionary is dropped.
        /// </summary>
        protected override void _OnDestroy()
        {
            if (null != list)
            {
                foreach (var pair in list)
                {
                    pair.Value.Dispose();
                }
                list.Clear();
                list = null;
            }
        }

        /// <summary>
        /// Yields the entities in ID order; an empty or destroyed pool asserts and yields nothing.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            if (null == list || 0 == list.Count)
            {
                Evaluation.ASSERT(false, "[RALNEZO] flyweight list is empty : " + name);
                yield break;
            }

            foreach (var pair in list)
            {
                yield return pair.Value;
            }
        }

        public bool Contains(string ID)
        {
            return null != ID && list.ContainsKey(ID);
        }

        /// <summary>
        /// A null ID returns false with entity left null, because TryGetValue would throw on a null
        /// key.
        /// </summary>
        public bool Get(string ID, out F entity)
        {
            entity = null;
            return null != ID && list.TryGetValue(ID, out entity);
        }

        /// <summary>
        /// A null or unknown ID asserts and returns null, so a Link that uses this must allow for a
        /// null result.
        /// </summary>
        public F Get(string ID)
        {
            F entity = null;
            if (false == Get(ID, out entity))
            {
                Evaluation.ASSERT(false, "[RALNEZO] Cannot find " + typeof(F).Name + " : " + ID);
                return null;
            }
            return entity;
        }

        /// <summary>
        /// A new list of the values in ID order; changing it does not change the pool.
        /// </summary>
        public List<F> GetValueList()
        {
            return new List<F>(list.Values);
        }
    }
}
