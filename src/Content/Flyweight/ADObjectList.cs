/*
 * Loads the AdObject server table into a map from object name (id) to ad type, and finds which
 * renderer under a game object carries an ad. Awake creates the map before calling DoLoad so that
 * Load can fill it row by row; Link does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using RALNEZO.Content.Instance;

namespace RALNEZO.Content.Flyweight
{
    public class ADObjectList : TableLoaderSingle<ADObjectList>
    {
        public ADObjectList()
        {
        }

        private Dictionary<string, string> listStr = null;

        public override int Count
        {
            get
            {
                // Zero until Awake has created the map.
                return null == listStr ? 0 : listStr.Count;
            }
        }

        private void Awake()
        {
            listStr = new Dictionary<string, string>();

            paths.Add("Table/Server/AdObject");

            DoLoad(Load, Link, null);
        }

        /// <summary>
        /// Yields each name-type pair; an empty table asserts and yields nothing.
        /// </summary>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            if (0 == listStr.Count)
            {
                Evaluation.ASSERT(false, "[DC] list is empty : " + name);
                yield break;
            }

            foreach (KeyValuePair<string, string> id in listStr)
            {
                yield return id;
            }
        }

        /// <summary>
        /// 특정 오브젝트에 대한 에드테크스쳐 렌더러 참조 컴퍼넌트를 리턴한다 (object안까지 몰랑..)
        /// </summary>
        public bool Get(GameObject go, out Renderer target, out string type)
        {
            // Renderers are checked in the order CollectRenderer adds them, and the first whose
            // object name is a table id wins.
            LinkedList<Renderer> list = new LinkedList<Renderer>();

            RALNEZO.Utility.CollectRenderer(go, ref list);

            target = null;
            type = string.Empty;

            foreach (Renderer render in list)
            {
                // On a miss TryGetValue sets type to null, so if renderers were checked and none
                // matched, type comes back null rather than empty.
                if (listStr.TryGetValue(render.gameObject.name, out type))
                {
                    target = render;
                    break;
                }
            }

            return null == target ? false : true;
        }

        private void Load(CSVRow row)
        {
            string id = string.Empty;
            string type = string.Empty;

            row.Get("id", out id);
            row.Get("type", out type);

            // Rows missing either column assert and are skipped; a repeated id makes
            // Dictionary.Add throw.
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(type))
            {
                Evaluation.ASSERT(false, "Empty entity.. [ " + id + " ] [ " + type + " ]");
                return;
            }

            listStr.Add(id, type);
        }

        private void Link() { }
    }
}
