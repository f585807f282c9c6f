using System.Collections;
using System.Collections.Generic;

namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// Words that may not be used, one word a row of the word-filter tables that the pool adds in Awake.
    /// </summary>
    public abstract class WordFilterPool<T> : TableLoaderSingle<T> where T : WordFilterPool<T>
    {
        private List<string> words = new List<string>();

        public override int Count
        {
            get { return null == words ? 0 : words.Count; }
        }

        protected void LoadWords(params string[] tables)
        {
            paths.AddRange(tables);
            DoLoad(Load, Link, null);
        }

        protected override void _OnDestroy()
        {
            if (null != words)
            {
                words.Clear();
                words = null;
            }
        }

        public override IEnumerator GetEnumerator()
        {
            if (null == words || 0 == words.Count)
            {
                Evaluation.ASSERT(false, "[RALNEZO] flyweight list is empty : " + name);
                yield break;
            }

            foreach (string word in words)
            {
                yield return word;
            }
        }

        /// <summary>
        /// The first listed word that the text holds (any case), or null.
        /// </summary>
        public string GetBadword(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;

            foreach (string word in words)
            {
                if (0 <= text.IndexOf(word, System.StringComparison.OrdinalIgnoreCase))
                    return word;
            }
            return null;
        }

        private void Load(CSVRow row)
        {
            string word;
            if (row.Get(Consts.word, out word))
                words.Add(word);
        }

        private void Link() { }
    }
}
