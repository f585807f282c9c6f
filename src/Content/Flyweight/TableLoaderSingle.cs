using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// One table pool, kept across scenes. A pool adds its resource paths in Awake and calls DoLoad:
    /// the load is registered with the loading controller (category Table), which reads one path per
    /// step and calls the pool's Load for each row; the linkers run once every table is read.
    /// </summary>
    public abstract class TableLoaderSingle<T> : MonoBehaviour, IEnumerable where T : TableLoaderSingle<T>
    {
        private static T mInst = null;

        public static T INST { get { return mInst; } }
        public static T Inst { get { return mInst; } }

        public static void CREATE()
        {
            if (null != mInst)
                return;

            GameObject go = new GameObject(typeof(T).Name);
            DontDestroyOnLoad(go);
            mInst = go.AddComponent<T>();
        }

        protected List<string> paths = new List<string>();

        private Delegator.CSV loader = null;
        private int loaded = 0;

        public abstract int Count { get; }

        public abstract IEnumerator GetEnumerator();

        /// <summary>
        /// Registers the table load; nothing is read until the loading controller runs it.
        /// </summary>
        protected void DoLoad(Delegator.CSV load, Delegator.VOID link, Delegator.LoadingStep onComplete)
        {
            loader = load;
            loaded = 0;

            Loading evt = Loading.Instance();
            evt.name = name;
            evt.cat = Loading.Cat.Table;
            evt.step = Loading.Step.Regist;
            evt.count = paths.Count;
            evt.loader = LoadNext;
            evt.linker = link;
            evt.onComplete = onComplete;
            evt.Execute();
        }

        /// <summary>
        /// Reads the next path; one path is one step of progress.
        /// </summary>
        private int LoadNext()
        {
            if (paths.Count <= loaded)
                return 0;

            string path = paths[loaded];
            ++loaded;

            TextAsset text = Resources.Load<TextAsset>(path);
            if (null == text)
            {
                Evaluation.ASSERT(false, "[RALNEZO] Cannot find table : " + path);
                return 1;
            }

            CSV.Reader.Read(text.text, loader);
            return 1;
        }

        protected virtual void _OnDestroy() { }

        private void OnDestroy()
        {
            _OnDestroy();

            if (this == mInst)
                mInst = null;
        }
    }
}
