/*
 * Connects packet events to the game's receivers. Awake creates one persistent receiver per
 * content area plus the network manager, and Start subscribes to RecvPacketEvent. Each received
 * packet is looked up by id in the schema pool and deserialized by reflection into its registered
 * class. It is then checked for a server error code and executed, which reaches whichever
 * receivers registered for that class. Outgoing packets go through Send, which serializes them,
 * stamps the context, session and user id, and raises a SendPacketEvent. Static counters keep the
 * byte totals in both directions for the log lines.
 */
using System;
using System.Linq;
using System.Text;
using RALNEZO.Network.PacketSchema;
using UnityEngine;
using Newtonsoft.Json.Linq;
using System.Reflection;

namespace RALNEZO.Network
{
    public class Proxy : MonoSingletonUndyingPassive<Proxy>, EventManager.IHandler
    {
        //======================================

        //--------------------------------------
        public static void NotifyContentChanged(Define.Contents contentType, IContent iContent, IEvent triggerPacket)
        {
            // Fills a ContentChanged event with the content kind, the changed object and the
            // packet that caused it, then executes it so listeners can refresh. Receivers call
            // this after they write new state.
            ContentChanged changed = ContentChanged.Instance();
            changed.contents = contentType;
            changed.iContent = iContent;
            changed.triggerPacket = triggerPacket;
            changed.Execute();
        }

        //--------------------------------------
        void Awake()
        { 
            // Each receiver subscribes to its own packet classes in its Start, so these objects
            // must exist before packets arrive.
            MonoSingletonUndyingPassive<Receiver.Account>.CREATE();
            MonoSingletonUndyingPassive<Receiver.Character>.CREATE();
            MonoSingletonUndyingPassive<Receiver.Gacha>.CREATE();
            MonoSingletonUndyingPassive<Receiver.Friend>.CREATE();
            MonoSingletonUndyingPassive<Receiver.Stranger>.CREATE();
            MonoSingletonUndyingPassive<Receiver.Etc>.CREATE();
            MonoSingletonUndyingPassive<Receiver.Item>.CREATE();
            MonoSingletonUndyingPassive<Receiver.Quest>.CREATE();
            MonoSingletonUndyingPassive<Receiver.Rank>.CREATE();
            MonoSingletonUndyingPassive<Receiver.Stage>.CREATE();
            MonoSingletonUndyingPassive<Receiver.Vehicle>.CREATE();
            MonoSingletonUndyingPassive<Receiver.Message>.CREATE();
            MonoSingletonUndyingPassive<Receiver.Mission>.CREATE();
            MonoSingletonUndyingPassive<Receiver.Crew>.CREATE();
            MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.CREATE(); //맨 밑으로 내려주자. 포인트 초기 설정 때문에.

            Dev.Log.Warning("using New Type GameState #1");
        }

        //--------------------------------------
        void Start()
        {
            // Subscribing here and unsubscribing in OnDestroy means OnEvent only runs while this
            // object is alive.
            RecvPacketEvent.Register(this);
        }

        //--------------------------------------
        void OnDestroy()
        {
            RecvPacketEvent.Unregister(this);
        }

        //--------------------------------------
        public void OnEvent(IEvent iEvent)
        {
            System.Type pkType = iEvent.GetType();
            if (pkType == typeof(RecvPacketEvent))
            {
                RecvPacketEvent temp = iEvent as RecvPacketEvent;
                // A disconnect packet is not deserialized. The state machine moves to Disconnected
                // and processing stops here.
                if (temp.type == Consts.PacketID.DisConnect)
                {
                    if(temp.type != Consts.PacketID.FenveviaRegisterNicknameRes
                        && temp.type != Consts.PacketID.RegisterRes)
                        IFSM.ChangeTo(FSM.Disconnected.Inst);
                    return;
                }

                System.Type type = Pool.Inst.GetType(temp.type);
                string jsonString = temp.json.ToString();
                // Adds the UTF-8 byte size of the received JSON to the running download total
                // shown in the log line.
                recvAmount += System.Text.Encoding.UTF8.GetByteCount(jsonString);
                Dev.Log.Normal("Proxy : Receive - [" + type + "] ( up:" + longEx.KB(sendAmount) + "KB dn:" + longEx.KB(recvAmount) + "KB) trigger (" + temp.trigger + ")\n" + jsonString);

                // Deserialize2 is generic, so it is closed over the class found in the pool for
                // this id and invoked statically with the JSON text. The result is cast to IEvent,
                // so every registered class must implement it.
                MethodInfo generic = typeof(JsonWrapper).GetMethod("Deserialize2");
                MethodInfo constructed = generic.MakeGenericMethod(type);
                IEvent packet = (IEvent)constructed.Invoke(null, new object[] { temp.json.ToString() });
                // The trigger carried by the raw event is passed on to the typed packet.
                packet.trigger = temp.trigger;

                Evaluation.ASSERT(packet, "Proxy : cannot parse received-json to packet : " + temp.json);

                // Error handling runs before Execute, so any error dialog opens before receivers
                // see the packet. Receivers still get failed packets and check errorcode
                // themselves.
                CheckAndShowError(temp.json);
                packet.Execute();
            }
        }

        //----------------------------------
        static long recvAmount;
        public class DisconnectionReason {
            /// <summary>
            /// CheckAndShowError fills these with the type and error code of the latest failed
            /// response. They are static, so they outlive the packet.
            /// </summary>
            public static int lastPacketType = 0;
            public static int lastPacketErrorCode;
        }

        //======================================

        static long sendAmount = 0;

        #region handle packet
        
