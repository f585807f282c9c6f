/*
 * Defines a pooled response message with an error code, a context, a battletype and one nested
 * State record describing a pairing of two guilds, passed to the shared EventManager. State keeps
 * paired fields for each side, suffixed 1 and 2, for guild id, win count, points, name, level and
 * nation. It also has shared day, date, match, type and winner fields. Init resets the outer
 * fields and the State object in place, and Execute notifies, resets and releases the outer
 * object.
 */
namespace RALNEZO
{
    public class SetGuildBattleTypeRes : IEvent
    {
        public long type;
        public long errorcode;
        public long context;
        public long battletype;
        /// <summary>
        /// Built once with the outer object and reset in place on each cycle, so the same State
        /// instance stays attached across pool reuses.
        /// </summary>
        public State state = new State();
        public class State 
        {
            public long dayid;
            public long cdate;
            public long startdate;
            public long enddate;
            public long matched;
            /// <summary>
            /// State has its own battletype, separate from the outer battletype field; Init resets
            /// both to 0.
            /// </summary>
            public long battletype;
            public long guildid1;
            public long guildid2;
            public long winner;
            public long wincount1;
            public long wincount2;
            public long getpoint1;
            public long getpoint2;
            public string guildname1;
            public string guildname2;
            public long level1;
            public long level2;
            public string nation1;
            public string nation2;

            public void Init()
            {
                dayid = default(long);
                cdate = default(long);
                startdate = default(long);
                enddate = default(long);
                matched = default(long);
                battletype = default(long);
                guildid1 = default(long);
                guildid2 = default(long);
                winner = default(long);
                wincount1 = default(long);
                wincount2 = default(long);
                getpoint1 = default(long);
                getpoint2 = default(long);
                guildname1 = string.Empty;
                guildname2 = string.Empty;
                level1 = default(long);
                level2 = default(long);
                nation1 = string.Empty;
                nation2 = string.Empty;
            }
        }

        public SetGuildBattleTypeRes() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<SetGuildBattleTypeRes>>.Inst.limit = 0;
            type = 360;
            errorcode = 0;
            context = 0;
            battletype = default(long);
            
            // Skips the nested reset if state is null. Init never creates a new State, so a null
            // state stays null.
            if(state != null)
            {
                state.Init();
            }
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<SetGuildBattleTypeRes>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static SetGuildBattleTypeRes Instance()
        {
            var instance = Singleton<SimplePool<SetGuildBattleTypeRes>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(SetGuildBattleTypeRes), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(SetGuildBattleTypeRes), handler); }
    }
}
