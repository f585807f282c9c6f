using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RALNEZO;
using UnityEngine;

namespace Zenbeto.Network
{
    /// <summary>
    /// The connection to the game server that BinaryProperty.gameServer names ("host:port"): one TCP
    /// socket, one JSON packet to a line, UTF-8. Each SendPacketEvent is written (or kept until the
    /// connection stands); a reader thread queues the lines read, and Update raises a RecvPacketEvent
    /// for each on the main thread, with the request it answers (matched by context) as trigger.
    /// A lost connection and a response timeout reach the code as packet type 999.
    /// </summary>
    public class Manager : MonoSingletonUndyingPassive<Manager>, EventManager.IHandler
    {
        public const int DISCONNECTED_PACKET_TYPE = Consts.PacketID.DisConnect;

        /// <summary>Connects, and connects again after a failure, while set.</summary>
        public bool KeepConnection = false;
        /// <summary>No connect is tried while set.</summary>
        public bool Hold = false;
        public ConnectionError LastConnectionError = null;
        /// <summary>The context that the next packet sent carries; its answer echoes it.</summary>
        public long Context = 1;
        /// <summary>Set by the login answer; -1 before login.</summary>
        public long sessionID = Consts.invalidSessionID;
        public string userID = string.Empty;
        public long userNo = 0;

        public bool isConnected { get { return null != stream; } }
        /// <summary>No packet is waiting for the connection to be written.</summary>
        public bool isQueueEmpty { get { return 0 == waiting.Count; } }

        class Pending
        {
            public IEvent trigger;
            public float sentAt;
            public bool written;
        }

        TcpClient client;
        System.Threading.Tasks.Task connecting;
        Stream stream;
        float nextTry;
        // Counts connections, so that what an old reader thread queues after its socket was closed
        // is told apart; a null line means that connection was lost.
        int connection;
        bool disconnectPending;
        readonly ConcurrentQueue<KeyValuePair<int, string>> received = new ConcurrentQueue<KeyValuePair<int, string>>();
        readonly Queue<JObject> waiting = new Queue<JObject>();
        readonly Dictionary<long, Pending> pending = new Dictionary<long, Pending>();

        //--------------------------------------
        void Awake()
        {
            SendPacketEvent.Register(this);
            LoginRes.Register(this);
            FenveviaLoginRes.Register(this);
            RegisterRes.Register(this);
        }

        void OnDestroy()
        {
            SendPacketEvent.Unregister(this);
            LoginRes.Unregister(this);
            FenveviaLoginRes.Unregister(this);
            RegisterRes.Unregister(this);
            Close();
        }

        void OnApplicationQuit()
        {
            Close();
        }

