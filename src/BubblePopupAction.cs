/*
 * Describes a bubble popup as a pooled event: a lobby action, an image type, two visibility flags
 * and a number. A sender fills these fields on an object from Instance and calls Execute.
 * EventManager then notifies the handlers registered for this type, Dispose clears every field,
 * and the object returns to SimplePool for the next Instance call.
 */
namespace RALNEZO
{
    using RALNEZO.Content.Instance;

    public class BubblePopupAction : IEvent
    {
        public Define.LobbyAction action;
        public Define.BubbleImageType imageType;
        public bool imageVisible, numberVisible;
        public int number;

        public BubblePopupAction()
            : base()
        {
        }

        public override void Init()
        {
            this.action = Define.LobbyAction.None;
            this.imageType = Define.BubbleImageType.None;
            this.imageVisible = false;
            this.numberVisible = false;
            this.number = 0;
        }

        /// <summary>
        /// Resets to the same values as Init, so a released object keeps no data from its last use.
        /// </summary>
        public override void Dispose()
        {
            this.action = Define.LobbyAction.None;
            this.imageType = Define.BubbleImageType.None;
            this.imageVisible = false;
            this.numberVisible = false;
            this.number = 0;
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<BubblePopupAction>>.Inst.Release(this);
        }

        /// <summary>
        /// Fires with every field at its default: action and imageType None, both flags false and
        /// number 0.
        /// </summary>
        public static void EXECUTE()
        {
            BubblePopupAction iEvent = BubblePopupAction.Instance();
            iEvent.Execute();
        }

        public static BubblePopupAction Instance()
        {
            BubblePopupAction iEvent = Singleton<SimplePool<BubblePopupAction>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(BubblePopupAction), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(BubblePopupAction), handler);
        }
    }
}
