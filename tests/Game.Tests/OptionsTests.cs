using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RALNEZO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// The options view, opened in the lobby by its option button: volume, quality and the contact mail.
    /// </summary>
    [Collection("Engine")]
    public class OptionsTests
    {
        /// <summary>The tables, account, loaders and sound manager the start creates, the lobby's views, and the options view opened by the lobby's button (the stored settings kept, or none).</summary>
        static DCPanel OpenOptions(bool keepPrefs = false)
        {
            EngineLoop.Reset();
            if (!keepPrefs)
                PlayerPrefs.DeleteAll();
            GameStartingInfo.quality = Define.Quality.High;
            TableTests.LoadTables();
            new RALNEZO.Content.Instance.MyAccount();
            LoadingCon.CREATE();
            MonoSingletonUndyingPassive<PopupPrefabLoader>.CREATE();
            MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();
            MonoSingletonUndyingPassive<SoundManager>.CREATE();
            LoginTests.LobbyRootAlone();
            LoginTests.LobbyViews();
            LoginTests.Tap(Define.LobbyAction.OptionOpen);
            Assert.True(EngineLoop.RunUntil(() => null != DCPanel.Current && DCPanel.Current.OpenDone, 30));
            return DCPanel.Current;
        }

        static GameObject Child(DCPanel panel, string path)
        {
            return panel.transform.Find(path).gameObject;
        }

        [Fact]
        public void SfxAtHalfHalvesAPlayedEffect()
        {
            DCPanel panel = OpenOptions();
            // A sound effect as the race's countdown plays it (FXManager's effect, opened and played).
            Effect sound = new GameObject("FXManager").AddComponent<FXManager>().Create(Define.EffectType.COUNTDOWN);
            sound.SetVolume(0.8f);
            sound.Open(new EffectInput());
            sound.Play();
            AudioSource effect = sound.GetComponent<AudioSource>();
            Assert.Equal(0.8f, effect.volume, 3);

            Assert.True(UICamera.DragTo(Child(panel, "SFXSlider"), new Vector2(0.5f, 0.5f)));
            Assert.True(UICamera.Click(Child(panel, "SFX")));

            Assert.Equal(0.4f, effect.volume, 3);
            // Played again, and again after a stop, it stays at half its 0.8, not half of that.
            sound.Play();
            Assert.Equal(0.4f, effect.volume, 3);
            sound.Stop();
            sound.Play();
            Assert.Equal(0.4f, effect.volume, 3);
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("GameSetting.SFX", 1));
            Assert.Empty(EngineLoop.Exceptions);

            // The music dragged to 0.3; at a new start the sound manager and the sliders start at the stored volumes, and a tap keeps them.
            Assert.True(UICamera.DragTo(Child(panel, "BGMSlider"), new Vector2(0.3f, 0.5f)));
            Assert.True(UICamera.Click(Child(panel, "BGM")));
            try
            {
                panel = OpenOptions(true);
                Assert.Equal(0.5f, MonoSingletonUndyingPassive<SoundManager>.INST.FXVolume, 3);
                Assert.Equal(0.5f, Child(panel, "SFXSlider").GetComponent<UISlider>().value, 3);
                Assert.Equal(0.3f, Child(panel, "BGMSlider").GetComponent<UISlider>().value, 3);
                Assert.True(UICamera.Click(Child(panel, "SFX")));
                Assert.Equal(0.5f, PlayerPrefs.GetFloat("GameSetting.SFX", 1), 3);
                Assert.Empty(EngineLoop.Exceptions);
            }
            finally
            {
                PlayerPrefs.DeleteKey("GameSetting.SFX");
                PlayerPrefs.DeleteKey("GameSetting.BGM");
                PlayerPrefs.Save();
                EngineLoop.Reset();
            }
        }

        [Fact]
        public void LowQualityIsStored()
        {
            DCPanel panel = OpenOptions();

            Assert.True(UICamera.Click(Child(panel, "Quality/Low")));

            Assert.Equal("LOW", PlayerPrefs.GetString("GameQuality"));
            Assert.Equal(Define.Quality.Low, GameStartingInfo.quality);
            Assert.True(Child(panel, "Quality/Low/Mark").activeSelf);
            Assert.False(Child(panel, "Quality/High/Mark").activeSelf);
            GameStartingInfo.quality = Define.Quality.High;
            Assert.Empty(EngineLoop.Exceptions);
            EngineLoop.Reset();
        }

        [Fact]
        public void MailButtonOpensAMailtoAddress()
        {
            DCPanel panel = OpenOptions();

            Assert.True(UICamera.Click(Child(panel, "Mail")));

            Assert.Equal(new[] { "mailto:support@game.example" }, EngineLoop.OpenedUrls);
            Assert.Empty(EngineLoop.Exceptions);
            EngineLoop.Reset();
        }

        /// <summary>The start against a copy of the CDN stand-in whose notice.txt says the game is under maintenance.</summary>
        [Fact]
        public void CdnNoticeStopsTheStartWithItsBox()
        {
            string cdnCopy = Path.Combine(Path.GetTempPath(), "cdn-notice-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(StartTests.CdnFolder(), "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(cdnCopy, Path.GetRelativePath(StartTests.CdnFolder(), file));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(file, to);
            }
            File.WriteAllText(Path.Combine(cdnCopy, "notice.txt"), "Under maintenance until 06:00\n");
            using (var cdn = new SettingsTests.Cdn(cdnCopy))
            {
                try
                {
                    Environment.SetEnvironmentVariable("UNITY_WWW_HOSTMAP", "cdn.game.example=127.0.0.1:" + cdn.port);
                    EngineLoop.Reset();
                    BinaryProperty.isReady = false;
                    BinaryProperty.debugVars.Clear();
                    int boxes = MessageBox.Count;

                    global::Player.Scenes.PutUp("Launcher");
                    Assert.True(EngineLoop.RunUntil(() => MessageBox.Count > boxes, 300));
                    EngineLoop.Step(30);

                    var box = (MessageBox)Object.FindObjectOfType(typeof(MessageBox));
                    Assert.Equal("Under maintenance until 06:00", box.lblContent.text);
                    Assert.Equal(boxes + 1, MessageBox.Count);
                    // The start halts at the notice: the licence is never asked.
                    Assert.NotNull(Object.FindObjectOfType<FirstNotice>());
                    Assert.Contains(EngineLoop.Exceptions, e => e.Message.Contains("Under Maintenance"));
                }
                finally
                {
                    Directory.Delete(cdnCopy, true);
                    EngineLoop.Reset();
                }
            }
        }

        /// <summary>The login states against a server that takes the connection and never answers: the login request times out.</summary>
        [Fact]
        public void ResponseTimeoutShowsServerDoesntResponse()
        {
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            int port = ((IPEndPoint)silent.LocalEndpoint).Port;
            float timeout = BinaryProperty.responseTimeout;
            BinaryProperty.responseTimeout = 1f;
            try
            {
                NetworkTests.PutUpScene("127.0.0.1:" + port);
                int boxes = MessageBox.Count;
                IFSM.ChangeTo(RALNEZO.FSM.StartNet.Inst);

                Assert.True(NetworkTests.Run(() => IFSM.current == RALNEZO.FSM.Disconnected.Inst, 300), "stayed at " + IFSM.current);
                Assert.Equal(Zenbeto.Network.ConnectionError.Type.ResponseTimeout, Zenbeto.Network.Manager.INST.LastConnectionError.reason);
                Assert.True(EngineLoop.RunUntil(() => MessageBox.Count > boxes, 10));
                var box = (MessageBox)Object.FindObjectOfType(typeof(MessageBox));
                Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create("Server_doesnt_response").ToString(), box.lblContent.text);
                // The box holds the state until the player answers it.
                EngineLoop.Step(10);
                Assert.Same(RALNEZO.FSM.Disconnected.Inst, IFSM.current);
                Assert.True(Zenbeto.Network.Manager.INST.Hold);
            }
            finally
            {
                BinaryProperty.responseTimeout = timeout;
                silent.Stop();
                EngineLoop.Reset();
            }
        }

        /// <summary>A returning player idle in the lobby: the server drops the socket, and the game logs in again and comes back to IdleState.</summary>
        [Fact]
        public void DroppedSocketInIdleLogsInAgainAndReturnsToIdle()
        {
            LoginTests.Login("Racer", server =>
            {
                Assert.True(NetworkTests.Run(() => RALNEZO.FSM.IdleState.Inst == IFSM.current && null != Lobby.Inst, 3000), "stopped at " + IFSM.current);
                Lobby lobby = Lobby.Inst;
                var heard = new Heard();
                FenveviaLoginRes.Register(heard);
                bool disconnected = false, waited = false;
                try
                {
                    server.StandardInput.WriteLine("drop");

                    Assert.True(NetworkTests.Run(() => (disconnected |= RALNEZO.FSM.Disconnected.Inst == IFSM.current) & (waited |= LoadingCon.Inst.net.activeSelf) && 0 < heard.seen.Count && RALNEZO.FSM.IdleState.Inst == IFSM.current, 1000), "stopped at " + IFSM.current + " " + string.Join(" | ", EngineLoop.Exceptions));
                    // The network wait went up with the loss and is lifted, connected again.
                    Assert.False(LoadingCon.Inst.net.activeSelf);
                    Assert.Equal(new[] { "login:Racer" }, heard.seen);
                    Assert.True(Zenbeto.Network.Manager.INST.isConnected);
                    // Back where it was: the same lobby, not loaded again.
                    EngineLoop.Step(30);
                    Assert.Same(lobby, Lobby.Inst);
                    Assert.Empty(EngineLoop.Exceptions);
                }
                finally
                {
                    FenveviaLoginRes.Unregister(heard);
                }
            }, LoginTests.HasPlayed);
        }

        /// <summary>In the race, the in-game panel's pause button stops time and the music.</summary>
        [Fact]
        public void PauseButtonStopsTimeAndMusic()
        {
            RaceTests.PutUpRace();
            MonoSingletonUndyingPassive<SoundManager>.CREATE();
            var music = new GameObject("Music").AddComponent<AudioSource>();
            SoundManager.Play(music, SoundManager.Type.BGM);
            Assert.True(music.isPlaying);
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(Object.FindObjectOfType<StageMoveSave>());      // the pause menu shows only when paused

            Assert.True(UICamera.Click(GameObject.Find("PauseButton")));

            Assert.Equal(0f, Time.timeScale);
            Assert.NotNull(Object.FindObjectOfType<StageMoveSave>());
            Assert.False(music.isPlaying);
            Assert.True(Pause.Inst.IsPause);
            Assert.Empty(EngineLoop.Exceptions);
            EngineLoop.Reset();
        }

        /// <summary>The pause menu's main button unpauses: time and the music run again (then the game goes to the lobby).</summary>
        [Fact]
        public void PauseMenuMainButtonStartsTimeAndMusicAgain()
        {
            RaceTests.PutUpRace();
            MonoSingletonUndyingPassive<SoundManager>.CREATE();
            var music = new GameObject("Music").AddComponent<AudioSource>();
            SoundManager.Play(music, SoundManager.Type.BGM);
            var played = new GameObject("Played").AddComponent<AudioSource>();     // an effect that has played to its end
            SoundManager.Play(played, SoundManager.Type.FX);
            played.Stop();
            Assert.True(UICamera.Click(GameObject.Find("PauseButton")));
            Assert.Equal(0f, Time.timeScale);

            Assert.True(UICamera.Click(Object.FindObjectOfType<StageMoveSave>().main));

            Assert.Equal(1f, Time.timeScale);
            Assert.True(music.isPlaying);
            Assert.False(played.isPlaying);
            Assert.False(Pause.Inst.IsPause);
            Assert.Empty(EngineLoop.Exceptions);
            EngineLoop.Reset();
        }

        /// <summary>The notice page request SendUserInfoPacket sends, answered by the stand-in with its one notice, fills the notice bag.</summary>
        [Fact]
        public void OneNoticePageFillsTheNoticeBag()
        {
            EngineLoop.Reset();
            int port;
            Process server = Online("Racer", out port);
            try
            {
                RALNEZO.Content.Instance.Bag.Notice.Inst.Clear();
                RALNEZO.Network.Proxy.Send(NoticePageReq.Instance(), false);

                Assert.True(NetworkTests.Run(() => 0 < RALNEZO.Content.Instance.Bag.Notice.Inst.Count, 2000));
                RALNEZO.Content.Instance.Notice notice = Assert.Single(RALNEZO.Content.Instance.Bag.Notice.Inst);
                Assert.Equal("Winter event", notice.stock.title);
                Assert.Equal(RALNEZO.Content.Instance.Notice.Type.Event, notice.stock.type);
                Assert.Empty(EngineLoop.Exceptions);
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
                EngineLoop.Reset();
            }
        }

        class Heard : EventManager.IHandler
        {
            public readonly System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
            public void OnEvent(IEvent iEvent)
            {
                if (iEvent is ConsoleEvent console) seen.Add("console:" + console.command + ":" + string.Join(" ", console.args));
                else if (iEvent is ChatRes chat) seen.Add("chat:" + chat.nickname + ":" + chat.chattext);
                else if (iEvent is FenveviaLoginRes login) seen.Add("login:" + login.nickname);
            }
        }

        /// <summary>"dcmd:" typed in the lobby chat: a console command on a review server, a chat line on release.</summary>
        [Theory]
        [InlineData(BinaryProperty.ServerType.Review, "console:glow:on")]
        [InlineData(BinaryProperty.ServerType.Release, "chat:Cheat:dcmd:glow on")]
        public void CheatChatReachesTheConsoleOnlyOffRelease(BinaryProperty.ServerType server, string heard)
        {
            EngineLoop.Reset();
            TableTests.LoadTables();
            if (null == RALNEZO.Content.Instance.MyAccount.Inst)
                new RALNEZO.Content.Instance.MyAccount();
            BinaryProperty.ServerType was = BinaryProperty.currentServer;
            BinaryProperty.currentServer = server;
            var heardEvents = new Heard();
            ConsoleEvent.Register(heardEvents);
            ChatRes.Register(heardEvents);
            try
            {
                LoadingCon.CREATE();
                MonoSingletonUndyingPassive<PopupPrefabLoader>.CREATE();
                MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();
                LoginTests.LobbyRootAlone();
                LoginTests.LobbyViews();
                LoginTests.Tap(Define.LobbyAction.ChattingOpen);
                LobbyChatting chat = null;
                Assert.True(EngineLoop.RunUntil(() => null != (chat = Object.FindObjectOfType<LobbyChatting>()), 30), string.Join("\n", EngineLoop.Exceptions));

                chat.input.value = "dcmd:glow on";
                chat.OnSubmit();

                Assert.Equal(new[] { heard }, heardEvents.seen);
                Assert.Empty(EngineLoop.Exceptions);
            }
            finally
            {
                ConsoleEvent.Unregister(heardEvents);
                ChatRes.Unregister(heardEvents);
                BinaryProperty.currentServer = was;
                EngineLoop.Reset();
            }
        }

        /// <summary>The chat window's out-channel button sends "/leave" as a GeneralCmdReq; the stand-in's answer makes the account receiver ask for the user info again.</summary>
        [Fact]
        public void LeavingTheChatChannelSendsGeneralCmdAndAsksTheUserInfoAgain()
        {
            SocialTests.WithLobby(() =>
            {
                SocialTests.Press(Define.LobbyAction.ChattingOpen);
                LobbyChatting chat = null;
                Assert.True(NetworkTests.Run(() => null != (chat = Object.FindObjectOfType<LobbyChatting>()), 100));
                var sent = new RaceJobTests.Sent();
                SendPacketEvent.Register(sent);
                try
                {
                    Assert.True(UICamera.Click(chat.outChannelBtn));
                    Assert.True(NetworkTests.Run(() => sent.requests.Exists(r => r is UserInfoReq), 200));
                }
                finally
                {
                    SendPacketEvent.Unregister(sent);
                }
                Assert.Equal("/leave", Assert.IsType<GeneralCmdReq>(sent.requests[0]).cmd);
                Assert.IsType<UserInfoReq>(Assert.Single(sent.requests, r => !(r is GeneralCmdReq)));
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        class DataAnswers : EventManager.IHandler
        {
            public string last;     // the datavalue of the last answer (the answer itself goes back to its pool)
            public string sentValue;
            public void OnEvent(IEvent iEvent)
            {
                if (iEvent is SendPacketEvent send && "gcm_deviceid" == (string)send.json["datatag"] && send.trigger is SetDataReq) sentValue = (string)send.json["datavalue"];
                else if (iEvent is GetDataRes res && "gcm_deviceid" == res.datatag) last = res.datavalue;
            }
        }

        /// <summary>The game-server stand-in for an account under nickname, and the client online to it: the account, the proxy and its connection.</summary>
        static Process Online(string nickname, out int port)
        {
            TableTests.LoadTables();
            NetworkTests.RegisterSchemas();
            Process server = NetworkTests.StartServer(nickname, out port);
            BinaryProperty.gameServer = "127.0.0.1:" + port;
            MonoSingletonUndyingPassive<GPManager>.CREATE();
            if (null == RALNEZO.Content.Instance.MyAccount.Inst)
                new RALNEZO.Content.Instance.MyAccount();
            MonoSingletonUndyingPassive<RALNEZO.Network.Proxy>.CREATE();
            MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.KeepConnection = true;
            return server;
        }

        /// <summary>
        /// A "Packet." line of the settings file names packets to watch: behind the licence check a
        /// PacketAlarm logs each of them, sent or received, and no other packet.
        /// </summary>
        [Fact]
        public void PacketLineOfTheSettingsLogsThatPacketOnly()
        {
            string root = Path.Combine(Path.GetTempPath(), "cdn-alarm-" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(root, "Binary", "1.0.0", "Android", "BinaryProperty.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, Cryptography.AESEncrypt256(File.ReadAllText(Path.Combine(StartTests.CdnFolder(), "BinaryProperty.plain.txt")) + "Packet.UserInfo\n"));
            var alarms = new System.Collections.Generic.List<string>();
            Process server = null;
            try
            {
                using (var cdn = new SettingsTests.Cdn(root))
                    SettingsTests.RunSettingsStep(cdn.port);
                Assert.Equal(new[] { "userinfo" }, DevSetup.Inst.packetAlarms);
                // As Launcher does once the licence is confirmed.
                if (DevSetup.Inst.packetAlarms.Count != 0)
                    new GameObject("PacketAlarm").AddComponent<PacketAlarm>();
                int port;
                server = Online("Racer", out port);
                Application.RegisterLogCallback((text, trace, type) => { int at = text.IndexOf("PacketAlarm ["); if (at >= 0) alarms.Add(text.Substring(at, text.IndexOf(']', at) + 1 - at)); });

                RALNEZO.Network.Proxy.Send(ListCarReq.Instance());
                RALNEZO.Network.Proxy.Send(UserInfoReq.Instance());
                Assert.True(NetworkTests.Run(() => 2 == alarms.Count, 2000));
                EngineLoop.Step(5);

                Assert.Equal(new[] { "PacketAlarm [RALNEZO.UserInfoReq]", "PacketAlarm [RALNEZO.UserInfoRes]" }, alarms);
                Assert.Empty(EngineLoop.Exceptions);
            }
            finally
            {
                Application.RegisterLogCallback(null);
                DevSetup.Inst.packetAlarms.Clear();
                server?.Kill();
                server?.WaitForExit();
                Directory.Delete(root, true);
                EngineLoop.Reset();
            }
        }

        class RateData : EventManager.IHandler
        {
            public readonly System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
            public void OnEvent(IEvent iEvent)
            {
                if (iEvent is GetDataRes get && "RateUs" == get.datatag) seen.Add("get:" + get.datavalue);
                else if (iEvent is SetDataRes set && set.trigger is SetDataReq req && "RateUs" == req.datatag) seen.Add("set:" + req.datavalue);
            }
        }

        /// <summary>
        /// The settings file names the stage after which the player is asked to rate the game: its
        /// EndStageRes from the server, then the attendance step closing in the lobby, opens the rate dialog
        /// (the test calls RateUs.TryOpen as the lobby main does when it shows).
        /// </summary>
        [Fact]
        public void RateUsOpensAfterItsStageIsCleared()
        {
            // The settings step reads the CDN stand-in's file, which names the stage.
            using (var cdn = new SettingsTests.Cdn(StartTests.CdnFolder()))
                SettingsTests.RunSettingsStep(cdn.port);
            // As a fresh start has it: an earlier test's lobby main put one up (the settings name the stage), which the
            // engine's reset took away without its DestroyRate: its count and its handlers go.
            typeof(RateUs).GetField("allocCount", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, 0);
            foreach (var list in ((System.Collections.Generic.Dictionary<Type, System.Collections.Generic.List<RALNEZO.EventManager.IHandler>>)typeof(RALNEZO.EventManager)
                .GetField("handlers", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Singleton<RALNEZO.EventManager>.Inst)).Values)
                list.RemoveAll(h => h is RateUs);
            int port;
            Process server = Online("Racer", out port);
            AndroidRateUsPopUp.Last = null;
            var data = new RateData();
            GetDataRes.Register(data);
            SetDataRes.Register(data);
            try
            {
                // A player who has played: the account's character and car, as the login asks for them.
                LoginTests.HasPlayed(port);
                RALNEZO.Network.Proxy.Send(ListCharacterReq.Instance());
                RALNEZO.Network.Proxy.Send(UserInfoReq.Instance());
                Assert.True(NetworkTests.Run(() => null != RALNEZO.Content.Instance.MyAccount.Inst.character, 2000));
                RateUs.TryOpen();
                Assert.True(NetworkTests.Run(() => 1 == data.seen.Count, 2000));
                Assert.Equal("get:", data.seen[0]);

                // The race on mi_kr_seoul_01, as the equipment screen's Start sets it; its end, as GameResultPanel sends it.
                var race = RALNEZO.GameMode.StoryMode.Create();
                race.StageInst = new RALNEZO.Content.Instance.NormalStage("mi_kr_seoul_01");
                MonoSingletonUndyingPassive<IngameAttb>.CREATE();
                MonoSingletonUndyingPassive<IngameAttb>.INST.CurrentMode = race;
                EndStageReq end = EndStageReq.Instance();
                end.id = "mi_kr_seoul_01";
                RALNEZO.Network.Proxy.Send(end);
                Assert.True(NetworkTests.Run(() => 2 == data.seen.Count, 2000));
                Assert.Equal("set:Satisfied", data.seen[1]);
                Assert.Null(AndroidRateUsPopUp.Last);

                // Back in the lobby, the notice closed and the attendance of the day already given.
                NoticeUIManager.isClosed = true;
                RALNEZO.Content.Instance.MyAccount.Inst.AttendBook.IsAttendStreakRewarded = true;
                AttendUIManager.TryOpen();

                Assert.NotNull(AndroidRateUsPopUp.Last);
                Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create("If_you_enjoy_using_DriftCity").ToString(), AndroidRateUsPopUp.Last.message);

                // Rated: once the server holds it, the reward is marked and RateUs goes.
                AndroidRateUsPopUp.Last.Press(AndroidDialogResult.RATED);
                Assert.True(NetworkTests.Run(() => 4 == data.seen.Count, 2000));
                Assert.Equal(new[] { "set:Rated", "set:Rewarded" }, data.seen.GetRange(2, 2));
                Assert.Null(GameObject.Find("RateUs"));
                Assert.Empty(EngineLoop.Exceptions);
            }
            finally
            {
                GetDataRes.Unregister(data);
                SetDataRes.Unregister(data);
                BinaryProperty.Remove("RateAfterThisStage");
                server.Kill();
                server.WaitForExit();
                EngineLoop.Reset();
            }
        }

        /// <summary>Turning push off in the options view stores it, sends an empty device id, and the server then holds an empty one.</summary>
        [Fact]
        public void PushOffStoresItAndClearsTheServersDeviceId()
        {
            DCPanel panel = OpenOptions();
            int port;
            Process server = Online("Pusher", out port);
            var answers = new DataAnswers();
            GetDataRes.Register(answers);
            SendPacketEvent.Register(answers);
            try
            {
                MonoSingletonUndyingPassive<PushNotifyManager>.CREATE();
                Assert.True(Child(panel, "PushNotify/Check").activeSelf);

                Assert.True(UICamera.Click(Child(panel, "PushNotify")));

                Assert.Equal((int)PushNotifyOption.None, PlayerPrefs.GetInt("PushNotify", 1));
                Assert.False(Child(panel, "PushNotify/Check").activeSelf);
                Assert.True(NetworkTests.Run(() => null != answers.sentValue, 2000));
                Assert.Equal("", answers.sentValue);
                GetDataReq get = GetDataReq.Instance();
                get.datatag = "gcm_deviceid";
                RALNEZO.Network.Proxy.Send(get);
                Assert.True(NetworkTests.Run(() => null != answers.last, 2000));
                Assert.Equal("", answers.last);

                // Turned on again: the device, registered, has an id, which the server then holds.
                answers.sentValue = null;
                answers.last = null;
                Assert.True(UICamera.Click(Child(panel, "PushNotify")));
                Assert.True(Child(panel, "PushNotify/Check").activeSelf);
                Assert.True(NetworkTests.Run(() => !string.IsNullOrEmpty(answers.sentValue), 2000));
                Assert.Equal(GoogleCloudMessageService.instance.registrationId, answers.sentValue);
                get = GetDataReq.Instance();
                get.datatag = "gcm_deviceid";
                RALNEZO.Network.Proxy.Send(get);
                Assert.True(NetworkTests.Run(() => null != answers.last, 2000));
                Assert.Equal(answers.sentValue, answers.last);
            }
            finally
            {
                GetDataRes.Unregister(answers);
                SendPacketEvent.Unregister(answers);
                server.Kill();
                server.WaitForExit();
                EngineLoop.Reset();
            }
        }
    }
}
