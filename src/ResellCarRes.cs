/*
 * Defines a pooled response message with an error code, a mito value and one nested Cardel record
 * of gid, id and level, passed to the shared EventManager. The Cardel object is created once with
 * the outer instance and reset in place on every Init, so the same nested object follows the outer
 * one through each pool cycle.
 */
namespace RALNEZO
{
    public class ResellCarRes : IEvent
    {
        public long type;
        public long errorcode;
        public long context;
        public long mito;
        public Cardel cardel = new Cardel();
        public class Cardel 
        {
            public long gid;
            public string id;
            public long level;

            public void Init()
            {
                gid = default(long);
                id = string.Empty;
                level = default(long);
            }
        }

        public ResellCarRes() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<ResellCarRes>>.Inst.limit = 0;
            type = 184;
            errorcode = 0;
            context = 0;
            mito = default(long);
            
            // The guard skips the nested reset if cardel has been set to null. Init never
            // recreates it, so in that case cardel stays null on later reuses.
            if(cardel != null)
            {
                cardel.Init();
            }
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<ResellCarRes>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static ResellCarRes Instance()
        {
            var instance = Singleton<SimplePool<ResellCarRes>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(ResellCarRes), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(ResellCarRes), handler); }
    }
}