        //--------------------------------------
        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is SendPacketEvent)
            {
                SendPacketEvent send = iEvent as SendPacketEvent;
                JObject json = send.json;
                long context = (long)json["context"];
                pending[context] = new Pending { trigger = send.trigger, sentAt = Time.realtimeSinceStartup };
                Context = context + 1;
                if (isConnected)
                    Write(json);
                else
                    waiting.Enqueue(json);
            }
            // The answers that open a session: later requests carry its id and the user's id.
            else if (iEvent is FenveviaLoginRes)
            {
                FenveviaLoginRes res = iEvent as FenveviaLoginRes;
                if (0 != res.errorcode) return;
                sessionID = res.sessionid;
                userID = res.userid;
                userNo = res.UserNo;
            }
            else if (iEvent is LoginRes)
            {
                LoginRes res = iEvent as LoginRes;
                if (0 != res.errorcode) return;
                sessionID = res.sessionid;
                userNo = res.UserNo;
            }
            else if (iEvent is RegisterRes)
            {
                RegisterRes res = iEvent as RegisterRes;
                if (0 != res.errorcode) return;
                userID = res.userid;
            }
        }

        //--------------------------------------
        void Update()
        {
            // A loss found since the last frame goes out first, before any new connect.
            if (disconnectPending)
            {
                disconnectPending = false;
                RecvPacketEvent evt = RecvPacketEvent.Instance();
                evt.type = DISCONNECTED_PACKET_TYPE;
                evt.json = new JObject { { "type", DISCONNECTED_PACKET_TYPE }, { "errorcode", 0 }, { "context", 0 } };
                evt.trigger = null;
                evt.Execute();
                return;
            }

            if (KeepConnection && !Hold && null == client && nextTry <= Time.realtimeSinceStartup)
                BeginConnect();
            if (null != connecting && connecting.IsCompleted)
                EndConnect();

            KeyValuePair<int, string> line;
            while (!disconnectPending && received.TryDequeue(out line))
            {
                if (line.Key != connection) continue;
                if (null == line.Value)
                    Lose(ConnectionError.Type.ConnectionLost, "closed by the server");
                else
                    Receive(line.Value);
            }

            foreach (Pending p in pending.Values)
            {
                if (!disconnectPending && p.written && BinaryProperty.responseTimeout < Time.realtimeSinceStartup - p.sentAt)
                {
                    Lose(ConnectionError.Type.ResponseTimeout, "no answer to " + p.trigger);
                    break;
                }
            }
        }

        void Receive(string line)
        {
            JObject json;
            try
            {
                json = JObject.Parse(line);
            }
            catch (JsonException e)
            {
                Dev.Log.Warning("Network.Manager : cannot parse a received line : " + e.Message + "\n" + line);
                return;
            }

            long context = null != json["context"] ? (long)json["context"] : 0;
            Pending request = null;
            if (pending.TryGetValue(context, out request))
                pending.Remove(context);

            RecvPacketEvent evt = RecvPacketEvent.Instance();
            evt.type = (int)json["type"];
            evt.json = json;
            evt.trigger = null != request ? request.trigger : null;
            evt.Execute();
        }

        //--------------------------------------
        /// <summary>
        /// Closes the connection (or the connect under way) and lets the code know through packet
        /// type 999, on the next Update, once however often it is called before that.
        /// </summary>
        public void Disconnect(ConnectionError.Type reason)
        {
            Lose(reason, "by the client");
        }

        /// <summary>
        /// The server answered that the session has expired: the next login opens a new one.
        /// </summary>
        public void SessionExpired()
        {
            sessionID = Consts.invalidSessionID;
            Disconnect(ConnectionError.Type.SessionExpired);
        }

        void Lose(ConnectionError.Type reason, string message)
        {
            Close();
            // What was written on the closed connection gets no answer; what waits is sent later.
            List<long> lost = new List<long>();
            foreach (KeyValuePair<long, Pending> p in pending)
                if (p.Value.written) lost.Add(p.Key);
            foreach (long context in lost)
                pending.Remove(context);
            LastConnectionError = new ConnectionError(reason, message);
            Dev.Log.Warning("Network.Manager : disconnected - " + LastConnectionError);
            disconnectPending = true;
        }

        void Close()
        {
            connection++;
            stream = null;
            connecting = null;
            if (null != client)
                client.Close();
            client = null;
        }

        //--------------------------------------
        void BeginConnect()
        {
            string address = BinaryProperty.gameServer;
            int colon = address.LastIndexOf(':');
            int port;
            if (colon <= 0 || !int.TryParse(address.Substring(colon + 1), out port))
            {
                Fail("no host:port in gameServer \"" + address + "\"");
                return;
            }
            client = new TcpClient();
            connecting = client.ConnectAsync(address.Substring(0, colon), port);
        }

        void EndConnect()
        {
            System.Threading.Tasks.Task task = connecting;
            connecting = null;
            if (task.IsFaulted || task.IsCanceled)
            {
                client.Close();
                client = null;
                Fail(null != task.Exception ? task.Exception.GetBaseException().Message : "canceled");
                return;
            }

            stream = client.GetStream();
            int id = connection;
            StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
            new Thread(() => Read(id, reader)) { IsBackground = true, Name = "Network.Manager reader" }.Start();

            while (isConnected && 0 < waiting.Count)
                Write(waiting.Dequeue());
        }

        /// <summary>A failed connect is tried again a second later while KeepConnection is set.</summary>
        void Fail(string message)
        {
            LastConnectionError = new ConnectionError(ConnectionError.Type.ConnectFailed, message);
            nextTry = Time.realtimeSinceStartup + 1f;
        }

        void Read(int id, StreamReader reader)
        {
            try
            {
                string line;
                while (null != (line = reader.ReadLine()))
                    received.Enqueue(new KeyValuePair<int, string>(id, line));
            }
            catch (Exception)
            {
                // the socket was closed or broke: reported below as a lost connection
            }
            received.Enqueue(new KeyValuePair<int, string>(id, null));
        }

        void Write(JObject json)
        {
            Pending request;
            if (pending.TryGetValue((long)json["context"], out request))
            {
                request.written = true;
                request.sentAt = Time.realtimeSinceStartup;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(json.ToString(Formatting.None) + "\n");
            try
            {
                stream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception e)
            {
                if (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
                    Lose(ConnectionError.Type.ConnectionLost, e.Message);
                else
                    throw;
            }
        }
    }
}
