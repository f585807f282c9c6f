using System.Collections;
using System.Collections.Generic;

namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// Words that may not be used, from the slang lists of every service country (one word a row).
    /// </summary>
    public class SlangFilterPool : TableLoaderSingle<SlangFilterPool>
    {
        private List<string> words = new List<string>();

        public override int Count
        {
            get { return null == words ? 0 : words.Count; }
        }

        void Awake()
        {
            paths.Add(Consts.wordFilterUSslang);
            paths.Add(Consts.wordFilterKRslang);
            paths.Add(Consts.wordFilterTWslang);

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
