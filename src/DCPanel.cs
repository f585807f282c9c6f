/*
 * Keeps one main panel at a time through the static Current and Pending. OnLoad marks a newly
 * loaded panel as Pending at Invisible depth and raises the loading shield. In Start, that panel
 * closes the old Current and promotes Pending. One frame later a coroutine shows the panel at
 * Visible depth, shows any SubPanel.Current, lowers the shield and fires the completion hooks. An
 * OnStartSubPanel event re-runs that coroutine on a panel that has already opened.
 */
using UnityEngine;
using RALNEZO;
using System.Collections;
using System.Collections.Generic;


namespace RALNEZO
{
    public class DCPanel : MonoBehaviour, EventManager.IHandler
    {
        /// <summary>
        /// Depth levels shared across the UI; a negative depth counts as not visible here and in
        /// DCFloatingPanel.
        /// </summary>
        public static class DepthConst
        {
            public const int Invisible = -5;
            public const int LobbyMain = 0;
            public const int Visible = 5;
            public const int Floating = 30;
            public const int LobbyMainTop = 40;
			public const int Tutorial = 60;
            public const int PopupShow = 100;
            public const int ADPopup = 150;
            public const int MessageBox = 200;
        }

        protected UIPanel panel = null;

        /// <summary>
        /// Returns false only when the object has no DCPanel; a null object counts as success. The
        /// shield stays up until OnPanelLoading lowers it.
        /// </summary>
        public static bool OnLoad(GameObject go, UIKey key, int extraData)
        {
            if (null == go)
            {
                return true;
            }
            
            var panel = go.GetComponent<DCPanel>();
            if (null == panel)
            {
                return false;
            }

            panel.UIKey = key;
            panel.ExtraData = extraData;
            panel.Depth = (int)DepthConst.Invisible;
            Pending = panel;     // 현재창 닫히기 전 대기창 미리 등록.
            LoadingCon.Inst.InstantShield(true);     // 화면 보이기 전 shield 설치(펜딩 -> 화면 -> 닫히기 중에 다른 버튼 입력 방지)
            return true;
        }

        public static bool CompareCurrent(UIKey key)
        {
            if (null == Current)
            {
                return false;
            }
            return Current.UIKey.Equals(key);
        }

        public static DCPanel Current {
            get;
            private set;
        }

        public static DCPanel Pending {
            get;
            private set;
        }

        /// <summary>
        /// True only when a Current exists and its root panel depth is zero or more.
        /// </summary>
        public static bool IsVisible {
            get {
                if (null != Current) {
                    var depth = Current.Depth;
                    return (0 > depth)? false: true;
                }
                return false;
            }
        }

        public bool OpenDone  // SleepNotification 등의 이유로 부모가 죽었을 때 자식이 살아 남기 방지.
        {
            get;
            private set;
        }

        public UIKey UIKey {
            get;
            set;
        }

        public int ExtraData {
            get;
            set;
        }

        /// <summary>
        /// Reads and writes the root UIPanel depth directly; unlike DCFloatingPanel, no child
        /// depths are offset.
        /// </summary>
        public int Depth {
            get { return Panel.depth; }
            set { Panel.depth = value; }
        }

        public UIPanel Panel {
            get {
                if (null == panel) {
                    panel = GetComponent<UIPanel>();
                    Evaluation.ASSERT(panel);
                }
                return panel;
            }
        }


        private void Awake()
        {
            if (null == panel) {
                panel = GetComponent<UIPanel>();
                Evaluation.ASSERT(panel);
            }
            OnStartSubPanel.Register(this);
            _Awake();
            OpenDone = false;
        }

        protected virtual void _Awake()
        {
        }

        /// <summary>
        /// The previous panel stays alive until this one starts. If Pending is null, Current is not
        /// replaced.
        /// </summary>
        void Start()
        {
            if (null != Current) {
                Current.Close();
            }
            if (null != Pending) {
                Current = Pending;
                Pending = null;
            }
            _Start();
            StartCoroutine(OnPanelLoading());
        }

        protected virtual void _Start()
        {
        }

        /// <summary>
        /// Current is shown only if it has not opened yet, so a rerun from OnEvent skips Show. The
        /// rerun still re-shows SubPanel.Current and fires OnPanelVisible and OnCompleteLoadPanel
        /// again.
        /// </summary>
        private IEnumerator OnPanelLoading()
        {
            yield return null;      // 한 프레임 쉰다.
            
            if (null != Current && false == Current.OpenDone) {  // iOS 성능 대비책. 렉 방지용.    ///////////////////////////////////////////////////////     // Current.show 호출안되게 방지. 20141122
                Current.Show();
            }
            
            if (null != SubPanel.Current) {
                SubPanel.Current.Show();	// 보류중인 소패널을 약간의 딜레이가 있은 후에 불러준다.
            }
            LoadingCon.Inst.InstantShield(false);
            OnPanelVisible();				// 패널이 완전히 화면에 뜬 후 호출된다.
            OnCompleteLoadPanel.EXECUTE();
        }

        void OnDestroy()
        {
            OnStartSubPanel.Unregister(this);
            _OnDestroy();
            panel = null;
        }

        protected virtual void _OnDestroy()
        {
        }

        /// <summary>
        /// Only panels that already finished Show react, so a panel still loading does not start a
        /// second coroutine.
        /// </summary>
        public virtual void OnEvent(IEvent iEvent)
        {
            if (iEvent is OnStartSubPanel) {
                if(OpenDone) {
                    StartCoroutine(OnPanelLoading());
                }
            }
        }

        /// <summary>
        /// OpenDone is set after _Show, so overrides still see it false while they run.
        /// </summary>
        public void Show()  // 모바일 성능 대비책. 렉 방지용.
        {
            Depth = (int)DepthConst.Visible;
            _Show();
            OpenDone = true;
        }

        protected virtual void _Show()
        {
        }

        /// <summary>
        /// OpenDone is cleared first. The ClosePanel lobby action is broadcast before the object is
        /// destroyed.
        /// </summary>
        public void Close()
        {
            OpenDone = false;
            gameObject.SetActive(false);
            _Close();
            var packet = LobbyButtonEvent.Instance();
            packet.action = Define.LobbyAction.ClosePanel;
            packet.Execute();
            Destroy(gameObject);
        }

        protected virtual void _Close()
        {
        }

		public virtual void OnPanelVisible()
		{
		}
	}
}
