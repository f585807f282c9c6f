/*
 * Marks a UI object as one step of the tutorial named by ID and drives that step from activation
 * to removal. When the current tutorial ID matches, taken from the manager at Start or from an
 * ActivateTutorial event, the step is looked up in the pool and the shared arrow is aimed at the
 * target. The step then waits until no panel is pending, lifts the object into the tutorial holder
 * above the mask, and listens for a click or touch, optionally pausing the game. A click sends
 * ExecutedTutorial. DisableTutorialMask or FinishTutorial unpause the game and end in
 * RemoveElement, which restores depths and drags and destroys this component. CompareData lets
 * other code test values against the step's conditions and removes the step when they fail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
    public class UITutorialElement : MonoBehaviour, EventManager.IHandler
    {
        public enum TutorialArrow
        {
            Left = 0,
            Right,
        }

        public enum UnmaskRange
        {
            Button = 0,
            Widget,
            Panel,
        }

        /// <summary>
        /// Idle steps can still be activated, Active is set once the step has been found in the
        /// pool, Working is set only while CompareData runs, and Dead is final.
        /// </summary>
        private enum State
        {
            Idle = 0,
            Waiting,
            Working,
            Active,
            Dead,
        }

        public string ID = string.Empty;
        /// <summary>
        /// When true, MoveToRoot leaves the object in place, so no parent or depth change is
        /// recorded or undone.
        /// </summary>
        public bool lockParent = false;
        /// <summary>
        /// When true, the step waits on the shared TutorialTouch catcher instead of a click on this
        /// object or buttonTrigger.
        /// </summary>
        public bool justTouch = false;
        /// <summary>
        /// When true, the object is kept hidden until its own step activates, and the game is
        /// paused while the step waits for input.
        /// </summary>
        public bool waitForCall = false;
        public bool invisibleArrow = false;

        /// <summary>
        // 튜토리얼 폐기
        /// </summary>
        public bool isTutorialOnly = false;

        /// <summary>
        /// The click on this object completes the step. When it is null, this object itself is used
        /// only for the Button range; for the other ranges no click listener is attached.
        /// </summary>
        public GameObject buttonTrigger = null;
        public UnmaskRange unmaskRange = UnmaskRange.Button;
        /// <summary>
        /// Reads or writes the depth of this object's UIRect, as a panel for the Panel range and as
        /// a widget otherwise, so unmaskRange must match the component actually present.
        /// </summary>
        public int Depth
        {
            get
            {
                if(UnmaskRange.Panel == unmaskRange)
                {
                    UIPanel uiPanel = uiRect as UIPanel;
                    return uiPanel.depth;
                }
                else
                {
                    UIWidget uiWidget = uiRect as UIWidget;
                    return uiWidget.depth;
                }
            }

            set
            {
                if(UnmaskRange.Panel == unmaskRange)
                {
                    UIPanel uiPanel = uiRect as UIPanel;
                    uiPanel.depth = value;
                }
                else
                {
                    UIWidget uiWidget = uiRect as UIWidget;
                    uiWidget.depth = value;
                }
            }
        }
        public UIWidget arrowTarget = null;
        public TutorialArrow arrowDir = TutorialArrow.Left;

        /// <summary>
        /// This is replaced by the pool entry when ActiveElement or CompareData looks up the step.
        /// </summary>
        private Content.Flyweight.Tutorial tutorial = new Content.Flyweight.Tutorial();

        /// <summary>
        /// Saved by MoveToRoot and written back by ReturnToOrigin; these values only apply after
        /// isMoved is set.
        /// </summary>
        private int originDepth = -5;
        private Transform originParent = null;
        private Vector3 originPos = Vector3.zero;
        private State state = State.Idle;
        private bool isMoved = false;
        private bool isListening = false;
        private bool isPaused = false;

        /// <summary>
        /// Maps each nested panel or widget to the depth it had in Awake, so ReturnToOrigin can
        /// restore it exactly.
        /// </summary>
        private Dictionary<UIRect, int> child = new Dictionary<UIRect, int>();

        /// <summary>
        /// Both lists are created on first use by DisableRelatedDrag and restored by RemoveElement.
        /// </summary>
        private LinkedList<UIDragScrollView> dragList;
        private LinkedList<UIDragDropItem> dragWidgets;

        private UIRect uiRect;

        private void Awake()
        {
            uiRect = GetComponent<UIRect>();
            Evaluation.ASSERT(uiRect);
            Evaluation.ASSERT(ID);

            // Children are captured before any lifting, so the stored values are their normal
            // layout depths.
            CollectChild();
            ActivateTutorial.Register(this);
            DisableTutorialMask.Register(this);
            FinishTutorial.Register(this);
        }

        void Start()
        {
            CheckToManager();
        }

        private void OnDestroy()
        {
            ActivateTutorial.Unregister(this);
            DisableTutorialMask.Unregister(this);
            FinishTutorial.Unregister(this);
        }

        void CheckToManager()
        {
            // With no manager yet, or with the step already removed, tutorial-only objects are
            // hidden and nothing else happens.
            if(null == TutorialManager.Inst
                || State.Dead == state)
            {
                if(isTutorialOnly)
                    gameObject.SetActive(false);
                return;
            }

            if(TutorialManager.Inst.IsEnable)
            {
                if(Singleton<TutorialProcess>.Inst.IsFinish)
                {
                    if(isTutorialOnly)
                        gameObject.SetActive(false);
                    RemoveElement();
                }
                else
                {
                    // 튜토리얼 순서상 기대와 다를 수 있다면...
                    if(TutorialManager.Inst.IsReady)
                    {
                        // waitForCall objects are hidden first; ActiveElement shows them again
                        // only if the current ID is theirs.
                        if(waitForCall)
                            gameObject.SetActive(false);
                        ActiveElement(Singleton<TutorialProcess>.Inst.ID);
                    }
                }
            }
            else
            {
                if(isTutorialOnly)
                    gameObject.SetActive(false);
                RemoveElement();
            }
        }

        private void ActiveElement(string id)
        {
            // Only an Idle step whose ID equals the current one activates; a repeated activation
            // for an Active step does nothing.
            if(ID.CompareTo(id) != 0)
                return;

            if(State.Idle != state)
                return;

            if(waitForCall)
                gameObject.SetActive(true);

            // If no pool entry is found, the state stays Idle, so a later event can still activate
            // the step.
            if(Content.Flyweight.Tutorial.POOL.Get(id, out tutorial))
            {
                state = State.Active;

                // The arrow points at arrowTarget when that is set, otherwise at this object's own
                // widget.
                UIWidget target = arrowTarget == null ? uiRect as UIWidget : arrowTarget;
                TutorialManager.Inst.uiArrow.Set(target, arrowDir == TutorialArrow.Right ? true : false);
                // The arrow is placed now but stays hidden until WaitingForVisible finds the UI
                // visible.
                TutorialManager.Inst.uiArrow.SetActive(false);
                Dev.Log.Warning("Active Element begine coroutine : " + id);
                StartCoroutine(WaitingForVisible(id));
            }
        }

        bool IsUIVisible()
        {
            // A pending panel or sub-panel means a transition is in progress; when a floating
            // panel is open, its own visibility decides.
            if(null != DCPanel.Pending || null != SubPanel.Pending)
                return false;

            if(null != DCFloatingPanel.Current)
                return (true == DCFloatingPanel.Current.IsVisible);

            return true;
        }

        IEnumerator WaitingForVisible(string id)
        {
            Dev.Log.Warning("Wating tutorial : " + id);
            // Polls once per frame until IsUIVisible reports true.
            while(false == IsUIVisible())
            {
                yield return null;
            }

            MoveToRoot(TutorialManager.Inst.Panel, TutorialManager.Inst.Holder);
            TutorialManager.Inst.uiArrow.SetActive(!invisibleArrow);

            if(justTouch)
                TutorialManager.Inst.touch.TouchON(OnClickCallBack, id);
            else
            {
                GameObject trigger = null;
                // The trigger is chosen the same way as in RemoveClickListener. Both must stay in
                // step so the handler added here is the one removed there.
                if(null == buttonTrigger)
                {
                    if(UnmaskRange.Button == unmaskRange)
                        trigger = gameObject;
                }
                else
                    trigger = buttonTrigger;

                if(null != trigger)
                    UIEventListener.Get(trigger).onClick += OnClickCallBack;
            }
            // Marks that a listener has been attached, so FinishTutorial knows to detach it.
            isListening = true;

            if(waitForCall)
            {
                PauseGame command = PauseGame.Instance();
                command.pauseType = Define.PauseAction.None;
                command.manual = false; // 강제설정
                command.pause = true;
                command.Execute();
                // Recorded so FinishTutorial can unpause later; DisableTutorialMask unpauses based
                // on waitForCall instead.
                isPaused = true;
            }

            Dev.Log.Warning("Active tutorial : " + id);
        }

        //알림이나 사망으로 알려준다.
        public void OnEvent(IEvent iEvent)
        {
            if(State.Dead == state)
                return;

            if(iEvent is ActivateTutorial)
            {
                ActivateTutorial evt = iEvent as ActivateTutorial;

                // Every live waitForCall object hides on each activation event while the tutorial
                // runs, and ActiveElement re-shows only the matching one.
                if(TutorialManager.Inst.IsEnable && false == Singleton<TutorialProcess>.Inst.IsFinish && waitForCall)
                    gameObject.SetActive(false);

                ActiveElement(evt.ID);
            }
            else if(iEvent is DisableTutorialMask)
            {
                DisableTutorialMask evt = iEvent as DisableTutorialMask;
                // Only the Active step whose ID matches responds to the mask being disabled.
                if(false == ID.Equals(evt.ID) || state != State.Active)
                    return;

                if(waitForCall)
                {
                    PauseGame command = PauseGame.Instance();
                    command.pauseType = Define.PauseAction.None;
                    command.pause = false;
                    command.Execute();
                }

                if(isTutorialOnly)
                    gameObject.SetActive(false);

                // Moves the shared arrow back under the manager's holder and hides it.
                TutorialManager.Inst.uiArrow.Reset();
                RemoveElement();
            }
            else if(iEvent is FinishTutorial)
            {
                // FinishTutorial applies to every live step, whatever its ID.
                if(isListening)
                    RemoveClickListener();

                if(isPaused)
                {
                    PauseGame command = PauseGame.Instance();
                    command.pauseType = Define.PauseAction.None;
                    command.pause = false;
                    command.Execute();
                    isPaused = false;
                }
                RemoveElement();
            }
        }

        /// <summary>
        /// The object's own UIRect is skipped by instance ID, so only the other panels or widgets
        /// from Utility.CollectComponent get offset. Dictionary.Add rejects a component that
        /// appears twice.
        /// </summary>
        private void CollectChild()
        {
            if(UnmaskRange.Panel == unmaskRange)
            {
                LinkedList<UIPanel> componentList = new LinkedList<UIPanel>();
                Utility.CollectComponent(gameObject, ref componentList);

                foreach(UIPanel panel in componentList)
                {
                    if(panel.GetInstanceID() == uiRect.GetInstanceID())
                        continue;
                    child.Add(panel, panel.depth);
                }
            }
            else
            {
                LinkedList<UIWidget> componentList = new LinkedList<UIWidget>();
                Utility.CollectComponent(gameObject, ref componentList);

                foreach(UIWidget widget in componentList)
                {
                    if(widget.GetInstanceID() == uiRect.GetInstanceID())
                        continue;
                    child.Add(widget, widget.depth);
                }
            }
        }

        private void MoveToRoot(UIPanel panel, Transform root)
        {
            if(null == panel || null == root)
                return;

            if(false == lockParent)
            {
                originDepth = Depth;
                originParent = transform.parent;
                originPos = transform.localPosition;

                // Example: with a tutorial panel depth of 10, this object becomes depth 11, and a
                // child at depth 3 becomes 3 + 11 = 14, so children keep their order above the
                // lifted object.
                Depth = panel.depth + 1;
                transform.parent = root;
                transform.localPosition = transform.localPosition;
                transform.localScale = Vector3.one;

                foreach(KeyValuePair<UIRect, int> node in child)
                {
                    if(UnmaskRange.Panel == unmaskRange)
                    {
                        UIPanel uiPanel = node.Key as UIPanel;
                        uiPanel.depth += panel.depth + 1;
                    }
                    else
                    {
                        UIWidget uiWidget = node.Key as UIWidget;
                        uiWidget.depth += panel.depth + 1;
                    }
                }
                isMoved = true;
            }
        }

        private void ReturnToOrigin()
        {
            // Children get back their Awake depths instead of having the offset subtracted, so any
            // depth changes made while the object was lifted are discarded.
            Depth = originDepth;
            transform.parent = originParent;
            transform.localPosition = originPos;
            transform.localScale = Vector3.one;

            foreach(KeyValuePair<UIRect, int> node in child)
            {
                if(UnmaskRange.Panel == unmaskRange)
                {
                    UIPanel uiPanel = node.Key as UIPanel;
                    uiPanel.depth = node.Value;
                }
                else
                {
                    UIWidget uiWidget = node.Key as UIWidget;
                    uiWidget.depth = node.Value;
                }
            }
        }

        public void OnClickCallBack(GameObject go)
        {
            RemoveClickListener();

            // Completion is reported with the ID of the step loaded from the pool.
            ExecutedTutorial executed = ExecutedTutorial.Instance();
            executed.ID = tutorial.ID;
            executed.Execute();
        }

        private void RemoveClickListener()
        {
            // With justTouch, TouchOFF also hides the catcher and lowers its depth.
            isListening = false;
            if(justTouch)
                TutorialManager.Inst.touch.TouchOFF(OnClickCallBack, tutorial.ID);
            else
            {
                GameObject trigger = null;
                if(null == buttonTrigger)
                {
                    if(UnmaskRange.Button == unmaskRange)
                        trigger = gameObject;
                }
                else
                    trigger = buttonTrigger;

                if(null != trigger)
                    UIEventListener.Get(trigger).onClick -= OnClickCallBack;
            }
        }

        public bool CompareData(string data)
        {
            // The same string is used for both the previous-step check and the content check.
            return CompareData(data, data);
        }

        public bool CompareData(string data, string content)
        {
            return CompareData(data, content, false);
        }

        /// <param name="gid">Compare Content ID to UI ID</param>
        /// <param name="content">Compare to checked Content Var</param>
        /// <param name="applyFirstResult">true : UI ID 와 Check 된 ID(surrentID)가 일치하고, Content ID와 Content가 일치해야 한다.</param>
        public bool CompareData(string gid, string content, bool applyFirstResult)
        {
            bool result = false;

            // State is set to Working so that the step is not activated while it is being checked;
            // only a match returns it to its earlier state.
            State prevState = state;
            if(State.Dead == prevState)
                return false;
            state = State.Working;
            if(Singleton<TutorialProcess>.Inst.IsFinish)
            {
                RemoveElement();
                return false;
            }

            if(false == Content.Flyweight.Tutorial.POOL.Get(ID, out tutorial))
            {
                RemoveElement();
                return false;
            }

            // 이전 튜토리얼과 ID동일
            bool check = false;
            // When the step names a compareID, the result becomes true if gid is among the strings
            // that TutorialProcess holds for that ID.
            if(false == string.IsNullOrEmpty(tutorial.compareID))
            {
                List<string> containter = null;
                if(true == Singleton<TutorialProcess>.Inst.Get(tutorial.compareID, out containter))
                {
                    string found = containter.Find(
                        delegate(string strGid)
                        {
                            return 0 == strGid.CompareTo(gid);
                        }
                    );

                    if(false == string.IsNullOrEmpty(found))
                        result = true;
                }
            }

            // With applyFirstResult false, the content check always runs; with true, it runs only
            // when the compareID check matched.
            check = (applyFirstResult ? result : true);

            // id값 비교
            if(false == string.IsNullOrEmpty(tutorial.contentsID) && check)
            {
                string strContentId = tutorial.contentsID;
                if(0 == strContentId.CompareTo(content))
                    result = true;
                else
                    result = false;
            }

            // 모든 조건 통과
            if(result)
            {
                // On a match, an Active step stays Active. An Idle step returns to Idle and is
                // checked against the manager again, which may activate it right away.
                if(State.Active == prevState)
                    state = State.Active;
                else
                {
                    state = State.Idle;
                    CheckToManager();
                }
            }
            else
            {
                // Any failed check removes the step permanently.
                RemoveElement();
            }

            return result;
        }

        /// <summary>
        /// Repeated calls return at once through the Dead check. Only this component is destroyed,
        /// not its GameObject.
        /// </summary>
        public void RemoveElement()
        {
            if(State.Dead == state)
                return;

            state = State.Dead;
            if(isMoved)
                ReturnToOrigin();

            if(null != dragWidgets)
            {
                foreach(UIDragDropItem drag in dragWidgets)
                {
                    // Undoes what DisableRelatedDrag set; components destroyed in the meantime
                    // compare equal to null and are skipped.
                    if(null != drag)
                        drag.DragStop = false;
                }
            }

            if(null != dragList)
            {
                foreach(UIDragScrollView item in dragList)
                {
                    if(null != item)
                        item.enabled = true;
                }
            }

            Destroy(this);
        }

        /// <summary>
        /// Stops scroll-dragging and drag-drop on this object and on buttonTrigger while the step
        /// is live, and records each component so RemoveElement can restore it. Calling this twice
        /// records the same components twice.
        /// </summary>
        public void DisableRelatedDrag()
        {
            if(State.Dead == state)
            {
                Dev.Log.Warning("Error");
                return;
            }

            if(null == dragList)
                dragList = new LinkedList<UIDragScrollView>();

            if(null == dragWidgets)
                dragWidgets = new LinkedList<UIDragDropItem>();

            UIDragScrollView dragScroll = gameObject.GetComponent<UIDragScrollView>();
            if(null != dragScroll)
            {
                dragScroll.enabled = false;
                dragList.AddLast(dragScroll);
            }
            UIDragDropItem DragWidget = gameObject.GetComponent<UIDragDropItem>();
            if(null != DragWidget)
            {
                DragWidget.DragStop = true;
                dragWidgets.AddLast(DragWidget);
            }

            if(null != buttonTrigger)
            {
                dragScroll = buttonTrigger.GetComponent<UIDragScrollView>();
                if(null != dragScroll)
                {
                    dragScroll.enabled = false;
                    dragList.AddLast(dragScroll);
                }

                DragWidget = buttonTrigger.GetComponent<UIDragDropItem>();
                if(null != DragWidget)
                {
                    DragWidget.DragStop = true;
                    dragWidgets.AddLast(DragWidget);
                }
            }
        }
    }
}
