/*
 * Announces a game record update through EventManager and can carry the event that triggered it.
 * The sender sets triggerEvent on a pooled instance and calls Execute, which notifies the
 * handlers, clears the reference and releases the object.
 */
namespace RALNEZO
{
    public class GameRecordUpdate : IEvent
    {
        /// <summary>
        /// Holds another IEvent. If that event is one of these pooled types and has already run
        /// Execute, its own Dispose has already reset its fields.
        /// </summary>
        public IEvent triggerEvent;

        public GameRecordUpdate()
            : base()
        {
        }

        public override void Init()
        {
            this.triggerEvent = null;
        }

        public override void Dispose()
        {
            this.Init();
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<GameRecordUpdate>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            GameRecordUpdate iEvent = GameRecordUpdate.Instance();
            iEvent.Execute();
        }

        public static GameRecordUpdate Instance()
        {
            GameRecordUpdate iEvent = Singleton<SimplePool<GameRecordUpdate>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(GameRecordUpdate), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(GameRecordUpdate), handler);
        }
    }
}
