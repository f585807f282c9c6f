/*
 * Passes a console action, a command string and its argument array to handlers registered on
 * EventManager. The object comes from SimplePool through Instance, which resets it. Execute
 * notifies the handlers, resets the fields again through Dispose, and releases the object.
 */
namespace RALNEZO
{
    public class ConsoleEvent : IEvent
    {
        public Define.ConsoleAction consoleType;
        public string command;
        public string[] args;

        public ConsoleEvent()
            : base()
        {
        }

        /// <summary>
        /// args starts as null, not as an empty array, so a handler must check it when the sender
        /// supplied no arguments. command starts as an empty string.
        /// </summary>
        public override void Init()
        {
            consoleType = Define.ConsoleAction.None;
            this.command = string.Empty;
            this.args = null;
        }

        public override void Dispose()
        {
            this.Init();
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ConsoleEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            ConsoleEvent iEvent = ConsoleEvent.Instance();
            iEvent.Execute();
        }

        public static ConsoleEvent Instance()
        {
            ConsoleEvent iEvent = Singleton<SimplePool<ConsoleEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(ConsoleEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(ConsoleEvent), handler);
        }
    }
}
