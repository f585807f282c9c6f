/*
 * Controls up to three badge sprites (event, new, daily) on a lobby button, switched on or off by
 * BubblePopupAction events whose action equals this component's action. All three start hidden in
 * Start, and ShowBubbleImage sets each one on its own. A click on the trigger object can also hide
 * the new badge when onceViewNew is set.
 */
namespace RALNEZO
{
    using UnityEngine;

    public class BubblePopup : MonoBehaviour, EventManager.IHandler
    {
        /// <summary>
        /// Must not be None; incoming events are matched against this value and ignored when it
        /// differs.
        /// </summary>
        public Define.LobbyAction action;

        public UISprite bubbleEvent;

        public UISprite bubbleNew;

        public UISprite bubbleDaily;

        /// <summary>
        /// When true, a click on the trigger hides the new badge if it is showing.
        /// </summary>
        public bool onceViewNew = false;

        /// <summary>
        /// Object whose clicks are listened to; it falls back to this object when left empty in the
        /// editor.
        /// </summary>
        public GameObject trigger;

        private void Awake()
        {
            Evaluation.ASSERT(Define.LobbyAction.None != action, gameObject.name);

            BubblePopupAction.Register(this);

            if (null == trigger)
            {
                trigger = gameObject;
            }
            // The fallback above runs before subscribing, so the handler is always attached to a
            // real object.
            UIEventListener.Get(trigger).onClick += ClickButton;
        }

        private void Start()
        {
            ShowBubbleImage(false, Define.BubbleImageType.InGameEvent);
            ShowBubbleImage(false, Define.BubbleImageType.New);
            ShowBubbleImage(false, Define.BubbleImageType.DailyMission);
        }

        void OnEnable()
        {
        }

        private void OnDestroy()
        {
            // Unsubscribes from the same trigger chosen in Awake.
            UIEventListener.Get(trigger).onClick -= ClickButton;

            BubblePopupAction.Unregister(this);

            action = Define.LobbyAction.None;
            bubbleEvent = null;
            bubbleNew = null;
            bubbleDaily = null;
        }

        public void OnEvent(IEvent iEvent)
        {
            // Only an exact BubblePopupAction passes this check; an instance of a subclass is
            // ignored as well.
            if(typeof(BubblePopupAction) != iEvent.GetType())
            {
                return;
            }

            BubblePopupAction inEvent = iEvent as BubblePopupAction;
            if(inEvent.action != action)
            {
                return;
            }

            ShowBubbleImage(inEvent.imageVisible, inEvent.imageType);
        }

        public void ShowBubbleImage(bool show, Define.BubbleImageType type)
        {
            // Any type other than InGameEvent and New goes to the daily sprite, not only
            // DailyMission. If the chosen sprite is not assigned, the call does nothing.
            if(Define.BubbleImageType.InGameEvent == type)
            {
                if(null == bubbleEvent)
                {
                    return;
                }
                bubbleEvent.enabled = show;
            }
            else if(Define.BubbleImageType.New == type)
            {
                if(null == bubbleNew)
                {
                    return;
                }
                bubbleNew.enabled = show;
            }
            else
            {
                if(null == bubbleDaily)
                {
                    return;
                }
                bubbleDaily.enabled = show;
            }
        }

        private void ClickButton(GameObject go)
        {
            if (onceViewNew &&
                null != bubbleNew &&
                true == bubbleNew.enabled)
            {
                bubbleNew.enabled = false;
            }
        }
    }
}
