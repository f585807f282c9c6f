/*
 * Turns UI button events into asynchronously loaded panels and handles the escape key. UIKey pairs
 * an event's runtime type with its action number, and Register maps such keys to prefab paths.
 * OnEvent builds the key for each incoming event, picks a parent object and calls Load. Load
 * starts at most one load at a time through a Memento, whose callback adds the prefab under the
 * parent and offers it to DCPanel, SubPanel and DCFloatingPanel in turn, then disposes itself so
 * the next load can start. EscapePanel closes one open UI element in a fixed priority order, or
 * asks to quit when no panel is open.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using RALNEZO.Content;

namespace RALNEZO
{
    /// <summary>
    /// Dictionary key for an event type and an action; EventTypes must be non-null when the key is
    /// constructed.
    /// </summary>
    public class UIKey
    {
        public UIKey(System.Type eventType, int action)
        {
            EventTypes = eventType;
            Action = action;

            string forHash = EventTypes.ToString();
            // Equal keys share the type's string and action, so they get equal hashes. The action
            // is XORed into the string hash and flips its low bits; for example, action 3 flips
            // the two lowest.
            hashCord = forHash.GetHashCode() ^ action;
        }

        /// <summary>
        /// The hash is computed once in the constructor, so changing EventTypes or Action on a key
        /// already stored in a dictionary leaves that key unfindable.
        /// </summary>
        public System.Type EventTypes { get; set; }

        public int Action { get; set; }

        public override bool Equals(object obj)
        {
            UIKey element = obj as UIKey;
            if (element == null)
            {
                return false;
            }

            // Types are compared by reference, so an event subclass yields a different key than
            // its base type.
            return element.Action == this.Action && element.EventTypes == EventTypes;
        }

        public override int GetHashCode()
        {
            return hashCord;
        }

        private int hashCord;
    }

    public class UIPrefabLoader : MonoSingletonUndyingPassive<UIPrefabLoader>, EventManager.IHandler
    {
        private class Memento
        {
            /// <summary>
            /// Parent for the instantiated prefab, chosen by OnEvent.
            /// </summary>
            public GameObject root;
            public UIKey key;
            public int extraData;
            /// <summary>
            /// Set from creation until Dispose; the outer Load treats a non-null request as a load
            /// in progress.
            /// </summary>
            public AssetRequest request = AssetRequest.Create();

            public static Memento Create(UIKey key, string path, int extraData, GameObject root)
            {
                var memento = new Memento();
                memento.Open(key, path, extraData, root);

                return memento;
            }

            public void Open(UIKey _key, string _path, int _extraData, GameObject _root)
            {
                key = _key;
                extraData = _extraData;
                root = _root;

                // Prefabs load from UILobby when LobbyUIRoot exists and from UIInGame otherwise.
                string folder = (null == LobbyUIRoot.Inst) ? "UIInGame" : "UILobby";
                request.AsyncLoadAsset(folder, _path, new AssetRequest.OnAssetLoaded(this.OnUILoadCompate));
            }

            void OnUILoadCompate(ref AssetRequest request)
            {
                GameObject prefabAsset = null;
                // Every path, found or not, ends in Dispose, which nulls request and lets the next
                // Load proceed.
                if (null == request.Asset)
                {
                    Evaluation.ASSERT("Can not find Asset!");
                }
                else
                {
                    prefabAsset = request.Asset as GameObject;
                    Evaluation.ASSERT(prefabAsset);

                    prefabAsset = NGUITools.AddChild(root, prefabAsset);
                    Evaluation.ASSERT(prefabAsset);

                    // The panel handlers are tried in this order, and the first one that accepts
                    // the instance ends the search.
                    if (DCPanel.OnLoad(prefabAsset, key, extraData))
                    {
                        Dispose();
                        return;
                    }
                    if (SubPanel.OnLoad(prefabAsset, key, extraData))
                    {
                        Dispose();
                        return;
                    }
                    if (DCFloatingPanel.OnLoad(prefabAsset, key, extraData))
                    {
                        Dispose();
                        return;
                    }
                }

                Dispose();
            }

            public void Dispose()
            {
                root = null;
                key = null;
                extraData = 0;

                // The request is closed only when an asset was loaded.
                if (null != request && null != request.Asset)
                    request.Close();
                request = null;
            }
        }

        public UIPrefabLoader()
        {

        }

        /// <summary>
        /// Registers for seven button event types plus EscapeState; OnDestroy unregisters the same
        /// set.
        /// </summary>
        void Awake()
        {
            LobbyButtonEvent.Register(this);
            GarageButtonEvent.Register(this);
            ShopButtonEvent.Register(this);
            AchieveButtonEvent.Register(this);
            RankButtonEvent.Register(this);
            FriendEvent.Register(this);
            CrewActionEvent.Register(this);

            EscapeState.Register(this);
        }

        void OnDestroy()
        {
            LobbyButtonEvent.Unregister(this);
            GarageButtonEvent.Unregister(this);
            ShopButtonEvent.Unregister(this);
            AchieveButtonEvent.Unregister(this);
            RankButtonEvent.Unregister(this);
            FriendEvent.Unregister(this);
            CrewActionEvent.Unregister(this);

            EscapeState.Unregister(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            if(iEvent is LobbyButtonEvent)
            {
                var lButtonEvt = iEvent as LobbyButtonEvent;

                // ClosePanel actions load nothing. The parent is the lobby root in the lobby and
                // the in-game root otherwise.
                if (Define.LobbyAction.ClosePanel != lButtonEvt.action)
                {
                    GameObject root = (null == LobbyUIRoot.Inst) ? IngameUIRoot.Inst.gameObject : LobbyUIRoot.Inst.gameObject;
                    // The key uses the event's runtime type, so Register must be called with that
                    // same type.
                    Load(lButtonEvt.GetType(), (int)lButtonEvt.action, lButtonEvt.extraData, root);
                }
            }
            else if(iEvent is GarageButtonEvent)
            {
                var gPanelEvt = iEvent as GarageButtonEvent;
                // The other events parent the new prefab to the pending panel if one is waiting,
                // or else to the current panel, which must then exist.
                GameObject root = (null == DCPanel.Pending) ? DCPanel.Current.gameObject : DCPanel.Pending.gameObject;
                
                Load(gPanelEvt.GetType(), (int)gPanelEvt.action, gPanelEvt.extraData, root);
            }
            else if(iEvent is ShopButtonEvent)
            {
                var sPanelEvt = iEvent as ShopButtonEvent;
                GameObject root = (null == DCPanel.Pending) ? DCPanel.Current.gameObject : DCPanel.Pending.gameObject;

                Load(sPanelEvt.GetType(), (int)sPanelEvt.action, sPanelEvt.extraData, root);
            }
            else if(iEvent is AchieveButtonEvent)
            {
                var aButtonEvt = iEvent as AchieveButtonEvent;
                GameObject root = (null == DCPanel.Pending) ? DCPanel.Current.gameObject : DCPanel.Pending.gameObject;

                Load(aButtonEvt.GetType(), (int)aButtonEvt.action, aButtonEvt.extraData, root);
            }
            else if (iEvent is RankButtonEvent)
            {
                var rButtonEvt = iEvent as RankButtonEvent;
                GameObject root = (null == DCPanel.Pending) ? DCPanel.Current.gameObject : DCPanel.Pending.gameObject;

                Load(rButtonEvt.GetType(), (int)rButtonEvt.action, rButtonEvt.extraData, root);
            }
            else if (iEvent is FriendEvent)
            {
                var fButtonEvt = iEvent as FriendEvent;
                GameObject root = (null == DCPanel.Pending) ? DCPanel.Current.gameObject : DCPanel.Pending.gameObject;

                Load(fButtonEvt.GetType(), (int)fButtonEvt.action, fButtonEvt.extraData, root);
            }
            else if (iEvent is CrewActionEvent)
            {
                var cButtonEvt = iEvent as CrewActionEvent;
                GameObject root = (null == DCPanel.Pending) ? DCPanel.Current.gameObject : DCPanel.Pending.gameObject;

                Load(cButtonEvt.GetType(), (int)cButtonEvt.action, cButtonEvt.extraData, root);
            }
            else if(iEvent is EscapeState)
            {
                EscapePanel();
            }
        }

        /// <summary>
        /// The first path registered for a key is kept; later registrations of the same key are
        /// ignored.
        /// </summary>
        public void Register(System.Type evtType, int action, string path)
        {
            UIKey key = new UIKey(evtType, action);
            if (prefabPath.ContainsKey(key))
            {
                return;
            }

            prefabPath.Add(key, path);
        }

        private void Load(System.Type type, int action, int extraData, GameObject root)
        {
            // A Memento with a live request means a load is still running, so new requests are
            // dropped rather than queued.
            if (null != memento && null != memento.request)
            {
                return;
            }
            if (null != memento)
            {
                memento.Dispose();
                memento = null;
            }

            // Unregistered keys load nothing, and a key whose panel is already current is not
            // loaded again.
            UIKey key = new UIKey(type, action);
            string path = string.Empty;
            if (prefabPath.TryGetValue(key, out path))
            {
                if (DCPanel.CompareCurrent(key) || SubPanel.CompareCurrent(key) || DCFloatingPanel.CompareCurrent(key))
                    return;

                memento = Memento.Create(key, path, extraData, root);
            }
        }

        private void EscapePanel()
        {
            // Escape is handled only in the lobby.
            if (null == LobbyUIRoot.Inst)
            {
                return;
            }

            if (null == DCPanel.Current && null == SubPanel.Current && null == DCFloatingPanel.Current && false == NoticeUIManager.IsActive)
            {
                // An open message box blocks escape handling in both branches.
                if (0 != MessageBox.Count)
                {
                    return;
                }

                RALNEZO.Content.Instance.Localize localize01 = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
                RALNEZO.Content.Instance.Localize localize02 = RALNEZO.Content.Flyweight.Localize.POOL.Create("are_you_sure_you_want_to_quit");

                // With nothing else open, asks for confirmation using localized text; the first
                // callback quits the application and the second does nothing.
                MessageBox.Open(localize01.ToString(), localize02.ToString(),
                    () =>
                    {
                        Application.Quit();
                    },
                    () =>
                    {
                    });
            }
            else
            {
                if (0 != MessageBox.Count)
                {
                    return;
                }

                // Closes only the first open item in this order, from popups and viewers down to
                // floating panels and finally the current panel.
                if (null != DCPopup.Inst)
                {
                    DCPopup.ForceClose();
                }
                else if (true == NoticeUIManager.IsActive)
                {
                    NoticeUIManager.ForceClose();
                }
                else if (null != FullScreenViewer.Inst)
                {
                    FullScreenViewer.ForceClose();
                }
                else if (null != UserInfoViewer.Inst)
                {
                    UserInfoViewer.ForceClose();
                }
                else if(true == GachaInfo.IsActive)
                {
                    GachaInfo.ForceClose();
                }
                else if(true == GachaPopupChild.IsActive)
                {
                    GachaPopupChild.ForceClose();
                }
                else if(true == VIPGuide.IsActive)
                {
                    VIPGuide.ForceClose();
                }
                else if (true == GaragePartsInven.IsActive)
                {
                    GaragePartsInven.ForceClose();
                }
                else if(0 != DCFloatingPanel.Count)
                {
                    DCFloatingPanel.Current.Close();
                }
                else if (null != DCPanel.Current)
                {
                    DCPanel.Current.Close();
                }
            }
        }

        /// <summary>
        /// Filled by Register and read by Load.
        /// </summary>
        private Dictionary<UIKey, string> prefabPath = new Dictionary<UIKey, string>();
        private Memento memento = null;
    }
}
