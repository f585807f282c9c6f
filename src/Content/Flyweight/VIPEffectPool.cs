/*
 * Loads the VIPEffect server table into a map from an effect name to a list of twelve integer ids,
 * one per numbered column. Awake builds the map and registers the table path before DoLoad, which
 * passes each row to Load. Get then looks up a name, and the enumerator yields each id list.
 * Teardown empties every list and the map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace RALNEZO.Content.Flyweight
{
    public class VIPEffectPool : TableLoaderSingle<VIPEffectPool>
    {
        Dictionary<string, List<int>> list;

        public override int Count
        {
            get { return list.Count; }
        }

        void Awake()
        {
            list = new Dictionary<string, List<int>>();

            paths.Add("Table/Server/VIPEffect");
            DoLoad(Load, Link, null);
        }

        protected override void _OnDestroy()
        {
            if (null != list)
            {
                foreach (KeyValuePair<string, List<int>> e in list)
                {
                    e.Value.Clear();
                }
                list.Clear();
                list = null;
            }
        }

        public override IEnumerator GetEnumerator()
        {
            if (null == list || 0 == list.Count)
            {
                Evaluation.ASSERT(false, "[RALNEZO] flyweight list is empty : " + name);
                yield break;
            }

            foreach (KeyValuePair<string, List<int>> pair in list)
            {
                yield return pair.Value;
            }
        }

        #region Load Table

        private void Load(CSVRow row)
        {
            List<int> effectids = new List<int>();
            // Columns are named "0" to "11", so each row yields exactly twelve entries in column
            // order.
            for (int i = 0; i < 12; ++i)
            {
                int val = 0;
                row.Get(i.ToString(), out val);

                effectids.Add(val);
            }

            string effectname = string.Empty;
            row.Get("effectid", out effectname);
            // Rows with an empty name are skipped, and a repeated name makes Dictionary.Add throw.
            if (string.Empty != effectname && null != list)
            {
                list.Add(effectname, effectids);
            }
        }

        #endregion

        public List<int> Get(string effectid)
        {
            List<int> effects = null;
            // Returns null for an unknown name, so callers must check the result.
            list.TryGetValue(effectid, out effects);

            return effects;
        }

        private void Link()
        {
        }
    }
}
