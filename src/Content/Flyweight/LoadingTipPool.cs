using System.Collections.Generic;

namespace RALNEZO.Content.Flyweight
{
    public class LoadingTipPool : FlyweightPool<LoadingTipPool, LoadingTip>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.loadingTip);

            DoLoad(Load, Link, null);
        }

        /// <summary>
        /// Any tip, at random; empty when there is none.
        /// </summary>
        public string GetRandom()
        {
            return Pick(GetValueList());
        }

        /// <summary>
        /// A random tip of those for a cleared (or not cleared) stage; any tip when none is.
        /// </summary>
        public string Get(bool clear)
        {
            List<LoadingTip> tips = GetValueList().FindAll(tip => clear == tip.Clear);
            return Pick(0 == tips.Count ? GetValueList() : tips);
        }

        private string Pick(List<LoadingTip> tips)
        {
            if (0 == tips.Count)
                return string.Empty;

            return tips[UnityEngine.Random.Range(0, tips.Count)].Desc;
        }
    }
}
