using System.Collections.Generic;

namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ Mission

    /// <summary>
    /// Main missions (dayID 0) and daily missions, as the server listed them.
    /// </summary>
    public class Mission : IBag<Instance.Mission>
    {
        public static Mission Inst;

        public Mission()
        {
            Inst = this;
        }

        /// <summary>
        /// Adds a mission, or replaces the one with the same id.
        /// </summary>
        public override void Add(Instance.Mission mission)
        {
            RemoveAll(m => m.stock.ID == mission.stock.ID);
            base.Add(mission);
        }

        public Instance.Mission Get(string id)
        {
            return Find(mission => mission.stock.ID == id);
        }

        /// <summary>
        /// The main missions grouped by their Type, each group in the server's order; the groups
        /// in the order their first mission came.
        /// </summary>
        public List<List<Instance.Mission>> MainTypeValueList
        {
            get
            {
                List<List<Instance.Mission>> groups = new List<List<Instance.Mission>>();
                Dictionary<string, List<Instance.Mission>> byType = new Dictionary<string, List<Instance.Mission>>();

                foreach (Instance.Mission mission in list)
                {
                    if (0 != mission.stock.dayID)
                        continue;

                    List<Instance.Mission> group;
                    if (false == byType.TryGetValue(mission.Type, out group))
                    {
                        group = new List<Instance.Mission>();
                        byType.Add(mission.Type, group);
                        groups.Add(group);
                    }
                    group.Add(mission);
                }
                return groups;
            }
        }

        public int MainTypeCount { get { return MainTypeValueList.Count; } }
    }
}
