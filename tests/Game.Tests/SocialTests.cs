using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using RALNEZO;
using RALNEZO.Content.Instance;
using Bag = RALNEZO.Content.Instance.Bag;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The friend screen, from the lobby's button, against the game-server stand-in.</summary>
    [Collection("Engine")]
    public class SocialTests
    {
        static Process StartServer(out int port)
        {
            string dir = AppContext.BaseDirectory;
            string config = new DirectoryInfo(dir).Parent.Name;
            while (!File.Exists(Path.Combine(dir, "Game.sln")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            start.ArgumentList.Add(Path.Combine(dir, "stubs", "GameServer", "bin", config, "net10.0", "GameServer.dll"));
            start.ArgumentList.Add("0");
            start.ArgumentList.Add("Tester");
            Process server = Process.Start(start);
            string first = server.StandardOutput.ReadLine();
            port = int.Parse(first.Substring(first.LastIndexOf(':') + 1));
            System.Threading.Tasks.Task.Run(() => server.StandardOutput.ReadToEnd());
            return server;
        }

        static bool Run(Func<bool> done, int frames = 400)
        {
            for (int i = 0; i < frames && !done(); i++)
            {
                EngineLoop.Step();
                System.Threading.Thread.Sleep(2);
            }
            return done();
        }

        /// <summary>
        /// The lobby as the code leaves it after login: tables, account, the proxy with its receivers
        /// connected to the stand-in, the loaders and LobbyUIRoot; then what SendUserInfoPacket asks
        /// for at login (the account and the friend list).
        /// </summary>
        static void Lobby(int port)
        {
            TableTests.LoadTables();
            new GameObject("Parser").AddComponent<RALNEZO.Network.PacketSchema.Parser>();
            MonoSingletonUndyingPassive<GPManager>.CREATE();
            if (null == MyAccount.Inst)
                new MyAccount();
            Bag.Friend.Inst.Clear();
            BinaryProperty.gameServer = "127.0.0.1:" + port;
            MonoSingletonUndyingPassive<RALNEZO.Network.Proxy>.CREATE();
            LoadingCon.CREATE();
            MonoSingletonUndyingPassive<PopupPrefabLoader>.CREATE();
            MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();
            new GameObject("LobbyUIRoot").AddComponent<LobbyUIRoot>();
            EngineLoop.Step();
            Zenbeto.Network.Manager manager = MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST;
            manager.KeepConnection = true;
            Assert.True(Run(() => manager.isConnected));
            manager.KeepConnection = false;

            RALNEZO.Network.Proxy.Send(ListFriendReq.Instance(), false);
            RALNEZO.Network.Proxy.Send(UserInfoReq.Instance(), false);
            Assert.True(Run(() => 15 == Bag.Friend.Inst.Capacity && 4 == Bag.Friend.Inst.BothFriendList.Count + Bag.Friend.Inst.SendReqsFriendList.Count + Bag.Friend.Inst.RecvReqsFriendList.Count));
        }

        static void Press(Define.LobbyAction action)
        {
            var go = new GameObject("LobbyButton");
            go.AddComponent<LobbyButton>().action = action;
            Assert.True(UICamera.Click(go));
        }

        static void Tab(string name)
        {
            Assert.True(UICamera.Click(DCPanel.Current.transform.Find(name).gameObject));
        }

        static string[] Rows<T>(SubPanel panel) where T : FriendWidget
        {
            return panel.GetComponentsInChildren<T>(true).Where(w => w.gameObject.activeSelf && w.accountName.text != "").Select(w => w.accountName.text).OrderBy(n => n).ToArray();
        }

        static void WithLobby(Action test)
        {
            EngineLoop.Reset();
            int port;
            using (Process server = StartServer(out port))
            {
                try
                {
                    Lobby(port);
                    Press(Define.LobbyAction.FriendOpen);
                    Assert.True(Run(() => SubPanel.Current is FriendListPanel && Rows<FriendNode>(SubPanel.Current).Length > 0));
                    Assert.IsType<FriendUIManager>(DCPanel.Current);
                    test();
                }
                finally
                {
                    server.Kill();
                    EngineLoop.Reset();
                }
            }
        }

        [Fact]
        public void FriendOpenListsFriendsAndSentRequestsAgainstCapacity()
        {
            WithLobby(() =>
            {
                var panel = (FriendListPanel)SubPanel.Current;
                // Two friends and one sent request; the received one is not on this tab.
                Assert.Equal("3 / 15", panel.friendCountLabel.text);
                Assert.Equal(new[] { "Alice", "Bob", "Carol" }, Rows<FriendNode>(panel));
                FriendNode alice = panel.GetComponentsInChildren<FriendNode>(true).First(n => n.accountName.text == "Alice");
                Assert.Equal("Lv. 12", alice.level.text);
                Assert.True(alice.mitronButton.activeSelf);
                Assert.True(panel.GetComponentsInChildren<FriendNode>(true).First(n => n.accountName.text == "Carol").requesting.activeSelf);
            });
        }
    }
}
