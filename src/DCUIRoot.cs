/*
 * Base for scene UI roots. A subclass queues panel prefabs with AppendSimplePanel and then calls
 * DoLoad. DoLoad prepares the log, account and event manager, then sends a Loading packet whose
 * loader callback, DoLoading, instantiates one queued panel per call. OnLoadComplete records the
 * step and broadcasts SceneLoadCompleted for sceneType.
 */
using UnityEngine;
using RALNEZO;
using System.Collections.Generic;
using Define = DC.Define;
using Dev;


namespace RALNEZO
{
    public class DCUIRoot : MonoBehaviour
    {
        public Define.Scene sceneType;      // prefab 내부에서 작성해줌.
        public Loading.Step loadingStep;    // 실행 과정 중 LoadingCon 에서 체크해 주기 위한 변수
        /// <summary>
        /// Created on the first append and set to null on disable, so DoLoad needs at least one
        /// prior AppendSimplePanel call.
        /// </summary>
        protected List<Scene> list;



        protected virtual void _Awake()
        {
        }

        void Awake()
        {
            _Awake();
        }

        void OnDisable()
        {
            list = null;
        }



        /// <summary>
        /// The stored name gets ".prefab" appended while the path does not. As a result, the loaded
        /// object ends up named, for example, "LoginPanel.prefab".
        /// </summary>
        protected void AppendSimplePanel(string bundleName, string path, string name, bool onRoot = false)
        {
            var it = new Scene();
            it.bundleName = bundleName;
            it.path = path;
            it.name = name + ".prefab";
            it.onRoot = onRoot;
            if (null == list)
            {
                list = new List<Scene>();
            }
            list.Add(it);
        }

        /// <summary>
        /// Looks up path plus ".prefab" in the bundle. With onRoot the prefab becomes a standalone
        /// instance; otherwise it becomes a child of this root through NGUITools.AddChild.
        /// </summary>
        protected void LoadSimplePanel(string bundleName, string path, string name, bool onRoot)
        {
            var go = MonoSingletonUndying<Loader>.Inst.GetLoadedResource<GameObject>(bundleName, path + ".prefab");
            if (null == go) // 번들에 저장안된 리소스 확인
            {
                Log.Error("[DC] UI Load failed : [" + path + "]");
                return;
            }

            if (onRoot)
            {
                go = Instantiate(go) as GameObject;
            }
            else
            {
                go = NGUITools.AddChild(gameObject, go);
            }
            go.name = name;
        }

        /// <summary>
        /// The packet count is the number of queued panels, matching DoLoading, which loads one
        /// panel per call.
        /// </summary>
        protected void DoLoad(Loading.Cat cat)
        {
            if (false == BinaryProperty.Has("DisableInGameLog"))
            {
                MonoSingletonUndyingPassive<InGameLog>.CREATE();
            }
            if (null == Content.Instance.MyAccount.Inst)
            {
                new Content.Instance.MyAccount();
            }
            Singleton<EventManager>.INST();     // 인게임 이벤트 구조때문에 로비에서 선행 등록한다.
            {
                var packet = Loading.Instance();
                packet.cat = cat;
                packet.step = Loading.Step.DoStart;
                packet.count = list.Count;
                packet.loader = DoLoading;
                packet.onComplete = OnLoadComplete;
                packet.progressBar = true;
                packet.Execute();
            }
        }

        /// <summary>
        /// Always returns 1 and loads the front of the queue; on an empty queue it loads nothing.
        /// </summary>
        protected int DoLoading()
        {
            if (0 != list.Count)
            {
                var it = list[0];
                LoadSimplePanel(it.bundleName, it.path, it.name, it.onRoot);
                list.RemoveAt(0);
            }
            return 1;
        }

        /// <summary>
        /// Dummy contents are created only for the Lobby scene, while offline and at step
        /// Finished0.
        /// </summary>
        public void OnLoadComplete(Loading.Step step)
        {
            Evaluation.ASSERT(false == (Define.Scene.None == sceneType));
            if (Define.Scene.Lobby == sceneType                                         // 오프라인에서+Lobby씬일 경우       // ClickZoom을 위해 임시로
                && false == BinaryProperty.isOnline
                && Loading.Step.Finished0 == step)
            {
                Utility.CreateDummyContents();
            }

            loadingStep = step;
            var packet = SceneLoadCompleted.Instance();
            packet.scene = this.sceneType;
            packet.step = step;
            packet.Execute();
        }

        protected struct Scene
        {
            public string bundleName;
            public string path;
            public string name;
            public bool onRoot;
        }
    }
}
