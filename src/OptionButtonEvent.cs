/*
 * Delivers an option action and a float value to handlers registered for OptionButtonEvent. The
 * sender sets both fields on a pooled instance from Instance and calls Execute. Execute notifies
 * the handlers, resets the fields through Init and releases the object to SimplePool.
 */
namespace RALNEZO
{
    public class OptionButtonEvent : IEvent
    {
        public Define.OptionAction action;
        public float value;

        public OptionButtonEvent()
            : base()
        {
        }

        /// <summary>
        /// value starts at 0. EXECUTE therefore delivers action None with a value of 0.
        /// </summary>
        public override void Init()
        {
            this.action = Define.OptionAction.None;
            this.value = 0;
        }

        public override void Dispose()
        {
            this.Init();
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<OptionButtonEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            OptionButtonEvent iEvent = OptionButtonEvent.Instance();
            iEvent.Execute();
        }

        public static OptionButtonEvent Instance()
        {
            OptionButtonEvent iEvent = Singleton<SimplePool<OptionButtonEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(OptionButtonEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(OptionButtonEvent), handler);
        }
    }
}
