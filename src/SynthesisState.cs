/*
 * Carries a garage action, as a synthesis state, to handlers registered for SynthesisState. A
 * sender takes an instance from Instance, sets action and calls Execute. Execute notifies the
 * handlers, resets action through Init and releases the object to SimplePool.
 */
namespace RALNEZO
{
    public class SynthesisState : IEvent
    {
        public Define.GarageAction action;

        public SynthesisState()
            : base()
        {
        }

        public override void Init()
        {
            this.action = Define.GarageAction.None;
        }

        /// <summary>
        /// Reuses Init, so action goes back to None before the object returns to the pool.
        /// </summary>
        public override void Dispose()
        {
            this.Init();
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<SynthesisState>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            SynthesisState iEvent = SynthesisState.Instance();
            iEvent.Execute();
        }

        public static SynthesisState Instance()
        {
            SynthesisState iEvent = Singleton<SimplePool<SynthesisState>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(SynthesisState), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(SynthesisState), handler);
        }
    }
}
