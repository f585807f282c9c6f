/*
 * Load copies one stage row into properties, keeping the nation, track, HUV group and quest ids as
 * plain strings, and Link later turns those ids into entries of their pools, so Link must run only
 * after Load and after the other tables are read. The concrete subclass decides, through
 * FindNation, which nation pool a stage looks in. Name and Desc are not stored as text; each read
 * goes through Localize.POOL, so they follow the language in force when read.
 */
using System.Collections.Generic;

namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A stage row, normal (Table/Server/StageList) or event (Table/Server/EventStageList): where it
    /// is, the road, the HUVs and quests, what it costs and what it gives. name, desc and the
    /// stage tips are localize keys; quest_id and landmark list ids separated by ','.
    /// </summary>
    public abstract class IStage : Entity
    {
        /// <summary>
        /// The three reward items shown before a race (item or vehicle ids, the vehicles at
        /// level), and the random box of the rewards after it.
        /// </summary>
        public struct Reward
        {
            public string item1;
            public string item2;
            public string item3;
            public int level;
            public string reward1;
            public string reward2;
        }

        public string NameID { get; private set; }
        /// <summary>
        /// Looked up on every read, not cached, so a language change shows on the next read.
        /// </summary>
        public string Name { get { return Localize.POOL.Create(NameID).ToString(); } }
        public string DescID { get; private set; }
        public string Desc { get { return Localize.POOL.Create(DescID).ToString(); } }
        public NormalNation NationFly { get; private set; }
        public Track TrackFly { get; private set; }
        public HUVGroup HuvGroupFly { get; private set; }
        public Quest[] QuestFlys { get; private set; }
        public string[] Landmarks { get; private set; }
        public int Stamina { get; private set; }
        public int PriceMito { get; private set; }
        public int PriceCash { get; private set; }
        public int RewardMito { get; private set; }
        public float SpawnInterval { get; private set; }
        public float CheckPointDist { get; private set; }
        public string StageTip1 { get; private set; }
        public string StageTip2 { get; private set; }
        /// <summary>
        /// A field rather than a property, so that Load can pass its members to row.Get as out
        /// arguments, which C# does not allow for properties.
        /// </summary>
        public Reward RewardItem;

        /// <summary>
        /// These ids are only held between Load and Link; nothing else reads them.
        /// </summary>
        private string nationID;
        private string trackID;
        private string huvGroupID;
        private string questIDs;

        public override void Load(CSVRow row)
        {
            base.Load(row);

            string name, desc, landmark, tip1, tip2;
            int stamina, priceMito, priceCash, rewardMito;
            float spawnInterval, checkPointDist;

            row.Get(Consts.name, out name);
            row.Get(Consts.desc, out desc);
            // Read straight into the private id fields; they stay unresolved until Link.
            row.Get(Consts.nation_id, out nationID);
            row.Get(Consts.track_id, out trackID);
            row.Get(Consts.huv_group, out huvGroupID);
            row.Get(Consts.quest_id, out questIDs);
            row.Get(Consts.landmark, out landmark);
            row.Get(Consts.stamina, out stamina);
            row.Get(Consts.price_mito, out priceMito);
            row.Get(Consts.price_cash, out priceCash);
            row.Get(Consts.reward_mito, out rewardMito);
            row.Get(Consts.spawn_interval, out spawnInterval);
            row.Get(Consts.checkPointDist, out checkPointDist);
            row.Get(Consts.stageTip1, out tip1);
            row.Get(Consts.stageTip2, out tip2);
            row.Get(Consts.itemimage1, out RewardItem.item1);
            row.Get(Consts.itemimage2, out RewardItem.item2);
            row.Get(Consts.itemimage3, out RewardItem.item3);
            row.Get(Consts.level, out RewardItem.level);
            row.Get(Consts.reward1, out RewardItem.reward1);
            row.Get(Consts.reward2, out RewardItem.reward2);

            NameID = name;
            DescID = desc;
            // Splitting an empty string would give one empty id, so an empty column gives an empty
            // array instead; "a,b" gives two landmarks.
            Landmarks = 0 == landmark.Length ? new string[0] : landmark.Split(',');
            Stamina = stamina;
            PriceMito = priceMito;
            PriceCash = priceCash;
            RewardMito = rewardMito;
            SpawnInterval = spawnInterval;
            CheckPointDist = checkPointDist;
            StageTip1 = tip1;
            StageTip2 = tip2;
        }

        /// <summary>
        /// The nation of the stage, in the pool of its kind.
        /// </summary>
        protected abstract NormalNation FindNation(string nationID);

        public override void Link()
        {
            NationFly = FindNation(nationID);
            TrackFly = Track.POOL.Get(trackID);
            // An empty group id leaves HuvGroupFly null, while the track is always looked up.
            HuvGroupFly = string.IsNullOrEmpty(huvGroupID) ? null : HUVGroup.POOL.Get(huvGroupID);

            List<Quest> quests = new List<Quest>();
            // Each id is trimmed before the lookup, so "q1, q2" finds both; an id that
            // Quest.POOL.Get does not find is skipped, so "q1,,q2" gives two quests if both exist.
            foreach (string id in questIDs.Split(','))
            {
                Quest quest;
                if (Quest.POOL.Get(id.Trim(), out quest))
                    quests.Add(quest);
            }
            // QuestFlys can be shorter than the id list, and holds the quests in the order the
            // column lists them.
            QuestFlys = quests.ToArray();
        }
    }
}
