/*
 * Keeps a stack of floating panels in a static linked list, with the front node as the one on top.
 * OnLoad takes each newly loaded panel object and puts it at the front. If a listed panel already
 * has the same key, OnLoad instead destroys the new object, moves the existing panel to the front
 * and shows it. Two frames after Start, Show sinks the previous Current to Invisible depth and
 * raises the panel it runs on to Floating depth. Close hides and unlinks a panel, shows the next
 * one in the list and destroys the object. Depth is applied as an offset added to every child
 * UIPanel's recorded original depth.
 */
using UnityEngine;
using RALNEZO;
using System.Collections;
using System.Collections.Generic;
using Define = DC.Define;


namespace RALNEZO
{
    public class DCFloatingPanel : MonoBehaviour, EventManager.IHandler
    {
        /// <summary>
        /// Shared by all floating panels, newest or most recently re-shown first. Close and
        /// OnDestroy both unlink entries, so Count reflects panels still alive.
        /// </summary>
        private static LinkedList<DCFloatingPanel> list = new LinkedList<DCFloatingPanel>();

        /// <summary>
        /// Once set, CollectAllPanel returns at once. Later SetDepth calls then keep the first
        /// recorded depths instead of re-reading depths that are already offset.
        /// </summary>
        protected bool collectDone = false;
        private UIPanel panel = null;
        /// <summary>
        /// Every UIPanel under this object, each paired with the depth it had when collected.
        /// </summary>
        protected List<DepthStock> panels = new List<DepthStock>();

        public static DCFloatingPanel Current {
            get;
            private set;
        }

        /// <summary>
        /// Holds the previous Current only during Show and is reset to null before Show returns.
        /// </summary>
        public static DCFloatingPanel Closing {
            get;
            private set;
        }

        public static int Count {
            get { return list.Count; }
        }
        
        /// <summary>
        /// Returns false only when the object carries no DCFloatingPanel; a null object counts as
        /// success. A new panel starts at Invisible depth, so it stays hidden until Show runs from
        /// its coroutine.
        /// </summary>
        public static bool OnLoad(GameObject go, UIKey key, int extraData)
        {
            if (null == go)
            {
                return true;
            }

            var panel = go.GetComponent<DCFloatingPanel>();
            if (null == panel)
            {
                return false;
            }

            // If several listed panels share the key, the last match in list order is the one
            // reused.
            DCFloatingPanel dupe = null;
            if (list.Count != 0)
            {
                foreach (var it in list)
                {
                    if (it.UIKey.Equals(key))
                    {
                        dupe = it;
                    }
                }
            }
            
            // Removing and then re-adding at the front makes Show pick this panel as Current.
            if (null != dupe)
            {
                // pending 중인 창을 다시 호출.
                list.Remove(dupe);      // removeloop를 type에 의해 방지.
                Destroy(go);            // 생성된 panel object.
                list.AddFirst(dupe);
                dupe.Show();
            }
            else
            {
                panel.UIKey = key;                      // UI Key.
                panel.ExtraData = extraData;            // 부가적으로 설정하고 싶은 데이터.
                panel.SetDepth((int)DCPanel.DepthConst.Invisible);
                list.AddFirst(panel);
            }

            return true;
        }

        /// <summary>
        /// False when no floating panel is current; otherwise compares keys with Equals.
        /// </summary>
        public static bool CompareCurrent(UIKey key)
        {
            if (null == Current)
            {
                return false;
            }
            return Current.UIKey.Equals(key);
        }



        public UIKey UIKey {
            get;
            set;
        }

        public int ExtraData {
            get;
            set;
        }

        public bool IsVisible {
            get;
            private set;
        }

        /// <summary>
        /// Fetched lazily so the property also works before Awake has cached it.
        /// </summary>
        public UIPanel Panel {
            get {
                if (null == panel) {
                    panel = GetComponent<UIPanel>();
                }
                return panel;
            }
        }


        /// <summary>
        /// Registers for LobbyButtonEvent so OnEvent can close the whole stack; OnDestroy
        /// unregisters.
        /// </summary>
        private void Awake()
        {
            panel = GetComponent<UIPanel>();
            Evaluation.ASSERT(panel);
            LobbyButtonEvent.Register(this);
            _Awake();
        }

        protected virtual void _Awake()
        {
        }

