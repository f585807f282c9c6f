/*
 * Opens lobby popups whose prefabs must be loaded first. Each request creates a temporary loader
 * component that loads the prefab asynchronously from the UIETC folder and adds the instance under
 * the lobby UI root. It then calls the matching singleton's Open with the arguments it stored, if
 * that singleton exists. A loading shield is raised when loading starts and lowered after the
 * popup is notified, and the loader then destroys its own GameObject. The singleton keeps one
 * loader in memento. A new request is dropped while the target popup already exists or while a
 * load is still pending, which a non-null assetRequest signals.
 */
using System;
using System.Collections;
using UnityEngine;
using RALNEZO.Content;
using RALNEZO.Content.Instance;

namespace RALNEZO
{
	public class PopupPrefabLoader : MonoSingletonUndyingPassive<PopupPrefabLoader>
	{
        #region Memento
        /// <summary>
        /// Base loader that lives on its own GameObject so it can run the close coroutine;
        /// subclasses store the popup arguments and override Notify to forward them.
        /// </summary>
        private class Memento : MonoBehaviour
        {
            public GameObject parent;
            /// <summary>
            /// Non-null from creation until close or Dispose clears it; the outer class reads it to
            /// tell a pending load from a finished one.
            /// </summary>
            public AssetRequest assetRequest = AssetRequest.Create();

            /// <summary>
            /// Runs the subclass hook first, then clears shared state and closes the request if one
            /// is still held.
            /// </summary>
            public void Dispose()
            {
                _Distpose();

                parent = null;

                if (null != assetRequest)
                    assetRequest.Close();
                assetRequest = null;
            }

            virtual protected void _Distpose()
            {

            }

            static protected GameObject create()
            {
                // Parents the loader under the singleton's transform via INST.
                return new GameObject("PopupLoader") { transform = { parent = INST.transform } };
            }

            protected void open(GameObject _parent)
            {
                // Raises the loading shield; close lowers it again.
                LoadingCon.Inst.InstantShield(true);

                parent = _parent;
            }

            /// <summary>
            /// Waits two frames before Notify, so the newly added prefab has frames to start up
            /// before its singleton Inst is checked. It then clears state, lowers the shield and
            /// destroys this loader.
            /// </summary>
            protected IEnumerator close()
            {
                yield return null;
                yield return null;

                assetRequest = null;
                parent = null;

                Notify();

                LoadingCon.Inst.InstantShield(false);

                Destroy(gameObject);
            }

            protected void OnLoadCompleted(ref AssetRequest request)
            {
                // Without a parent the prefab is instantiated at the scene root; otherwise
                // NGUITools.AddChild adds it under the parent.
                if (null == parent)
                {
                    Instantiate(request.Asset);
                }
                else
                {
                    NGUITools.AddChild(parent, request.Asset as GameObject);
                }

                StartCoroutine(close());
            }

            virtual protected void Notify()
            {

            }
        }
        #endregion Memento

        #region UserInfoViewer
        private class UserInfoViewerMem : Memento
        {
            /// <summary>
            /// Both fields are forwarded to UserInfoViewer.Open; crewMember stays null when the
            /// viewer is opened by ID alone.
            /// </summary>
            long userGid;
            CrewMember crewMember;

            public static Memento Create(long _userGID, string path, GameObject _parent)
            {
                GameObject go = create();
                UserInfoViewerMem window = go.AddComponent<UserInfoViewerMem>();
                window.Open(_userGID, path, _parent);

                return window;
            }

            public static Memento Create(CrewMember member, string path, GameObject _parent)
            {
                GameObject go = create();
                UserInfoViewerMem window = go.AddComponent<UserInfoViewerMem>();
                window.Open(member, path, _parent);

                return window;
            }

            protected override void _Distpose()
            {
                userGid = 0;
                crewMember = null;
            }

            public void Open(long _userGID, string path, GameObject _parent)
            {
                open(_parent);

                userGid = _userGID;

                assetRequest.AsyncLoadAsset("UIETC", path, new AssetRequest.OnAssetLoaded(OnLoadCompleted));
            }

            public void Open(CrewMember member, string path, GameObject _parent)
            {
                open(_parent);

                crewMember = member;
                // member must be non-null; its stock.ID becomes the user ID.
                userGid = crewMember.stock.ID;

                assetRequest.AsyncLoadAsset("UIETC", path, new AssetRequest.OnAssetLoaded(OnLoadCompleted));
            }

            protected override void Notify()
            {
                if (null != UserInfoViewer.Inst)
                {
                    UserInfoViewer.Inst.Open(userGid, crewMember);
                }
            }
        }
        #endregion UserInfoViewer

        #region FullScreenViewer
        private class FullScreenViewerMem : Memento
        {
            /// <summary>
            /// Content forwarded to FullScreenViewer.Open once the prefab is in place.
            /// </summary>
            IContent iContent;

