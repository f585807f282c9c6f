/*
 * Describes one loading job as a pooled event. It has a category, a step, a progress-bar flag, a
 * counter and a set of delegate slots, among them loader, linker, onStart, onEnd and onComplete. A
 * sender fills an instance from Instance and calls Execute. Execute first calls LoadingCon.CREATE,
 * reports a missing category or step through Dev.Log.Error, and then notifies the handlers
 * registered for Loading. Afterwards it clears every field and releases the object to SimplePool.
 */
namespace RALNEZO
{
    public class Loading : IEvent
    {
        /// <summary>
        /// Step values ordered from None through the two Finished states. The check in Execute
        /// treats None as "not set".
        /// </summary>
        public enum Step
        {
            None,
            DoStart,
            Regist,
            Starting,
            Finished0,
            Finished1,
        }

        public enum Cat
        {
            None,
            Table,
            Login,
            Ingame,
            Lobby,
            StageList,
            Common,
            /// <summary>
            /// Loading of a scene other than the in-game one.
            /// </summary>
            NonIngame,
        }

        public string name;
        public Delegator.INT loader;
        public Delegator.VOID linker;
        public Delegator.VOID onStart;
        public Delegator.VOID onEnd;
        public Delegator.LoadingStep onComplete;

        public bool progressBar;
        public Cat cat;
        public Step step;
        public int count;

        public Loading()
            : base()
        {
        }

        /// <summary>
        /// Resets every delegate to null so that callbacks from an earlier job are never invoked
        /// for the next one. cat and step return to None, which are the values Execute reports on.
        /// </summary>
        public override void Init()
        {
            this.cat = Cat.None;
            this.step = Step.None;
            this.count = 0;
            this.progressBar = false;
            this.loader = null;
            this.linker = null;
            this.onStart = null;
            this.onEnd = null;
            this.onComplete = null;
            name = string.Empty;
        }

        public override void Dispose()
        {
            name = string.Empty;
            this.cat = Cat.None;
            this.step = Step.None;
            this.count = 0;
            this.progressBar = false;
            this.loader = null;
            this.linker = null;
            this.onStart = null;
            this.onEnd = null;
            this.onComplete = null;
        }

        public override void Execute()
        {
            // Runs before the field checks and before Notify, so it has always been called by the
            // time any handler sees the event.
            LoadingCon.CREATE();

            // cat still None means the sender never set a category. The message goes to
            // Dev.Log.Error.
            if (cat == Cat.None )
                Dev.Log.Error("[DC] need category");

#pragma warning disable 0252
            // In effect this reports only when step is still None.
            if (step != Step.Finished0 && step != Step.Finished1 && step == Step.None)
                Dev.Log.Error("[DC] need step");
#pragma warning restore 0252

            // The delegates and other fields are cleared right after Notify returns. Handlers must
            // take any callbacks they need during notification.
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<Loading>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            Loading iEvent = Loading.Instance();
            iEvent.Execute();
        }

        public static Loading Instance()
        {
            Loading iEvent = Singleton<SimplePool<Loading>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(Loading), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(Loading), handler);
        }
    }
}
