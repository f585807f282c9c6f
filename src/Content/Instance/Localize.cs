namespace RALNEZO.Content.Instance
{
    /// <summary>
    /// A text of the localize tables, in the player's language, with its tags ("&lt;Etc&gt;",
    /// "&lt;CarName&gt;", ...) replaced through Set. A key that no table holds is shown as the key.
    /// </summary>
    public class Localize
    {
        public static Flyweight.LocalizePool POOL { get { return Flyweight.TableLoaderSingle<Flyweight.LocalizePool>.INST; } }

        private string text;

        public Localize(string key)
        {
            Flyweight.Localize row;
            if (null != key && null != POOL && POOL.Get(key, out row))
            {
                text = row.ToString();
            }
            else
            {
                Dev.Log.Warning("[RALNEZO] Cannot find localize key : " + key);
                text = key;
            }
        }

        public void Set(string tag, string value)
        {
            text = text.Replace(tag, value);
        }

        public override string ToString()
        {
            return text;
        }
    }
}