            public static Memento Create(IContent iContent, string path, GameObject _parent)
            {
                GameObject go = create();
                FullScreenViewerMem window = go.AddComponent<FullScreenViewerMem>();
                window.Open(iContent, path, _parent);

                return window;
            }

            public void Open(IContent _iContent, string path, GameObject _parent)
            {
                open(_parent);
                iContent = _iContent;

                assetRequest.AsyncLoadAsset("UIETC", path, new AssetRequest.OnAssetLoaded(OnLoadCompleted));
            }

            protected override void Notify()
            {
                if (null != FullScreenViewer.Inst)
                {
                    FullScreenViewer.Inst.Open(iContent);
                }
            }
        }
        #endregion FullScreenViewer

        #region DCPopup
        private class DCPopupMem : Memento
        {
            /// <summary>
            /// Arguments held until the prefab loads and then passed unchanged to DCPopup.Open.
            /// </summary>
            Define.Contents con;
            Action yes;
            Action no;
            DCPopup.Optionable options;
            

            public static Memento Create(Define.Contents con, System.Action yes, System.Action no, DCPopup.Optionable options, string path, GameObject _parent)
            {
                GameObject go = create();
                DCPopupMem window = go.AddComponent<DCPopupMem>();
                window.Open(con, yes, no, options, path, _parent);

                return window;
            }

            public void Open(Define.Contents _con, System.Action _yes, System.Action _no, DCPopup.Optionable _options, string path, GameObject _parent)
            {
                open(_parent);

                con = _con;
                yes = _yes;
                no = _no;

                options = _options;


                assetRequest.AsyncLoadAsset("UIETC", path, new AssetRequest.OnAssetLoaded(OnLoadCompleted));
            }

            protected override void Notify()
            {
                if (null != DCPopup.Inst)
                {
                    DCPopup.Inst.Open(con, yes, no, options);
                }
            }
        }
        #endregion DCPopup

        /// <summary>
        /// Current loader, if any; it is replaced only after the previous one has finished loading.
        /// </summary>
        Memento memento;

        public PopupPrefabLoader()
        {

        }

        void Awake()
        {
            
            
        }

        /// <summary>
        /// Disposes a loader that is still held when the singleton goes away.
        /// </summary>
        void OnDestroy()
        {
            if (null != memento)
            {
                memento.Dispose();
                memento = null;
            }
        }

        /// <summary>
        /// Each Open method applies the same checks in order. It stops if the popup already exists
        /// or a load is pending; otherwise it disposes a finished loader and creates a new one
        /// under LobbyUIRoot, which must exist.
        /// </summary>
        public void OpenUserInfoViewer(long _userGID)
        {
            if (null != UserInfoViewer.Inst)
            {
                return;
            }

            // assetRequest is non-null while loading, so a second request made during a load is
            // ignored.
            if (null != memento && null != memento.assetRequest)
            {
                return;
            }

            if (null != memento)
            {
                memento.Dispose();
                memento = null;
            }

            memento = PopupPrefabLoader.UserInfoViewerMem.Create(_userGID, "UI/UIETC/Popup/UserInfoPanel.prefab", LobbyUIRoot.Inst.gameObject);
        }
        public void OpenUserInfoViewer(CrewMember member)
        {
            if (null != UserInfoViewer.Inst)
            {
                return;
            }

            if (null != memento && null != memento.assetRequest)
            {
                return;
            }

            if (null != memento)
            {
                memento.Dispose();
                memento = null;
            }

            // Same path as the ID overload; Notify also receives member.
            memento = PopupPrefabLoader.UserInfoViewerMem.Create(member, "UI/UIETC/Popup/UserInfoPanel.prefab", LobbyUIRoot.Inst.gameObject);
        }

        public void OpenFullScreenViewer(IContent iContent)
        {
            if (null != FullScreenViewer.Inst)
            {
                return;
            }

            if (null != memento && null != memento.assetRequest)
            {
                return;
            }

            if (null != memento)
            {
                memento.Dispose();
                memento = null;
            }

            memento = PopupPrefabLoader.FullScreenViewerMem.Create(iContent, "UI/UIETC/Popup/FullScreenViewer.prefab", LobbyUIRoot.Inst.gameObject);
        }

        public void OpenDCPopup(Define.Contents con, System.Action yes, System.Action no, DCPopup.Optionable options)
        {
            if (null != DCPopup.Inst)
            {
                return;
            }

            if (null != memento && null != memento.assetRequest)
            {
                return;
            }

            if (null != memento)
            {
                memento.Dispose();
                memento = null;
            }

            // The yes and no callbacks are only stored here, not invoked.
            memento = PopupPrefabLoader.DCPopupMem.Create(con, yes, no, options, "UI/UIETC/Popup/PopUpPanel.prefab", LobbyUIRoot.Inst.gameObject);
        }
	}
}
