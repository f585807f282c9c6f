using System.Collections.Generic;

namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// The HUVs a stage may send: every HUV whose huv_group is this id.
    /// </summary>
    public class HUVGroup : Entity
    {
        public static HUVGroupPool POOL { get { return TableLoaderSingle<HUVGroupPool>.INST; } }

        public List<HUV> HUVs { get; private set; }

        public int Count { get { return HUVs.Count; } }

        public override void Load(CSVRow row)
        {
            base.Load(row);
            HUVs = new List<HUV>();
        }

        public override void Link()
        {
            HUVs.Clear();
            foreach (HUV huv in HUV.POOL)
            {
                if (ID == huv.Group)
                    HUVs.Add(huv);
            }
        }
    }
}
