using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;
using RALNEZO;
using RALNEZO.Network.PacketSchema;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class NetworkTests
    {
        // The game-server stand-in, as built beside this test (same configuration).
        static string ServerDll()
        {
            string dir = AppContext.BaseDirectory;                       // tests/Game.Tests/bin/<cfg>/net10.0/
            string config = new DirectoryInfo(dir).Parent.Name;
            while (!File.Exists(Path.Combine(dir, "Game.sln")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return Path.Combine(dir, "stubs", "GameServer", "bin", config, "net10.0", "GameServer.dll");
        }

        /// <summary>Starts the stand-in on a free port; its first line tells which. An account json is merged into its account.</summary>
        internal static Process StartServer(string nickname, out int port, string account = null)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            start.ArgumentList.Add(ServerDll());
            start.ArgumentList.Add("0");
            start.ArgumentList.Add(nickname);
            if (null != account)
                start.ArgumentList.Add(account);
            Process server = Process.Start(start);
            string first = server.StandardOutput.ReadLine();             // "listening 127.0.0.1:<port>"
            if (null == first || !first.StartsWith("listening"))
            {
                server.Kill();
                throw new InvalidOperationException("the game-server stand-in did not start: " + first);
            }
            port = int.Parse(first.Substring(first.LastIndexOf(':') + 1));
            System.Threading.Tasks.Task.Run(() => server.StandardOutput.ReadToEnd());   // keeps the pipe drained
            return server;
        }

        /// <summary>Fills Pool from the schema resource, as the Parser's callback does.</summary>
        internal static void RegisterSchemas()
        {
            if (!Pool.Inst.IsEmpty) return;
            TextAsset text = Resources.Load<TextAsset>("PacketSchema");
            foreach (JObject packet in JArray.Parse(text.text))
                Pool.Inst.Register((string)packet["name"], (int)packet["type"], JsonSchema.Parse(packet["schema"].ToString()));
        }

        /// <summary>
        /// One request on the manager's wire format, serialized as Proxy does; the answer is turned
        /// into its packet class through Pool and JsonWrapper.Deserialize2, as Proxy does.
        /// </summary>
        static IEvent Ask(StreamReader reader, Stream stream, IEvent request, long context)
        {
            JObject json = JObject.Parse(JsonWrapper.Serialize(request, false));
            json["context"] = context;
            byte[] bytes = Encoding.UTF8.GetBytes(json.ToString(Newtonsoft.Json.Formatting.None) + "\n");
            stream.Write(bytes, 0, bytes.Length);

            JObject answer = JObject.Parse(reader.ReadLine());
            Assert.Equal(context, (long)answer["context"]);
            Assert.Equal(0, (int)answer["errorcode"]);
            Type type = Pool.Inst.GetType((int)answer["type"]);
            MethodInfo deserialize = typeof(JsonWrapper).GetMethod("Deserialize2").MakeGenericMethod(type);
            return (IEvent)deserialize.Invoke(null, new object[] { answer.ToString() });
        }

        [Fact]
        public void SchemaResourceMapsPacketIdsToTheirClasses()
        {
            EngineLoop.Reset();
            RegisterSchemas();

            // Every packet of the resource has its class (Pool looks them up under RALNEZO).
            foreach (JObject packet in JArray.Parse(Resources.Load<TextAsset>("PacketSchema").text))
                Assert.Equal("RALNEZO." + (string)packet["name"], Pool.Inst.GetType((int)packet["type"]).FullName);
            Assert.Equal(typeof(FenveviaLoginReq), Pool.Inst.GetType(113));
            Assert.Equal(typeof(FenveviaLoginRes), Pool.Inst.GetType(114));
            Assert.Equal(typeof(UserInfoRes), Pool.Inst.GetType(132));
            Assert.Equal(typeof(NotifyEventRes), Pool.Inst.GetType(402));
            Assert.NotNull(Pool.Inst.Get(132).Properties["info"].Properties["curcar"]);
        }

        /// <summary>Takes each RecvPacketEvent as Proxy does: notes it, then runs its packet with the trigger.</summary>
        class Catcher : EventManager.IHandler
        {
            public readonly System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
            public void OnEvent(IEvent iEvent)
            {
                var recv = (RecvPacketEvent)iEvent;
                seen.Add(recv.type + ":" + recv.trigger?.GetType().Name + ":" + (string)recv.json["nickname"]);
                if (999 == recv.type) return;
                Type type = Pool.Inst.GetType(recv.type);
                MethodInfo deserialize = typeof(JsonWrapper).GetMethod("Deserialize2").MakeGenericMethod(type);
                IEvent packet = (IEvent)deserialize.Invoke(null, new object[] { recv.json.ToString() });
                packet.trigger = recv.trigger;
                packet.Execute();
            }
        }

        /// <summary>A request handed to the manager as Proxy.send hands it (context, session, SendPacketEvent).</summary>
        static void Send(IEvent request)
        {
            Zenbeto.Network.Manager manager = Zenbeto.Network.Manager.INST;
            JObject json = JObject.Parse(JsonWrapper.Serialize(request, false));
            json["context"] = manager.Context;
            if (manager.sessionID != -1)
                json["sessionid"] = manager.sessionID;
            SendPacketEvent send = SendPacketEvent.Instance();
            send.json = json;
            send.type = (int)json["type"];
            send.trigger = request;
            send.Execute();
        }

        // Frames at a pace a player keeps, so that the server's answers arrive between them.
        /// <summary>Has the network proxy's manager connect to the game server set, and waits until it is.</summary>
        internal static void Connect()
        {
            Zenbeto.Network.Manager manager = MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST;
            manager.KeepConnection = true;
            Assert.True(Run(() => manager.isConnected, 400));
            manager.KeepConnection = false;
        }

        internal static bool Run(Func<bool> done, int frames)
        {
            // A loaded machine answers late: the frames count, and at least 60 ms a frame of wall time.
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; (i < frames || clock.ElapsedMilliseconds < frames * 60) && !done(); i++)
            {
                EngineLoop.Step();
                System.Threading.Thread.Sleep(15);
            }
            return done();
        }

        [Fact]
        public void ManagerConnectsSendsAndHandsEachAnswerTheRequestItAnswers()
        {
            EngineLoop.Reset();
            RegisterSchemas();
            var catcher = new Catcher();
            RecvPacketEvent.Register(catcher);
            int port;
            using (Process server = StartServer("Tester", out port))
            {
                try
                {
                    BinaryProperty.gameServer = "127.0.0.1:" + port;
                    Zenbeto.Network.Manager manager = MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.CREATE();
                    Assert.Equal(-1, manager.sessionID);

                    Send(FenveviaLoginReq.Instance());                          // kept until the connection stands
                    Assert.False(manager.isQueueEmpty);
                    manager.KeepConnection = true;
                    Assert.True(Run(() => 1 <= catcher.seen.Count, 1000), string.Join(" | ", EngineLoop.Exceptions.ConvertAll(e => e.GetBaseException().Message + e.GetBaseException().StackTrace.Split((char)10)[0])));
                    Assert.True(manager.isConnected);
                    Assert.True(manager.isQueueEmpty);
                    Assert.Equal("114:FenveviaLoginReq:Tester", catcher.seen[0]);
                    Assert.Equal(1001, manager.sessionID);                      // from the login answer
                    Assert.Equal("user1", manager.userID);
                    manager.KeepConnection = false;                             // as ConnectToServer does once connected

                    Send(UserInfoReq.Instance());
                    Assert.True(Run(() => 3 <= catcher.seen.Count, 1000));
                    Assert.Equal("402::", catcher.seen[1]);                     // the login's attendance event, asked by no one
                    Assert.Equal("132:UserInfoReq:", catcher.seen[2]);

                    server.StandardInput.WriteLine("drop");                    // the server goes away
                    Assert.True(Run(() => 4 <= catcher.seen.Count, 1000));
                    Assert.Equal("999::", catcher.seen[3]);
                    Assert.False(manager.isConnected);
                    Assert.Equal(Zenbeto.Network.ConnectionError.Type.ConnectionLost, manager.LastConnectionError.reason);
                }
                finally
                {
                    RecvPacketEvent.Unregister(catcher);
                    server.Kill();
                    EngineLoop.Reset();
                }
            }
        }

        [Fact]
        public void ManagerWithoutServerFailsAndReportsTheConnectionTimeout()
        {
            EngineLoop.Reset();
            var catcher = new Catcher();
            RecvPacketEvent.Register(catcher);
            var probe = new TcpListener(System.Net.IPAddress.Loopback, 0);   // a port that nothing listens on
            probe.Start();
            BinaryProperty.gameServer = "127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            try
            {
                Zenbeto.Network.Manager manager = MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.CREATE();
                manager.KeepConnection = true;
                Run(() => false, 30);
                Assert.False(manager.isConnected);
                Assert.Equal(Zenbeto.Network.ConnectionError.Type.ConnectFailed, manager.LastConnectionError.reason);
                Assert.Empty(catcher.seen);

                // What ConnectToServer does once BinaryProperty.connectionTimeout has passed.
                manager.Disconnect(Zenbeto.Network.ConnectionError.Type.TryConnectionTimeout);
                manager.Disconnect(Zenbeto.Network.ConnectionError.Type.TryConnectionTimeout);
                EngineLoop.Step();
                Assert.Equal(new[] { "999::" }, catcher.seen);
                Assert.Equal(Zenbeto.Network.ConnectionError.Type.TryConnectionTimeout, manager.LastConnectionError.reason);
            }
            finally
            {
                RecvPacketEvent.Unregister(catcher);
                EngineLoop.Reset();
            }
        }

        // What the Player puts up in the first scene and no code creates: the packet-schema Parser
        // and the FSM state objects whose static Inst the states read.
        internal static void PutUpScene(string gameServer)
        {
            EngineLoop.Reset();
            BinaryProperty.gameServer = gameServer;
            BinaryProperty.buildNumber = "1";                               // as the settings file gives it
            RALNEZO.FSM.UCB.GetUCBSession.ucbSession = "ucb-session";     // as after the portal's login
            TableTests.LoadTables();                                        // what the TableLoad state loads before StartNet
            if (null == RALNEZO.Content.Instance.MyAccount.Inst)
                new RALNEZO.Content.Instance.MyAccount();
            MonoSingletonUndyingPassive<GPManager>.CREATE();                 // as the Launcher does
            new GameObject("PacketSchemaParser").AddComponent<Parser>();
            var fsm = new GameObject("FSM");
            fsm.AddComponent<RALNEZO.FSM.Disconnected>();
            fsm.AddComponent<RALNEZO.FSM.StartNet>();
            fsm.AddComponent<RALNEZO.FSM.UCB.GetUCBSession>();
            fsm.AddComponent<RALNEZO.FSM.UCB.ConnectToServer>();
            fsm.AddComponent<RALNEZO.FSM.UCB.SendUCBLoginPacket>();
            fsm.AddComponent<RALNEZO.FSM.UCB.OpenLoginUI>();
            fsm.AddComponent<RALNEZO.FSM.OpenFirstGameScene>();
        }

        [Fact]
        public void LoginStatesConnectThroughProxyAndGetSessionAndNickname()
        {
            int port;
            using (Process server = StartServer("Tester", out port))
            {
                try
                {
                    PutUpScene("127.0.0.1:" + port);
                    IFSM.ChangeTo(RALNEZO.FSM.StartNet.Inst);

                    Assert.True(Run(() => IFSM.current == RALNEZO.FSM.UCB.OpenLoginUI.Inst, 1000), "login chain stopped at " + IFSM.current + " " + string.Join(" | ", EngineLoop.Exceptions.ConvertAll(e => e.GetBaseException().Message + e.GetBaseException().StackTrace.Split((char)10)[0])));
                    Zenbeto.Network.Manager manager = Zenbeto.Network.Manager.INST;
                    Assert.True(manager.isConnected);
                    Assert.Equal(1001, manager.sessionID);
                    Assert.Equal("Tester", RALNEZO.Content.Instance.MyAccount.Inst.stock.nickName);
                    Assert.Equal("Tester", GameStartingInfo.registeredNickname);
                    // The UserInfoRes came back as the trigger of the account's change: no character yet.
                    Assert.Equal(GameStartingInfo.BeginnerStep.SetCharacter, GameStartingInfo.beginnerSettingStep);
                }
                finally
                {
                    server.Kill();
                    EngineLoop.Reset();
                }
            }
        }

        [Fact]
        public void LoginStatesWithoutServerReachConnectionTimeoutAndDisconnected()
        {
            var probe = new TcpListener(System.Net.IPAddress.Loopback, 0);   // a port that nothing listens on
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            float timeout = BinaryProperty.connectionTimeout;
            BinaryProperty.connectionTimeout = 1f;
            try
            {
                PutUpScene("127.0.0.1:" + port);
                LoadingCon.CREATE();
                IFSM.ChangeTo(RALNEZO.FSM.StartNet.Inst);
                Assert.Same(RALNEZO.FSM.UCB.ConnectToServer.Inst, IFSM.current);

                Assert.True(Run(() => IFSM.current == RALNEZO.FSM.Disconnected.Inst, 200), "stayed at " + IFSM.current);
                Zenbeto.Network.Manager manager = Zenbeto.Network.Manager.INST;
                Assert.False(manager.isConnected);
                Assert.Equal(Zenbeto.Network.ConnectionError.Type.TryConnectionTimeout, manager.LastConnectionError.reason);
                Assert.Equal(-1, manager.sessionID);

                // The loss puts up the network wait; a connection timeout later, still retrying, its box.
                Assert.True(LoadingCon.Inst.net.activeSelf);
                string text = RALNEZO.Content.Flyweight.Localize.POOL.Create("Cannot_connect_to_server").ToString();
                Assert.True(Run(() => System.Array.Exists(UnityEngine.Object.FindObjectsOfType(typeof(MessageBox)), b => text == ((MessageBox)b).lblContent.text), 200));

                // Past the settings' ConnectionTryCount losses in a row it stops reconnecting and asks: retry or quit.
                string lost = RALNEZO.Content.Flyweight.Localize.POOL.Create("Disconnected_Try_again_later").ToString();
                Assert.True(Run(() => System.Array.Exists(UnityEngine.Object.FindObjectsOfType(typeof(MessageBox)), b => lost == ((MessageBox)b).lblContent.text), 300), "stayed at " + IFSM.current);
                EngineLoop.Step(10);
                Assert.Same(RALNEZO.FSM.Disconnected.Inst, IFSM.current);
                Assert.True(manager.Hold);
            }
            finally
            {
                BinaryProperty.connectionTimeout = timeout;
                EngineLoop.Reset();
            }
        }
    }
}
