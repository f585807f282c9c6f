using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using RALNEZO;
using RALNEZO.FSM;
using RALNEZO.FSM.UCB;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// The login chain behind the licence check: the test creates what Launcher creates (its own
    /// CreateSingletones) and opens LoadABScene, as Launcher does after a licensed answer, against the
    /// CDN and game-server stand-ins on loopback.
    /// </summary>
    [Collection("Engine")]
    public class LoginTests
    {
        static string Root()
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Game.sln"))) return d.FullName;
            throw new DirectoryNotFoundException("Game.sln");
        }

        static bool Run(Func<bool> done, int frames)
        {
            return NetworkTests.Run(done, frames);
        }

        static GameObject Download()
        {
            UIAssetBundleProgress screen = UIAssetBundleProgress.Inst;
            return null != screen && screen.btnDownload.activeInHierarchy ? screen.btnDownload : null;
        }

        /// <summary>Runs the chain from LoadABScene for an account registered under nickname ("" for a new player).</summary>
        internal static void Login(string nickname, Action<Process> behind, Action<int> before = null)
        {
            int port;
            using (var cdn = new SettingsTests.Cdn(Path.Combine(Root(), "stubs", "cdn")))
            using (Process server = NetworkTests.StartServer(nickname, out port))
            {
                try
                {
                    Environment.SetEnvironmentVariable("UNITY_WWW_HOSTMAP", "cdn.game.example=127.0.0.1:" + cdn.port);
                    CloseCurrent();
                    EngineLoop.Reset();
                    BinaryProperty.isReady = false;
                    // As a fresh start has them (earlier tests' logins and lobbies set them).
                    GameStartingInfo.registeredNickname = string.Empty;
                    GameStartingInfo.beginnerSettingStep = GameStartingInfo.BeginnerStep.SettingEnd;
                    BinaryProperty.debugVars.Clear();
                    NoticeUIManager.isClosed = true;

                    // The Launcher scene's objects but the Launcher and the licence checker, whose answer always refuses.
                    global::Player.Scenes.PutUp("");
                    foreach (string[] root in global::Player.Scenes.Roots["Launcher"])
                    {
                        if ("Launcher" == root[0] || "GoogleLicenseChecker" == root[0]) continue;
                        GameObject go = new GameObject(root[0]);
                        Object.DontDestroyOnLoad(go);
                        for (int i = 1; i < root.Length; i++) go.AddComponent(Type.GetType(root[i] + ", Assembly-CSharp"));
                    }

                    // What Launcher.Start does before the licence check: the settings, then its own list of singletons.
                    GameStartingInfo.useAssetBundle = true;
                    MonoSingletonUndyingPassive<BinaryProperty>.CREATE();
                    MonoSingletonUndyingPassive<BinaryProperty>.INST.Initialize();
                    MonoSingletonUndyingPassive<BinaryProperty>.INST.DownloadBinaryProperty();
                    Assert.True(Run(() => BinaryProperty.isReady, 300));
                    BinaryProperty.gameServer = "127.0.0.1:" + port;
                    GameObject launcherGo = new GameObject("Launcher");
                    launcherGo.SetActive(false);
                    Launcher launcher = launcherGo.AddComponent<Launcher>();
                    typeof(Launcher).GetMethod("CreateSingletones", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(launcher, null);
                    MonoSingletonUndyingPassive<RTPool>.CREATE();     // as Launcher.Start: the 3D view's textures

                    before?.Invoke(port);
                    // The state that Launcher opens after a licensed answer (asset-bundle mode).
                    IFSM.ChangeTo(LoadABScene.Inst);
                    // The patch screen asks before it downloads the bundles: the player presses its button.
                    Assert.True(Run(() => LoadABScene.Inst != IFSM.current || Download() != null, 1000), "no patch question");
                    if (Download() != null) UICamera.Click(Download());
                    Assert.True(Run(() => LoadABScene.Inst != IFSM.current, 1000), "patch not done");
                    behind(server);
                    Assert.Empty(EngineLoop.Exceptions);
                }
                finally
                {
                    // The run ends: its current state closes (and lets go of its handlers) before the objects go.
                    CloseCurrent();
                    server.Kill();
                    EngineLoop.Reset();
                }
            }
        }

        /// <summary>
        /// Closes the current state, so that it lets go of its handlers; also one that an earlier test
        /// left open, whose object is gone (and compares equal to null) but whose handlers are not.
        /// </summary>
        static void CloseCurrent()
        {
            if (!ReferenceEquals(null, IFSM.current))
                typeof(IFSM).GetMethod("Close", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(IFSM.current, null);
            IFSM.current = null;
        }

        static LoginManager Screen()
        {
            return DCLoginUIRoot.Inst == null ? null : System.Linq.Enumerable.FirstOrDefault(DCLoginUIRoot.Inst.GetComponentsInChildren<LoginManager>(true));
        }

        static string Text(string key)
        {
            return RALNEZO.Content.Flyweight.Localize.POOL.Create(key).ToString();
        }

        /// <summary>
        /// The lobby's UI root alone, for a test that puts up its own pieces of the lobby: it registers
        /// the lobby's views, but stays disabled, so its Start does not load the lobby main and the
        /// main frame (which the login's Lobby scene has). As in a fresh lobby, no attendance window is
        /// loading: an earlier test's lobby main may have ended while its window loaded, which leaves
        /// AttendUIManager waiting (isLoad) for a load that nothing finishes; nor has the notice closed.
        /// </summary>
        internal static LobbyUIRoot LobbyRootAlone()
        {
            typeof(AttendUIManager).GetField("isLoad", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            NoticeUIManager.isClosed = false;
            LobbyUIRoot root = new GameObject("LobbyUIRoot").AddComponent<LobbyUIRoot>();
            root.enabled = false;
            return root;
        }

        /// <summary>
        /// The two views that the lobby root's Start appends under it (the lobby main, and over it the
        /// main frame with the lobby's buttons), named as LoadSimplePanel names them.
        /// </summary>
        internal static void LobbyViews()
        {
            MonoSingletonUndyingPassive<ETCUIRoot>.CREATE();     // as the launcher: the lobby main's tutorial comes up there
            NGUITools.AddChild(LobbyUIRoot.Inst.gameObject, Resources.Load("UI/UILobby/00Lobby/LobbyMainPanel") as GameObject).name = "LobbyMain.prefab";
            NGUITools.AddChild(LobbyUIRoot.Inst.gameObject, Resources.Load("UI/UILobby/00Lobby/MainFramePanel") as GameObject).name = "MainFrame.prefab";
        }

        /// <summary>The widget shows, and the car on show's camera (ViewCar's GarageCamera) draws into, a render texture.</summary>
        internal static bool Drawn(UITexture widget)
        {
            return widget.mainTexture is RenderTexture && widget.mainTexture == ViewCar.Inst.transform.Find("GarageCamera").camera.targetTexture;
        }

        /// <summary>Taps the lobby's button for the action (and extra data) among the lobby's views (StageOpen: Play).</summary>
        internal static void Tap(Define.LobbyAction action, int extraData = 0)
        {
            Component button = System.Linq.Enumerable.FirstOrDefault(LobbyUIRoot.Inst.GetComponentsInChildren<LobbyButton>(), b => action == b.action && extraData == b.extraData);
            if (null == button)
                button = System.Linq.Enumerable.First(LobbyUIRoot.Inst.GetComponentsInChildren<StageButtonClick>(), b => action == b.action);
            Assert.True(UICamera.Click(button.gameObject));
        }

        /// <summary>The nickname on the lobby main's licence, once the lobby has loaded it (null before).</summary>
        static string LobbyNickname()
        {
            AbilityPage licence = null == LobbyUIRoot.Inst ? null : LobbyUIRoot.Inst.GetComponentInChildren<AbilityPage>();
            return null == licence ? null : licence.character.licence.accountName.text;
        }

        /// <summary>Types into the nickname screen's own input and presses its own button.</summary>
        static void Enter(LoginManager screen, string nickname)
        {
            screen.inputNickname.value = nickname;
            UICamera.Click(screen.nextButton);
            Run(() => false, 10);
        }

        [Fact]
        public void NewPlayerRegistersANicknameThroughTheScreen()
        {
            Login("", server =>
            {
                Assert.True(Run(() => WaitNickname.Inst == IFSM.current, 3000), "stopped at " + IFSM.current);
                Assert.True(Run(() => Screen() != null && Screen().gameObject.activeInHierarchy, 100));
                Assert.False(Screen().selectPage.activeSelf);

                LoginManager screen = Screen();

                var sent = new RaceJobTests.Sent();     // the requests the screen's presses send
                SendPacketEvent.Register(sent);
                // No country yet: LoginManager asks for one, sends nothing and the screen stays.
                Enter(screen, "Racer");
                Assert.Equal(Text("Set_country_section"), screen.title.text);
                Assert.DoesNotContain(sent.requests, r => r is FenveviaRegisterNicknameReq);
                Assert.Same(WaitNickname.Inst, IFSM.current);

                // The country drop-down's own toggle, then the first country of its list.
                UICamera.Click(screen.countrys.clickTarget);
                Assert.True(Run(() => screen.countrys.circular.grid.transform.childCount > 1, 100));
                DropCountryItem first = screen.countrys.circular.grid.transform.GetChild(1).GetComponent<DropCountryItem>();
                Assert.NotEqual("", first.Value);
                UICamera.Click(first.gameObject);
                Assert.Equal(first.Value, screen.countrys.Value.Name);

                // Another player's nickname, then none: the server refuses it and the screen asks for another.
                foreach (string refused in new[] { "Alice", "" })
                {
                    Enter(screen, refused);
                    Assert.True(Run(() => Text("Please_choice_another_one") == screen.title.text && WaitNickname.Inst == IFSM.current, 300), "stopped at " + IFSM.current);
                }
                Enter(screen, "Racer");
                Assert.True(Run(() => "Racer" == GameStartingInfo.registeredNickname, 300), "stopped at " + IFSM.current);
                Assert.Same(SendUCBNicknamePacket.Inst, IFSM.current);
                SendPacketEvent.Unregister(sent);
                Assert.Equal(screen.countrys.Value.ID, ((FenveviaRegisterNicknameReq)sent.requests.Find(r => r is FenveviaRegisterNicknameReq)).nation);
                // The server took it: the screen goes on to its next page, whose button opens the lobby.
                Assert.True(screen.selectPage.activeSelf);
                Assert.True(UICamera.Click(screen.startButton));
                Assert.True(Run(() => "Racer" == LobbyNickname() && !LoadingCon.isBusy, 1000), "stopped at " + IFSM.current + ", lobby shows " + LobbyNickname());
                Assert.Same(IdleState.Inst, IFSM.current);
                Assert.NotNull(LobbyUIRoot.Inst.GetComponentInChildren<MainFrameUIManager>());
                // The server kept the nation chosen (the account's was TW).
                Assert.Equal(((FenveviaRegisterNicknameReq)sent.requests.Find(r => r is FenveviaRegisterNicknameReq)).nation, RALNEZO.Content.Instance.MyAccount.Inst.stock.country);
            });
        }

        [Fact]
        public void NicknameTheCodeRefusesStaysOnTheScreen()
        {
            Login("", server =>
            {
                Assert.True(Run(() => WaitNickname.Inst == IFSM.current, 3000), "stopped at " + IFSM.current);
                Assert.True(Run(() => Screen() != null && Screen().gameObject.activeInHierarchy, 100));
                LoginManager screen = Screen();

                Assert.Equal(17, Utility.GetStringCount("Seventeen_letters"));
                int boxes = MessageBox.Count;
                Enter(screen, "Seventeen_letters");
                Assert.Equal(Text("Nickname_is_too_long"), screen.title.text);
                Assert.Equal(Color.red, screen.title.color);
                Assert.Equal(boxes + 1, MessageBox.Count);
                Assert.Same(WaitNickname.Inst, IFSM.current);

                Enter(screen, "Racer#1");
                Assert.Equal(Text("Cannot_use_special_characters"), screen.title.text);
                Assert.Same(WaitNickname.Inst, IFSM.current);
                Assert.True(screen.gameObject.activeInHierarchy);
            });
        }

        /// <summary>
        /// A player who has played before: the account has bought and chosen its first car and
        /// character, through the stand-in's own requests on a client of its own.
        /// </summary>
        internal static void HasPlayed(int port)
        {
            using (var client = new TcpClient("127.0.0.1", port))
            {
                NetworkStream stream = client.GetStream();
                var reader = new StreamReader(stream, new System.Text.UTF8Encoding(false));
                Func<string, Newtonsoft.Json.Linq.JObject> ask = line =>
                {
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(line + "\n");
                    stream.Write(bytes, 0, bytes.Length);
                    return Newtonsoft.Json.Linq.JObject.Parse(reader.ReadLine());
                };
                long gid = (long)ask("{\"type\":" + Consts.PacketID.BuyCarReq + ",\"context\":1,\"id\":\"vivace\"}")["gid"];
                ask("{\"type\":" + Consts.PacketID.SelectCarReq + ",\"context\":2,\"gid\":" + gid + "}");
                ask("{\"type\":" + Consts.PacketID.BuyCharacterReq + ",\"context\":3,\"id\":\"Miki\"}");
                ask("{\"type\":" + Consts.PacketID.SelectCharacterReq + ",\"context\":4,\"id\":\"Miki\"}");
            }
        }

        [Fact]
        public void RegisteredPlayerSkipsTheNicknameScreen()
        {
            Login("Racer", server =>
            {
                // On the way, LoadingCon passes through the ABDestroyer scene, whose DestroyAB reloads the bundles.
                bool reloaded = false;
                Func<Func<bool>, Func<bool>> watching = done => () => { reloaded |= !AssetManager.INST.IsAllLoaded; return done(); };
                Assert.True(Run(watching(() => IdleState.Inst == IFSM.current), 3000), "stopped at " + IFSM.current);
                Assert.Null(Screen());
                Assert.Equal("Racer", GameStartingInfo.registeredNickname);
                Assert.Equal("Racer", RALNEZO.Content.Instance.MyAccount.Inst.nickName);
                // The first game scene: the Lobby scene's root objects, up once its loading has run.
                Assert.True(Run(watching(() => "Racer" == LobbyNickname() && !LoadingCon.isBusy), 1000), "lobby loading " + LoadingCon.isBusy + " " + Application.loadedLevelName);
                Assert.True(reloaded);
                // The licence shows the account's nation (registered as TW) by its flag.
                Assert.Equal("Flag_TW", LobbyUIRoot.Inst.GetComponentInChildren<AbilityPage>().character.licence.nationFlag.spriteName);
                Assert.Equal("Lobby", Application.loadedLevelName);
                Assert.NotNull(Lobby.Inst);
                // The lobby's car on show: the model of the account's car.
                Assert.True(Run(() => null != ViewCar.Inst.transform.Find("Vivace(Clone)"), 100));
                Assert.True(Drawn(LobbyUIRoot.Inst.GetComponentInChildren<LobbyMain>().garageRenTex));
                // The login's attendance event: the streak's third day (yesterday's the second) shows, its 2000 mito came by mail.
                Assert.True(Run(() => null != AttendUIManager.Inst && AttendUIManager.Inst.dailyCheckers[3].GetComponent<TweenScale>().enabled, 300));
                Assert.True(Run(() => "Daily login bonus" == AttendUIManager.Inst.title.text, 10));
                Assert.Equal(new[] { "Each consecutive day, you will receive a better reward", "Check your message box" }, new[] { AttendUIManager.Inst.descLabel1.text, AttendUIManager.Inst.descLabel2.text });
                Assert.Contains(RALNEZO.Content.Instance.Bag.Message.Inst.MessageList, m => Define.Contents.Mito == m.stock.gift.content && 2000 == m.stock.gift.value && "Attendance streak" == m.stock.msgText);
                // The CDN's popup ad came up as the lobby was entered.
                Assert.NotNull(Object.FindObjectOfType<ADPopupPanel>());

                // The lobby main's driver: its full screen shows the driver, two fingers spread by 100 pixels zoom it by 1.2, its close closes it.
                Assert.True(UICamera.Click(LobbyUIRoot.Inst.GetComponentInChildren<CharacterFullScreenOpenButton>().gameObject));
                Assert.True(Run(() => null != FullScreenViewer.Inst && 100 == FullScreenViewer.Inst.Panel.depth && FullScreenViewer.Inst.charPanel.gameObject.activeSelf
                    && null != FullScreenViewer.Inst.charUITexture.mainTexture && "Miki" == FullScreenViewer.Inst.charUITexture.mainTexture.name, 100), string.Join("\n", EngineLoop.Exceptions));
                GameObject display = FullScreenViewer.Inst.charDisplay.gameObject;
                Input.touches = new[] { new Touch { position = new Vector2(0, 0) }, new Touch { position = new Vector2(100, 0) } };
                Assert.True(UICamera.Press(display, true));
                Input.touches[1].position = new Vector2(200, 0);
                Assert.True(UICamera.Drag(display, new Vector2(100, 0)));
                Assert.Equal(120, FullScreenViewer.Inst.charUITexture.width);
                Assert.True(UICamera.Click(FullScreenViewer.Inst.charPanel.transform.Find("Close").gameObject));
                Assert.True(Run(() => null == FullScreenViewer.Inst, 30));
            }, HasPlayed);
        }
    }
}
