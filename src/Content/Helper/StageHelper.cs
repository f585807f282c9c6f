namespace RALNEZO.Content.Helper
{
    using System.Linq;
    using RALNEZO.Content.Instance;

    /// <summary>
    /// Reads a stage the player enters, normal or event, through one set of calls: what the
    /// instance knows (id, state, the event list's own values) from the instance, the rest from
    /// its table entry.
    /// </summary>
    public static class StageHelper
    {
        public static Flyweight.IStage IFlyweight(IStage stage)
        {
            if (stage is NormalStage)
                return (stage as NormalStage).stock.flyweight;
            if (stage is EventStage)
                return (stage as EventStage).stock.flyweight;
            return null;
        }

        public static string ID(IStage stage)
        {
            if (stage is NormalStage)
                return (stage as NormalStage).stock.ID;
            if (stage is EventStage)
                return (stage as EventStage).stock.ID;
            return string.Empty;
        }

        public static Define.StageState State(IStage stage)
        {
            if (stage is NormalStage)
                return (stage as NormalStage).stock.state;
            if (stage is EventStage)
                return (stage as EventStage).stock.state;
            return Define.StageState.None;
        }

        /// <summary>
        /// The stamina a run costs; an event stage costs what the event list says.
        /// </summary>
        public static int Stamina(IStage stage)
        {
            if (stage is EventStage)
                return (int)(stage as EventStage).stock.stamina;
            return IFlyweight(stage).Stamina;
        }

        public static string Name(IStage stage) { return IFlyweight(stage).Name; }
        /// <summary>
        /// The description's key; the stage card puts it through Localize.
        /// </summary>
        public static string Desc(IStage stage) { return IFlyweight(stage).DescID; }
        public static string NationName(IStage stage) { return IFlyweight(stage).NationFly.Name; }
        public static Flyweight.Quest[] QuestFlys(IStage stage) { return IFlyweight(stage).QuestFlys.ToArray(); }
        public static Flyweight.Track TrackFly(IStage stage) { return IFlyweight(stage).TrackFly; }
        public static Flyweight.HUVGroup HuvGroupFly(IStage stage) { return IFlyweight(stage).HuvGroupFly; }
        public static string[] Landmarks(IStage stage) { return IFlyweight(stage).Landmarks; }
        public static float CheckPointDist(IStage stage) { return IFlyweight(stage).CheckPointDist; }

        /// <summary>
        /// The reward shown on the stage card: an event stage's from the event list, otherwise the
        /// first reward box of the table entry.
        /// </summary>
        public static Gift Reward(IStage stage)
        {
            if (stage is EventStage && false == string.IsNullOrEmpty((stage as EventStage).stock.itemParam))
                return Gift.Create((stage as EventStage).stock.itemParam);
            return Gift.Create(Flyweight.RandomBox.POOL.Get(IFlyweight(stage).RewardItem.reward1));
        }
    }
}