        //--------------------------------------
        // JSON Packet 발송
        public static void Send(IEvent iEvent, bool isLoginPacket = false) {
            // This is the static entry point. Without a network manager the packet is dropped with
            // a warning instead of being sent.
            Zenbeto.Network.Manager netMgr = MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST;
            if (null == netMgr) {
                Dev.Log.Warning("[DC] 네트워크가 비활성화 상태입니다.");
                return;
            }

            MonoSingletonUndyingPassive<Proxy>.INST.send(iEvent);
        }
        private void send(IEvent iEvent) {
            Zenbeto.Network.Manager netMgr = MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST;

            // The packet is serialized and then parsed again into a JObject, so that fields can be
            // added to it before sending.
            string jsonData = JsonWrapper.Serialize(iEvent, false);
            JObject json = JObject.Parse(jsonData);
            json["context"] = netMgr.Context;

            // Every packet except FenveviaLoginReq carries the session id when it is valid and the
            // user id when it is non-empty. The assert still expects a nonzero session id.
            if (iEvent is FenveviaLoginReq == false) {
                if (netMgr.sessionID != Consts.invalidSessionID)
                    json["sessionid"] = netMgr.sessionID;
                if (netMgr.userID != string.Empty)
                    json["userid"] = netMgr.userID;
                Evaluation.ASSERT(0 != netMgr.sessionID, "Proxy : 0 == netMgr.sessionID");
            }

            SendPacketEvent sendPacketEvent = SendPacketEvent.Instance();
            sendPacketEvent.json = json;
            // The serialized packet must include a type field, because its value becomes the
            // event's packet id.
            sendPacketEvent.type = (int)json["type"];
            sendPacketEvent.trigger = iEvent;

            string loginfo = json.ToString();
            sendAmount += System.Text.Encoding.UTF8.GetByteCount(loginfo);
            Dev.Log.Normal("Proxy : Send - [" + iEvent + "] ( up:" + longEx.KB(sendAmount) + "KB dn:" + longEx.KB(recvAmount) + "KB)" + loginfo);
            sendPacketEvent.Execute();
        }

        //--------------------------------------
        private void CheckAndShowError(JObject jsonData) {
            // The response JSON must carry errorcode and type fields. Errorcode 0 means success,
            // and nothing further happens.
            int errorCode = (int)jsonData["errorcode"];

            Content.Instance.Localize errorTitle = Content.Flyweight.Localize.POOL.Create("NetError");
            Content.Instance.Localize mobileTitle = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
            Content.Instance.Localize quit = Content.Flyweight.Localize.POOL.Create("Quit");

            if( 0 == errorCode )
                return;

            // Any nonzero code is recorded in DisconnectionReason and logged before a dialog is
            // chosen.
            DisconnectionReason.lastPacketType = (int)jsonData["type"];
            DisconnectionReason.lastPacketErrorCode = errorCode;
            Dev.Log.Error(string.Format("Response is Failed - {0}", jsonData.ToString()));

            Content.Instance.Localize extraMessage = Content.Flyweight.Localize.POOL.Create("App_will_be_quit");
            Content.Flyweight.PacketError packetError = null;
            // Get fills packetError through out; if the code is not in the table, packetError may
            // be null and an empty description is used.
            Content.Flyweight.PacketError.POOL.Get(errorCode, out packetError);
            Content.Instance.PacketResult packetResult = Content.Flyweight.PacketResult.POOL.Create(errorCode, packetError != null ? packetError.Desc : string.Empty);

            // The first group of codes shows the server error text with a quit button that runs
            // Utility.Quit. -80 and -81 show the app-will-quit text and also set Hold on the
            // network manager. -13 shows that text without setting Hold. -20 sets Hold and offers
            // store or quit. -18 opens no dialog and calls SessionExpired. Any other code shows
            // the error text with no action attached.
            switch (errorCode) {
                case -1:
                case -10:
                case -11:
                case -12:
                case -14:
                case -15:
                case -16:
                case -17:
                case -19:
                    MessageBox.Open(errorTitle.ToString(), packetResult.ToString(), quit.ToString(), Utility.Quit, MessageBox.Type.Message);
                    break;
                case -80:
                    MessageBox.Open(errorTitle.ToString(), extraMessage.ToString(), quit.ToString(), Utility.Quit, MessageBox.Type.Message);
                    MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.Hold = true;
                    break;
                case -81:
                    MessageBox.Open(errorTitle.ToString(), extraMessage.ToString(), quit.ToString(), Utility.Quit, MessageBox.Type.Message);
                    MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.Hold = true;
                    break;
                case -13:
                    MessageBox.Open(errorTitle.ToString(), extraMessage.ToString(), quit.ToString(), Utility.Quit, MessageBox.Type.Message);
                    break;
                case -20:
                    MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.Hold = true;
                    UIAssetBundleProgress.ShowMessage("Please update from store.", Color.yellow);

                    extraMessage = Content.Flyweight.Localize.POOL.Create("Client_is_not_up_to_date_Please_update_from_Google_Play_Store");
                    Content.Instance.Localize store = Content.Flyweight.Localize.POOL.Create("Store");
                    MessageBox.Open(mobileTitle.ToString(), extraMessage.ToString(), store.ToString(), quit.ToString(), Utility.OpenStore, Utility.Quit, MessageBox.Type.Message);
                    break;
                case -18:
                    MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.SessionExpired();
                    break;
                default:
                    MessageBox.Open(errorTitle.ToString(), packetResult.ToString(), MessageBox.Type.Message);
                    break;
            }
        }
        #endregion
    }
}
