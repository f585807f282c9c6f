/*
 * Merges the rows of twelve localize tables into one pool keyed by text key. It hands out
 * Instance.Localize objects for keys.
 */
namespace RALNEZO.Content.Flyweight
{
    public class LocalizePool : FlyweightPool<LocalizePool, Localize>
    {
        void Awake()
        {
            // All the tables share one key space, so a key found in two tables leaves only one row
            // in the pool.
            paths.Add(Consts.localizeUIPath);
            paths.Add(Consts.localizeStagePath);
            paths.Add(Consts.localizeQuestPath);
            paths.Add(Consts.localizeMissionPath);
            paths.Add(Consts.localizeTutorialPath);
            paths.Add(Consts.localizeScenarioPath);
            paths.Add(Consts.localizeMessageBoxPath);
            paths.Add(Consts.localizeItemPath);
            paths.Add(Consts.localizeOptionPath);
            paths.Add(Consts.localizeCharacterPath);
            paths.Add(Consts.localizeLodingTipPath);
            paths.Add(Consts.localizeVipDescription);

            DoLoad(Load, Link, null);
        }

        /// <summary>
        /// A text to show: see Instance.Localize.
        /// </summary>
        public Instance.Localize Create(string key)
        {
            // Makes a new object on each call; the key is not checked against the pool here.
            return new Instance.Localize(key);
        }
    }
}
