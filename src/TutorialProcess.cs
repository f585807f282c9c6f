/*
 * Holds tutorial progress: the current step from the tutorial pool, whether it is finished and
 * loaded, and a keyed string store. Init loads the tutorial UI prefabs and asks the server for the
 * saved step ID and the stored data; replies arrive through OnEvent. CheckPoint advances to the
 * next step and saves the ID on checkpoint steps or at the end. CanIStart is a gate that
 * TutorialManager polls: it is false until the data reply arrives and while a save request awaits
 * its reply.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

using RALNEZO;

namespace RALNEZO {

    public class TutorialProcess : Singleton<TutorialProcess>, EventManager.IHandler {    
        /// <summary>
        /// Empty until Set or CheckPoint picks a step, and emptied again when the server ID shows a
        /// completed tutorial.
        /// </summary>
        public string ID { get { return curID; } }

        public Content.Flyweight.Tutorial CurrentTutorial { get { return curTutorial; } }
        public bool IsFinish { get { return isFinished; } }
        public bool IsLoaded { get { return isLoaded; } }
        public Content.Instance.Vehicle AccountVehicle { get; set; }
        public bool CanIStart { get; private set; }
        /// <summary>
        /// Set while the tutorial race runs; while it is set, TutorialReceiver answers RunOutFuel
        /// with PlayerPassCheckPoint.
        /// </summary>
        public bool DontIngameOver { get; set; }

        private string curID = string.Empty;

        private Content.Flyweight.Tutorial curTutorial;
        private bool isFinished = false;
        private bool isLoaded = false;
        /// <summary>
        /// Set by TutorialManager when a step starts; CompareToServer then ignores server IDs.
        /// </summary>
        public bool isProcessing = false;


        /// <summary>
        /// Each key maps to the values added for it, in order, and duplicates are kept.
        /// </summary>
        private Dictionary<string, List<string>> dataDic = new Dictionary<string, List<string>>();
 

        public TutorialProcess() {
            GetDataRes.Register(this);
            SetDataRes.Register(this);
        }

        public void Init() {
            // A call after the data has loaded keeps the current progress and sends no requests.
            if (isLoaded) {
                return;
            }

            // simply instance 초기화
            curID = string.Empty;
            curTutorial = null;
            CanIStart = false;

            // prefab load
            LoadTutorialPrefab();
            // Request tutorial server data
            ReqLoadID();
            ReqLoadData();
        }

        public void OnDestroy() {
            // 시퀀스 종료
            curID = string.Empty;
            curTutorial = null;
            CanIStart = false;
            isLoaded = false;
            isFinished = false;
            isProcessing = false;

            if(null != dataDic) {
                dataDic.Clear();
            }
        }

        /// <summary>
        /// 저장 요청
        /// </summary>
        public void CheckPoint() {
            Content.Flyweight.Tutorial prevTut = curTutorial;

            // Example with steps A, B, C where A is a checkpoint: finishing A makes B current and
            // saves B. Finishing C, which has no next step, marks the tutorial finished and saves
            // C.
            if (prevTut.next == null) {
                isFinished = true;
                curTutorial = null;
                curID = prevTut.ID;
                Save(curID);
                Dev.Log.Warning("Local&Server SaveID : " + curID);
            }
            else {
                curTutorial = prevTut.next;
                curID = curTutorial.ID;
                CanIStart = true;
                if (prevTut.isCheckPoint) {
                    string saveID = curID;
                    if (prevTut.next != null)
                        saveID = prevTut.next.ID;

                    Save(saveID);

                    Dev.Log.Warning("Local&Server SaveID : " + saveID);
                }
            }
        }


        public bool CompareToID(string id) {
            return 0 == curID.CompareTo(id) ? true : false;
        }

        public void OnEvent(IEvent iEvent) {
            if (iEvent is GetDataRes) {
                ResGetDataPacket(iEvent as GetDataRes);
            }
            else if (iEvent is SetDataRes) {
                ResSetDataPacket(iEvent as SetDataRes);
            }
        }

        private void Save(string ID) {
            if (ID == null || string.Empty == ID) {
                return;
            }

            // CanIStart stays false until ResSetDataPacket sees the reply, so the next step waits
            // for the save. The request sends the current ID, which CheckPoint has already set to
            // the same value.
            CanIStart = false;

            ReqSaveID();
        }
        // 기존에 값이 있으면 추가, 없으면 새로운 id와 함께 저장 
        public void Add(string key, string data, bool saveServer) {
            List <string > valueList = null;
            if (!dataDic.TryGetValue(key, out valueList)) {
                valueList = new List<string>();
                dataDic.Add(key, valueList);
            }
            valueList.Add(data);

            if (saveServer) {
                // The whole store is written, not just the new value; for example, a: [x, y] and
                // b: [z] become "a:x,y,;b:z,;".
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, List<string>> p in dataDic) {
                    StringBuilder sb2 = new StringBuilder();
                    foreach (string val in p.Value) {
                        sb2.AppendFormat("{0},", val);
                    }
                    sb.AppendFormat("{0}:{1};", p.Key, sb2);
                }

                // Clearing CanIStart here also holds the next tutorial step until this save is
                // answered.
                CanIStart = false;


                ReqSaveData(sb.ToString());
                Dev.Log.Warning("TutorialData Server Save... Current Tutorial : " + curID);
            }
        }

        public bool Remove(string key) {
            if (!dataDic.ContainsKey(key))
                return false;

            dataDic.Remove(key);
            return true;
        }

        public bool Get(string key, out List<string> valueList) {
            valueList = null;
            return dataDic.TryGetValue(key, out valueList);
        }
        //////////////////////////////////////////////////////////////////////////
        // Request
        //////////////////////////////////////////////////////////////////////////
        private void ReqLoadID() {
            // Once the tutorial is finished, the saved ID is not requested again.
            if (IsFinish) {
                return;
            }

            GetDataReq getDataReq = GetDataReq.Instance();
            getDataReq.datatag = "TutorialID";
            Network.Proxy.Send(getDataReq, false);
        }

        private void ReqSaveID() {
            SetDataReq setDataReq = SetDataReq.Instance();
            setDataReq.datatag = "TutorialID";
            setDataReq.datavalue = ID;
            Network.Proxy.Send(setDataReq, false);
        }

        private void ReqLoadData() {
            GetDataReq getDataReq = GetDataReq.Instance();
            getDataReq.datatag = "TutorialData";
            Network.Proxy.Send(getDataReq, false);
        }

        private void ReqSaveData(string data) {
            SetDataReq setDataReq = SetDataReq.Instance();
            setDataReq.datatag = "TutorialData";
            setDataReq.datavalue = data;
            Network.Proxy.Send(setDataReq, false);
        }

        //////////////////////////////////////////////////////////////////////////
        // Response
        //////////////////////////////////////////////////////////////////////////
        private void ResGetDataPacket(GetDataRes packet) {
            // A reply with a non-zero error code is dropped, leaving isLoaded and CanIStart
            // unchanged.
            if (packet.errorcode != 0)
                return;

            if (packet.datatag.CompareTo("TutorialID") == 0) {
                CompareToServer(packet.datavalue);

                // While the tutorial is unfinished, scenarios are switched off so that
                // TutorialReceiver handles events.
                if (!IsFinish) {
                    Singleton<ScenarioProcess>.Inst.IsEnable = false;
                }
            }
            else if (packet.datatag.CompareTo("TutorialData") == 0) {
                char[] charSeperator = new char[] { ';' };
                // Parsing reverses the format that Add writes: "a:x,y,;" splits into "a:x,y," and
                // then into a, x, y, giving Add(a, x) and Add(a, y). Empty pieces are dropped, and
                // an item holding only a key adds nothing.
                string[] items = packet.datavalue.Split(charSeperator, System.StringSplitOptions.RemoveEmptyEntries);        // key , value foreach ; 체크
                charSeperator = new char[] { ':', ',' };
                foreach (string item in items) {
                    // set dataDic;
                    string[] parameters = item.Split(charSeperator, System.StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 1; i < parameters.Length; ++i) {
                        Add(parameters[0], parameters[i], false);
                    }
                }

                // Only the data reply sets isLoaded, so the ID reply opens CanIStart only if the
                // data has already arrived.
                isLoaded = true;
            }

            if (isLoaded) {
                CanIStart = true;
            }
        }

        private void ResSetDataPacket(SetDataRes packet) {
            SetDataReq req = packet.trigger as SetDataReq;
            // Either save reply reopens CanIStart, but only after the data has loaded.
            if (req.datatag.CompareTo("TutorialID") == 0 && isLoaded) {
                CanIStart = true;
            }
            else if (req.datatag.CompareTo("TutorialData") == 0 && isLoaded) {
                CanIStart = true;
            }
        }

        private void CompareToServer(string id) {
            Dev.Log.Warning("Receive ID : " + id);
            Dev.Log.Warning("Local ID : " + ID);

            // A step already running locally takes precedence over the server's ID.
            if (isProcessing) {
                return;
            }

            Set(id);

            // A saved ID with no next step means the tutorial was already done. If Set returned
            // early, curTutorial is still null here and nothing more is done.
            if (curTutorial == null) {
                return;
            }
            if (curTutorial.next == null) {
                isFinished = true;
                curTutorial = null;
                curID = string.Empty;
                FinishTutorial.EXECUTE();
            }
        }

        public void Set(string id) {
            Content.Flyweight.Tutorial tutorial = null;

            // With no saved ID, the first tutorial in the pool becomes current.
            if (string.IsNullOrEmpty(id)) {
                curTutorial = Content.Flyweight.Tutorial.POOL.GetFirst();
                curID = curTutorial.ID;
                return;
            }

            // An ID missing from the pool is logged, and the current step is left as it was.
            if (!Content.Flyweight.Tutorial.POOL.Get(id, out tutorial)) {
                Dev.Log.Normal("Saved tutorial ID in server : " + id);
                return;
            }

            curID = id;
            curTutorial = tutorial;
        }

        private void LoadTutorialPrefab() {
            string prefabPath = "Prefab/System/02Tutorial/";

            // Both prefabs are instantiated under the ETCUIRoot object, and each load and
            // instantiation is asserted.
            GameObject uiTutorial = MonoSingletonUndying<Loader>.Inst.GetLoadedResource<GameObject>("Resources", prefabPath + "TutorialManager.prefab");
            Evaluation.ASSERT(uiTutorial);
            uiTutorial = NGUITools.AddChild(MonoSingletonUndyingPassive<ETCUIRoot>.INST.gameObject, uiTutorial);
            Evaluation.ASSERT(uiTutorial);

            GameObject uiDialogBox = MonoSingletonUndying<Loader>.Inst.GetLoadedResource<GameObject>("Resources", prefabPath + "NPCDialog.prefab");
            Evaluation.ASSERT(uiDialogBox);
            uiDialogBox = NGUITools.AddChild(MonoSingletonUndyingPassive<ETCUIRoot>.INST.gameObject, uiDialogBox);
            Evaluation.ASSERT(uiDialogBox);
        }


        public bool CompareToStep(string tutorialID) {
            // The comparison is by string order, not by step position; with ID "B", "C" gives true
            // and "A" gives false, and with ID "10", "9" gives true.
            if (0 < ID.CompareTo(tutorialID)) {
                return false;
            }
            return true;
        }

    }
}