        private void Start()
        {
            _Start();
            StartCoroutine(OnPanelLoading());
        }

        protected virtual void _Start()
        {
        }

        /// <summary>
        /// Show runs only after two frames have passed since Start.
        /// </summary>
        private IEnumerator OnPanelLoading()
        {
            yield return null;      // 한 프레임 쉰다.
            yield return null;  
            
            Show();
        }

        private void OnEnable()
        {
            _OnEnable();
        }

        protected virtual void _OnEnable()
        {
        }

        private void OnDisable()
        {
            _OnDisable();
        }
        
        protected virtual void _OnDisable()
        {
        }

        private void OnDestroy()
        {
            LobbyButtonEvent.Unregister(this);
            list.Remove(this);      // one the lobby's unload destroys without Close leaves the list too
            _OnDestroy();
            panel = null;
        }

        protected virtual void _OnDestroy()
        {
        }

        /// <summary>
        /// Any lobby button action other than opening chatting, messages or options empties the
        /// stack. Each Close unlinks its panel and makes the next one Current, so the loop ends
        /// once the list is empty.
        /// </summary>
        public virtual void OnEvent(IEvent iEvent)
        {
            if (iEvent is LobbyButtonEvent) {
                LobbyButtonEvent got = iEvent as LobbyButtonEvent;
                if (Define.LobbyAction.ChattingOpen != got.action &&
                    Define.LobbyAction.MessageOpen != got.action &&
                    Define.LobbyAction.OptionOpen != got.action) {

                    if (0 == list.Count) {
                        return;
                    }
                    while (0 != list.Count) {
                        Current.Close();
                    }
                    Current = null;
                    Closing = null;
                }
            }
        }

        /// <summary>
        /// Current becomes the front of the list, not necessarily this panel. If this panel was
        /// already Current, it drops to Invisible and is then raised again.
        /// </summary>
        public void Show()  // SleepNotification 등의 이유로 강제로 일으킨다.
        {
            Closing = Current;
            Current = list.First.Value;
            
            if (null != Closing)
            {
                Closing.SetDepth((int)DCPanel.DepthConst.Invisible);
                Closing = null;
            }

            SetDepth((int)DCPanel.DepthConst.Floating);
            _Show();
        }

        protected virtual void _Show()
        {
        }

        /// <summary>
        /// The object is deactivated before _Close and destroyed last, after the next listed panel,
        /// if any, has been shown. SubPanel.Current, if present, refreshes its render texture in
        /// between.
        /// </summary>
        public void Close()
        {
            gameObject.SetActive(false);
            _Close();
            
            if (null != SubPanel.Current)
            {
                SubPanel.Current.UpdateRenderTexture();
            }
            
            list.Remove(this);
            if (0 != list.Count)
            {
                Current = list.First.Value;
                Current.Show();
            }
            Destroy(gameObject);
        }

        protected virtual void _Close()
        {
        }

        /// <summary>
        /// Uses the UIPanels found by Utility.CollectPanel and stores their depths as they are at
        /// that moment, before any offset is applied.
        /// </summary>
        protected virtual void CollectAllPanel()
        {
            if(collectDone)
            {
                return;
            }
            var collectGo = new LinkedList<UIPanel>();
            Utility.CollectPanel(gameObject, ref collectGo);
            panels.Clear();
            
            if(0 != collectGo.Count)
            {
                foreach(var it in collectGo)
                {
                    panels.Add(new DepthStock(it, it.depth));
                }
            }
            collectDone = true;
        }

        /// <summary>
        /// Each child's depth becomes originDepth plus the offset. For example, a child at 2 goes
        /// to 32 at Floating (30) and to -3 at Invisible (-5). IsVisible is false only for a
        /// negative offset.
        /// </summary>
        public virtual void SetDepth(int depth)
        {
            if(0 == panels.Count)
            {
                CollectAllPanel();   
            }
            IsVisible = (0 > depth)? false: true;
            
            foreach (var it in panels)
            {
                it.panel.depth = it.originDepth + depth;
            }
        }


        /// <summary>
        /// Pairs a child panel with its unshifted depth, so repeated SetDepth calls never stack
        /// offsets.
        /// </summary>
        protected struct DepthStock
        {
            public UIPanel panel;
            public int originDepth;

            public DepthStock(UIPanel p, int depth)
            {
                panel = p;
                originDepth = depth;
            }
        }
    }
}
