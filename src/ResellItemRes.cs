/*
 * Defines a pooled response message with an error code, a context and one nested Itemdel record.
 * The record describes an item by gid, id, stack, upgrade, option value, car gid and car slot.
 * Init resets the outer fields and then the nested record in place. Execute passes the object to
 * EventManager, then resets it and releases it to SimplePool.
 */
namespace RALNEZO
{
    public class ResellItemRes : IEvent
    {
        public long type;
        public long errorcode;
        public long context;
        /// <summary>
        /// Created once per outer object and reused. A handler that keeps this reference past
        /// Notify will find it zeroed once Execute calls Dispose.
        /// </summary>
        public Itemdel itemdel = new Itemdel();
        public class Itemdel 
        {
            public long gid;
            public string id;
            public long stack;
            public long upgrade;
            public long optionval;
            public long cargid;
            public long carslot;

            /// <summary>
            /// Sets all six numeric fields to 0 and id to an empty string.
            /// </summary>
            public void Init()
            {
                gid = default(long);
                id = string.Empty;
                stack = default(long);
                upgrade = default(long);
                optionval = default(long);
                cargid = default(long);
                carslot = default(long);
            }
        }

        public ResellItemRes() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<ResellItemRes>>.Inst.limit = 0;
            type = 140;
            errorcode = 0;
            context = 0;
            
            if(itemdel != null)
            {
                itemdel.Init();
            }
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<ResellItemRes>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static ResellItemRes Instance()
        {
            var instance = Singleton<SimplePool<ResellItemRes>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(ResellItemRes), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(ResellItemRes), handler); }
    }
}
