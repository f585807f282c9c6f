using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;
using RALNEZO;
using RALNEZO.Content.Instance;
using RALNEZO.UI.Lobby.Stage.Equipment;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class MissionTests
    {
        // Frames until done, for up to the given count and at least ten seconds (the stand-in answers between frames).
        static bool Run(Func<bool> done, int frames = 400)
        {
            var clock = Stopwatch.StartNew();
            for (int i = 0; (i < frames || clock.ElapsedMilliseconds < 10000) && !done(); i++)
            {
                EngineLoop.Step();
                System.Threading.Thread.Sleep(15);
            }
            return done();
        }

        /// <summary>
        /// The lobby as the code leaves it after login: tables, account, the network proxy with its
        /// receivers and manager connected to the stand-in, the loaders and LobbyUIRoot; then the
        /// main mission list that SendUserInfoPacket asks for at login.
        /// </summary>
        static void Lobby(int port, bool views = true)
        {
            TableTests.LoadTables();
            new GameObject("Parser").AddComponent<RALNEZO.Network.PacketSchema.Parser>();
            MonoSingletonUndyingPassive<GPManager>.CREATE();
            new MyAccount();
            BinaryProperty.gameServer = "127.0.0.1:" + port;
            MonoSingletonUndyingPassive<RALNEZO.Network.Proxy>.CREATE();
            LoadingCon.CREATE();
            MonoSingletonUndyingPassive<PopupPrefabLoader>.CREATE();
            MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();
            LoginTests.LobbyRootAlone();
            if (views)
                LoginTests.LobbyViews();
            EngineLoop.Step();
            NetworkTests.Connect();

            // The account first, as the login asks for it, then the list (answered in that order); the bag
            // of an earlier test is dropped, so the wait is for this answer.
            new RALNEZO.Content.Instance.Bag.Mission();
            RALNEZO.Network.Proxy.Send(UserInfoReq.Instance(), false);
            RALNEZO.Network.Proxy.Send(ListMainMissionReq.Instance());
            Assert.True(Run(() => null != RALNEZO.Content.Instance.Bag.Mission.Inst.Get("mis_combo")));
        }

        static void Press(Define.LobbyAction action, int extraData)
        {
            LoginTests.Tap(action, extraData);
        }

        static MissionWidget[] Shown(SubPanel panel)
        {
            return panel.GetComponentsInChildren<MissionWidget>(true).Where(w => w.gameObject.activeSelf && null != w.CurMission).ToArray();
        }

        static MessageBox[] Boxes()
        {
            return UnityEngine.Object.FindObjectsOfType(typeof(MessageBox)).Cast<MessageBox>().ToArray();
        }

        /// <summary>Runs body against a game-server stand-in of its own, then stops it and resets the engine.</summary>
        static void WithServer(Action<Process, int> body)
        {
            int port;
            using (Process server = NetworkTests.StartServer("Tester", out port))
            {
                try
                {
                    body(server, port);
                }
                finally
                {
                    server.Kill();
                    EngineLoop.Reset();
                }
            }
        }

        static MissionWidget OpenMainTab()
        {
            Press(Define.LobbyAction.AchieveOpen, 1);
            Assert.True(Run(() => SubPanel.Current is MainMissionPanel && Shown(SubPanel.Current).Length > 0));
            return Shown(SubPanel.Current).Single(w => w.CurMission.stock.ID == "mis_getcar");
        }

        [Fact]
        public void AchieveOpenShowsTheDailyTabAndItsMainButtonTheMainTab()
        {
            EngineLoop.Reset();
            WithServer((server, port) =>
            {
                Lobby(port);
                Press(Define.LobbyAction.AchieveOpen, 0);
                Assert.True(Run(() => SubPanel.Current is DailyMissionPanel && 2 == Shown(SubPanel.Current).Length));
                Assert.IsType<AchieveUIManager>(DCPanel.Current);
                var toggles = DCPanel.Current.GetComponent<AchieveToggleButton>();
                Assert.True(Run(() => toggles.dailyMission.value));
                Assert.Equal(new[] { "1/3", "1200/5000" }, Shown(SubPanel.Current).Select(w => w.progressLabel.text).OrderBy(t => t).ToArray());

                // The server lists a main mission not yet begun (its kind has no progress): that kind is left out.
                server.StandardInput.WriteLine("push ListMainMissionRes {\"missions\":[{\"missionid\":\"mis_tryhuv\",\"curvalue\":0,\"endvalue\":3,\"rewarded\":0}]}");
                Assert.True(Run(() => null != RALNEZO.Content.Instance.Bag.Mission.Inst.Get("mis_tryhuv")));

                // The main-mission button of the panel.
                GameObject main = DCPanel.Current.transform.Find("Main").gameObject;
                Assert.True(UICamera.Click(main));
                Assert.True(Run(() => SubPanel.Current is MainMissionPanel && toggles.mainMission.value && !toggles.dailyMission.value));
                Assert.Contains(Shown(SubPanel.Current), w => w.CurMission.stock.ID == "mis_getcar");
                Assert.Equal(new[] { "mis_combo", "mis_getcar" }, Shown(SubPanel.Current).Select(w => w.CurMission.stock.ID).OrderBy(id => id));
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        [Fact]
        public void APushedProgressAdvancesADailyMission()
        {
            EngineLoop.Reset();
            WithServer((server, port) =>
            {
                Lobby(port);
                Press(Define.LobbyAction.AchieveOpen, 0);
                Assert.True(Run(() => SubPanel.Current is DailyMissionPanel && 2 == Shown(SubPanel.Current).Length));

                // The server tells of a daily mission's progress (NotifyEventType.DailyMission).
                server.StandardInput.WriteLine("push NotifyEventRes {\"eventtype\":1,\"sparam\":\"mis_daily_play_001\",\"nparam\":2}");
                Assert.True(Run(() => 2 == RALNEZO.Content.Instance.Bag.Mission.Inst.Get("mis_daily_play_001").stock.curValue));

                // Shown the next time the panel lists them.
                Assert.True(UICamera.Click(DCPanel.Current.transform.Find("Close").gameObject));
                Assert.True(Run(() => null == DCPanel.Current));
                Press(Define.LobbyAction.AchieveOpen, 0);
                Assert.True(Run(() => SubPanel.Current is DailyMissionPanel && Shown(SubPanel.Current).Any(w => "2/3" == w.progressLabel.text)));
                Assert.Contains(Shown(SubPanel.Current), w => "1200/5000" == w.progressLabel.text);
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        [Fact]
        public void APushedAttendanceStreakOfThreeOpensTheWindowOnce()
        {
            EngineLoop.Reset();
            WithServer((server, port) =>
            {
                Singleton<TutorialProcess>.Inst.OnDestroy();
                Lobby(port, false);
                NoticeUIManager.isClosed = true;
                MonoSingletonUndyingPassive<ETCUIRoot>.CREATE();
                // As Launcher creates it and SendUserInfoPacket asks at login.
                GMSettingListener gm = MonoSingletonUndyingPassive<GMSettingListener>.CREATE();
                gm.ReqAttendRewardList();
                GMSettingListener.GMValues seventh;
                Assert.True(Run(() => gm.Get("attendance_streak_7_reward", out seventh)));

                server.StandardInput.WriteLine("push NotifyEventRes {\"eventtype\":4,\"sparam\":\"attendance\",\"nparam\":3}");
                Assert.True(Run(() => 3 == MyAccount.Inst.AttendBook.AttendStreakCount));

                // The lobby's views come up (as the lobby root's Start puts them up).
                LoginTests.LobbyViews();
                Assert.True(Run(() => null != AttendUIManager.Inst && AttendUIManager.Inst.gameObject.activeInHierarchy));
                EngineLoop.Step();                                          // its Start
                AttendUIManager window = AttendUIManager.Inst;
                Func<int, UISprite> check = i => window.dailyCheckers[i].GetComponent<UISprite>();
                Assert.Equal(new[] { 1f, 1f }, new[] { check(1).alpha, check(2).alpha });
                Assert.True(window.dailyCheckers[3].GetComponent<TweenScale>().enabled);
                Assert.Equal(0f, check(4).alpha);
                Assert.Equal("02BigIcon_Mito", window.rewardSlots[2].sprite.spriteName);
                Assert.Equal("MITO", window.rewardSlots[2].rewardName.text);
                // Its one button is the one AttendUIManager handles.
                Assert.Equal(new[] { window.yesButton }, window.GetComponentsInChildren<BoxCollider>().Select(c => c.gameObject));

                Assert.True(UICamera.Click(window.yesButton));
                Assert.True(Run(() => null == AttendUIManager.Inst));
                Assert.True(MyAccount.Inst.AttendBook.IsAttendStreakRewarded);

                // A panel closes and the lobby main shows again: no second window.
                Press(Define.LobbyAction.OptionOpen, 0);
                Assert.True(Run(() => null != DCPanel.Current && DCPanel.Current.OpenDone));
                Assert.True(UICamera.Click(DCPanel.Current.transform.Find("Close").gameObject));
                for (int i = 0; i < 20; i++) EngineLoop.Step();
                Assert.Null(AttendUIManager.Inst);
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        [Fact]
        public void AStagesScoreQuestShowsItsTextAndARunThatDoesItTheSuccessBoard()
        {
            // A new run's first account, which alone gets the ability container that the race reads.
            RALNEZO.Content.Instance.Bag.Item.Inst = null;
            MyAccount.Inst = null;
            RaceJobTests.InTheLobby(server =>
            {
                // The account has cleared mi_kr_seoul_01 (a run of it told the stand-in on a client of its
                // own: EndStageReq, 215), which opens stage_002: quest_score_5000, then quest_coin_20.
                int port = int.Parse(BinaryProperty.gameServer.Split(':')[1]);
                // An earlier test's login left its OpenLoginUI listening, and this login's answers opened it:
                // it would go on to WaitNickname at the next scene load. It stops listening.
                SceneLoadCompleted.Unregister(RALNEZO.FSM.UCB.OpenLoginUI.Inst);
                Ask(port, "{\"type\":215,\"context\":1,\"id\":\"mi_kr_seoul_01\",\"result\":{\"questsuccess\":1,\"point\":0,\"distance\":0}}");
                RALNEZO.Network.Proxy.Send(ListStageReq.Instance(), false);
                Assert.True(NetworkTests.Run(() => !RALNEZO.Content.Instance.Bag.NormalStage.Inst.Get("stage_002").IsLocked(), 100));

                PlayerStock stock = RaceJobTests.StartRace("stage_002", screen =>
                {
                    Transform quest = screen.mission.transform.Find("Quest0");
                    Assert.Equal("Score 5000 points", quest.Find("Desc").GetComponent<UILabel>().text);
                    Assert.Equal("quest_score", quest.Find("Image").GetComponent<UISprite>().spriteName);
                    Assert.False(quest.Find("Clear").gameObject.activeSelf);
                });
                // The run's points and coins as a run that did both quests leaves them (a short test
                // run does not drive 5000 m).
                GameRecord.Inst.score = 5000;
                GameRecord.Inst.coin = 20;
                var sent = new RaceJobTests.Sent();
                SendPacketEvent.Register(sent);
                EndStageReq req = null;
                try
                {
                    stock.CurMainFuel = 1f;
                    stock.drive = true;
                    Assert.True(EngineLoop.RunUntil(() => null != (req = sent.requests.OfType<EndStageReq>().FirstOrDefault()), 1200));
                }
                finally
                {
                    SendPacketEvent.Unregister(sent);
                }
                Assert.Equal(1, req.result.questsuccess);

                // The stand-in's EndStageRes: the mission board's success.
                var board = (MissionBoard)GameResultPanel.Inst.mission;
                Assert.True(NetworkTests.Run(() => board.succeed.activeInHierarchy, 300), string.Join("\n", EngineLoop.Exceptions));
                Assert.False(board.failed.activeSelf);
                Assert.Equal(Define.StageState.Cleared, RALNEZO.Content.Helper.StageHelper.State(RALNEZO.Content.Instance.Bag.NormalStage.Inst.Get("stage_002")));
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        /// <summary>One request to the stand-in on a client of its own; its answer.</summary>
        internal static JObject Ask(int port, string line)
        {
            using (var other = new TcpClient("127.0.0.1", port))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(line + "\n");
                other.GetStream().Write(bytes, 0, bytes.Length);
                return JObject.Parse(new StreamReader(other.GetStream()).ReadLine());
            }
        }

        static string Stored(int port, string tag)
        {
            return (string)Ask(port, "{\"type\":423,\"context\":1,\"datatag\":\"" + tag + "\"}")["datavalue"];
        }

        /// <summary>The lobby's views come up (as the lobby root's Start puts them up), with the notice closed and the ETC root for the tutorial.</summary>
        static void LobbyMainUp()
        {
            NoticeUIManager.isClosed = true;
            MonoSingletonUndyingPassive<GMSettingListener>.CREATE();
            MonoSingletonUndyingPassive<ETCUIRoot>.CREATE();
            LoginTests.LobbyViews();
        }

        [Fact]
        public void WithACarAndADriverOwnedTheTutorialTalksThroughItsBuyStepsAndSavesTheFirstStageStep()
        {
            EngineLoop.Reset();
            Singleton<TutorialProcess>.Inst.OnDestroy();
            try
            {
                WithServer((server, port) =>
                {
                    LoginTests.HasPlayed(port);
                    Lobby(port, false);
                    // The lists SendUserInfoPacket asks for at login.
                    RALNEZO.Network.Proxy.Send(ListCarReq.Instance(), false);
                    RALNEZO.Network.Proxy.Send(ListCharacterReq.Instance(), false);
                    Assert.True(Run(() => 0 < RALNEZO.Content.Instance.Bag.Vehicle.Inst.Count && null != RALNEZO.Content.Instance.Bag.Character.Inst.Get("Miki")));
                    LobbyMainUp();
                    Assert.True(Run(() => null != AttendUIManager.Inst && Singleton<TutorialProcess>.Inst.IsLoaded));
                    EngineLoop.Step();
                    Assert.True(UICamera.Click(AttendUIManager.Inst.yesButton));
                    Assert.True(Run(() => null != NPCDialog.Inst && NPCDialog.Inst.gameObject.activeInHierarchy));
                    Assert.True(UICamera.Click(NPCDialog.Inst.closeButton));

                    // BuyFirstCar and BuyFirstCharacter, with both owned: each says so, and its close moves on.
                    Assert.True(Run(() => "tutorial_002" == Singleton<TutorialProcess>.Inst.ID && NPCDialog.Inst.gameObject.activeInHierarchy));
                    Assert.Equal("You has a Vehicle. Start next step...", NPCDialog.Inst.contentLabel.text);
                    Assert.True(UICamera.Click(NPCDialog.Inst.closeButton));
                    Assert.True(Run(() => "tutorial_003" == Singleton<TutorialProcess>.Inst.ID && NPCDialog.Inst.gameObject.activeInHierarchy));
                    Assert.Equal("You has a Character. Start next step...", NPCDialog.Inst.contentLabel.text);
                    Assert.True(UICamera.Click(NPCDialog.Inst.closeButton));

                    // tutorial_003 is a check point: the next step, StartFirstStage, is stored, with the car and driver found.
                    Assert.True(Run(() => "tutorial_004" == Singleton<TutorialProcess>.Inst.ID && Singleton<TutorialProcess>.Inst.CanIStart));
                    Assert.Equal("tutorial_004", Stored(port, "TutorialID"));
                    Assert.StartsWith("tutorial_002:", Stored(port, "TutorialData"));
                    Assert.Contains("tutorial_003:Miki,;", Stored(port, "TutorialData"));
                    Assert.Empty(EngineLoop.Exceptions);
                });
            }
            finally
            {
            Singleton<TutorialProcess>.Inst.OnDestroy();
            // StartFirstStage's practice track lives in the process-wide DevSetup.
            DevSetup.Inst.dev.debug.scheduledCell = false;
            DevSetup.Inst.dev.debug.trackList = null;
            }
        }

        /// <summary>Presses the yes button of the popup that the press opens.</summary>
        static void Confirm(GameObject button)
        {
            Assert.True(UICamera.Click(button));
            Assert.True(Run(() => null != DCPopup.Inst && DCPopup.Inst.gameObject.activeInHierarchy && 100 == DCPopup.Inst.Panel.depth, 60));
            Assert.True(UICamera.Click(DCPopup.Inst.yesButton));
        }

        /// <summary>Presses the one button of the message box that shows that text.</summary>
        static void Ok(string key)
        {
            string text = RALNEZO.Content.Flyweight.Localize.POOL.Create(key).ToString();
            MessageBox box = null;
            Assert.True(Run(() => null != (box = Boxes().FirstOrDefault(b => b.gameObject.activeInHierarchy && text == b.lblContent.text)), 100));
            Assert.True(UICamera.Click(box.noButton));
        }

        [Fact]
        public void AFreshAccountsTutorialBuysTheFirstCarAndDriverThenHighlightsPlay()
        {
            EngineLoop.Reset();
            Singleton<TutorialProcess>.Inst.OnDestroy();
            // A new run's first account (no car or driver from an earlier test's), with the ability container its race reads.
            RALNEZO.Content.Instance.Bag.Item.Inst = null;
            try
            {
                WithServer((server, port) =>
                {
                    Lobby(port, false);
                    NoticeUIManager.isClosed = true;
                    MonoSingletonUndyingPassive<GMSettingListener>.CREATE();
                    MonoSingletonUndyingPassive<ETCUIRoot>.CREATE();
                    // The lobby's views, its main view with its Play button.
                    LoginTests.LobbyViews();
                    Transform lobby = LobbyUIRoot.Inst.transform.Find("LobbyMain.prefab");
                    Transform play = lobby.Find("Play");
                    Assert.True(Run(() => null != AttendUIManager.Inst && Singleton<TutorialProcess>.Inst.IsLoaded));
                    EngineLoop.Step();

                    // The attendance window closes: the first step talks; closing it stores the next step.
                    Assert.True(UICamera.Click(AttendUIManager.Inst.yesButton));
                    RALNEZO.Content.Flyweight.Tutorial first = RALNEZO.Content.Flyweight.Tutorial.POOL.GetFirst();
                    Assert.True(Run(() => null != NPCDialog.Inst && NPCDialog.Inst.gameObject.activeInHierarchy));
                    Assert.Equal(first.npc, NPCDialog.Inst.npcImage.spriteName);
                    Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create("tutorial_001_talk").ToString(), NPCDialog.Inst.contentLabel.text);
                    Assert.NotEqual("tutorial_001_talk", NPCDialog.Inst.contentLabel.text);
                    Assert.True(UICamera.Click(NPCDialog.Inst.closeButton));
                    Assert.True(Run(() => "tutorial_002" == Singleton<TutorialProcess>.Inst.ID && Singleton<TutorialProcess>.Inst.CanIStart));
                    Assert.Equal("tutorial_002", Stored(port, "TutorialID"));
                    // While the tutorial runs, the lobby's car is dimmed and takes no tap.
                    Transform car = lobby.Find("GarageView");
                    Assert.False(UICamera.Click(car.gameObject));
                    Assert.Equal(0.7f, car.GetComponent<UITexture>().alpha, 3);

                    // BuyFirstCar: the shop's first car, free, and getting into it; the step lifts the lobby's shop button, then the shop's car tab.
                    Transform tab = null;
                    Assert.True(Run(() => null != (tab = TutorialManager.Inst.Holder.Find("Shop")), 60));
                    Assert.True(UICamera.Click(tab.gameObject));
                    Assert.True(Run(() => null != DCPanel.Current && null != (tab = TutorialManager.Inst.Holder.Find("VehiclesTab")), 60));
                    Assert.True(UICamera.Click(tab.gameObject));
                    Assert.True(Run(() => SubPanel.Current is ShopVehiclePage && SubPanel.Current.IsVisible, 60));
                    EngineLoop.Step(3);
                    ShopVehicleKey key = SubPanel.Current.GetComponentsInChildren<ShopVehicleKey>().First(k => null != k.Vehicle && "vivace" == k.Vehicle.ID);
                    Assert.True(UICamera.Click(key.gameObject));
                    Confirm(SubPanel.Current.transform.Find("BuyButton").gameObject);
                    Ok("Riding_on_the_car");
                    Assert.True(Run(() => "tutorial_003" == Singleton<TutorialProcess>.Inst.ID && Singleton<TutorialProcess>.Inst.CanIStart));

                    // BuyFirstCharacter: the first driver, free, and driving with her; the car tab is back, the driver tab lifted.
                    Assert.True(Run(() => tab.parent == DCPanel.Current.transform));
                    Assert.True(Run(() => null != (tab = TutorialManager.Inst.Holder.Find("CharactersTab"))));
                    Assert.True(UICamera.Click(tab.gameObject));
                    Assert.True(Run(() => SubPanel.Current is ShopCharacterPage && SubPanel.Current.IsVisible, 60));
                    EngineLoop.Step(3);
                    var page = (ShopCharacterPage)SubPanel.Current;
                    for (int i = 0; i < 5 && "Miki" != page.Shown.ID; i++)
                        Assert.True(UICamera.Click(page.transform.Find("Next").gameObject));
                    Assert.Equal("Miki", page.Shown.ID);
                    Confirm(SubPanel.Current.transform.Find("BuyButton").gameObject);
                    Ok("Character_selected");
                    Assert.True(UICamera.Click(DCPanel.Current.transform.Find("Close").gameObject));

                    // tutorial_003 is a check point: StartFirstStage is stored, and its element lifts the lobby's Play button.
                    Assert.True(Run(() => "tutorial_004" == Singleton<TutorialProcess>.Inst.ID && play.parent == TutorialManager.Inst.Holder));
                    Assert.Equal("tutorial_004", Stored(port, "TutorialID"));
                    // The step lends its test car (gid 1), keeping the account's own; a return to the lobby's main view does not run it again.
                    Assert.Equal(1, RALNEZO.Content.Instance.MyAccount.Inst.vehicle.stock.GID);
                    Press(Define.LobbyAction.OptionOpen, 0);
                    Assert.True(Run(() => null != DCPanel.Current && DCPanel.Current.OpenDone));
                    Assert.True(UICamera.Click(DCPanel.Current.transform.Find("Close").gameObject));
                    EngineLoop.Step(3);
                    Assert.NotEqual(1, Singleton<TutorialProcess>.Inst.AccountVehicle.stock.GID);

                    // Pressed, Play ends its step (the booster's step stored) and opens the stages.
                    var sent = new RaceJobTests.Sent();
                    SendPacketEvent.Register(sent);
                    try
                    {
                        Assert.True(UICamera.Click(play.gameObject));
                        Assert.True(Run(() => "tutorial_005" == Singleton<TutorialProcess>.Inst.ID && play.parent == lobby && null == play.GetComponent<UITutorialElement>()));
                        Assert.True(Run(() => null != DCPanel.Current && null != DCPanel.Current.transform.Find("World"), 60));
                    }
                    finally
                    {
                        SendPacketEvent.Unregister(sent);
                    }
                    SetDataReq save = sent.requests.OfType<SetDataReq>().Single();
                    Assert.Equal(new[] { "TutorialID", "tutorial_005" }, new[] { save.datatag, save.datavalue });

                    // The first race, on the lent car: the lifted booster button ends its step, the boost's end the next; the run
                    // ends (fuel out, then retry), and back in the lobby the tutorial is over, the player on their own car.
                    long own = Singleton<TutorialProcess>.Inst.AccountVehicle.stock.GID;
                    MonoSingletonUndyingPassive<StageMoveState>.CREATE();
                    MonoSingletonUndyingPassive<IngameAttb>.CREATE();
                    MonoSingletonUndyingPassive<GameModeManager>.CREATE();
                    global::Player.Scenes.PutUp("");
                    RALNEZO.Network.Proxy.Send(ListStageReq.Instance(), false);
                    RALNEZO.Network.Proxy.Send(UserInfoReq.Instance(), false);
                    Assert.True(Run(() => null != RALNEZO.Content.Instance.Bag.NormalStage.Inst.Get("mi_kr_seoul_01") && 0 < RALNEZO.Content.Instance.MyAccount.Inst.stock.stamina));
                    PlayerStock stock = RaceJobTests.StartRace(panel: DCPanel.Current);
                    BoosterButton booster = null;
                    Assert.True(Run(() => null != (booster = UnityEngine.Object.FindObjectOfType<BoosterButton>()) && booster.transform.parent == TutorialManager.Inst.Holder, 600));
                    Assert.True(UICamera.Click(booster.gameObject));
                    Assert.True(Run(() => "tutorial_007" == Singleton<TutorialProcess>.Inst.ID, 1200));
                    stock.CurMainFuel = 3f;
                    Assert.True(Run(() => null != GameResultPanel.Inst && GameResultPanel.Inst.tryButton.activeSelf, 2400), string.Join("\n", EngineLoop.Exceptions));
                    Assert.True(UICamera.Click(GameResultPanel.Inst.tryButton));
                    Assert.True(Run(() => Singleton<TutorialProcess>.Inst.IsFinish, 600));
                    Assert.Equal(own, RALNEZO.Content.Instance.MyAccount.Inst.vehicle.stock.GID);
                    Assert.Empty(EngineLoop.Exceptions);
                });
            }
            finally
            {
            Singleton<TutorialProcess>.Inst.OnDestroy();
            DevSetup.Inst.dev.debug.scheduledCell = false;
            DevSetup.Inst.dev.debug.trackList = null;
            }
        }

        class Finished : EventManager.IHandler
        {
            public int count;
            public void OnEvent(IEvent iEvent) { count++; }
        }

        [Fact]
        public void ATutorialSavedAtItsLastStepRaisesFinishTutorial()
        {
            EngineLoop.Reset();
            Singleton<TutorialProcess>.Inst.OnDestroy();
            var finished = new Finished();
            FinishTutorial.Register(finished);
            try
            {
                WithServer((server, port) =>
                {
                    // A past session ended the tutorial: its last step (no next) saved its own ID.
                    Ask(port, "{\"type\":421,\"context\":1,\"datatag\":\"TutorialID\",\"datavalue\":\"tutorial_007\"}");

                    Lobby(port, false);
                    Assert.Null(RALNEZO.Content.Flyweight.Tutorial.POOL.Get("tutorial_007").next);
                    LobbyMainUp();
                    Assert.True(Run(() => 1 == finished.count && Singleton<TutorialProcess>.Inst.IsLoaded));
                    Assert.True(Singleton<TutorialProcess>.Inst.IsFinish);
                    // The lobby's car, not dimmed with the tutorial over.
                    Transform car = LobbyUIRoot.Inst.transform.Find("LobbyMain.prefab/GarageView");
                    Assert.Equal(1f, car.GetComponent<UITexture>().alpha, 3);
                    // Its tap boosts for three seconds; a tap meanwhile does not boost again.
                    var boosts = new Finished();
                    var ends = new Finished();
                    BoostStart.Register(boosts);
                    BoostEnd.Register(ends);
                    try
                    {
                        Assert.True(UICamera.Click(car.gameObject));
                        Assert.True(UICamera.Click(car.gameObject));
                        Assert.Equal(1, boosts.count);
                        Assert.True(Run(() => 1 == ends.count));
                    }
                    finally
                    {
                        BoostStart.Unregister(boosts);
                        BoostEnd.Unregister(ends);
                    }

                    // No talk when the attendance window closes.
                    EngineLoop.Step();
                    Assert.True(UICamera.Click(AttendUIManager.Inst.yesButton));
                    for (int i = 0; i < 20; i++) EngineLoop.Step();
                    Assert.False(NPCDialog.Inst.gameObject.activeInHierarchy);
                    Assert.Empty(EngineLoop.Exceptions);
                });
            }
            finally
            {
            FinishTutorial.Unregister(finished);
            Singleton<TutorialProcess>.Inst.OnDestroy();
            }
        }

        [Fact]
        public void ClaimingAClearedMainMissionAddsItsMitoAndHidesItsButton()
        {
            EngineLoop.Reset();
            WithServer((server, port) =>
            {
                Lobby(port);
                long mito = MyAccount.Inst.stock.mito;
                MissionWidget widget = OpenMainTab();
                Assert.True(widget.rewardButton.gameObject.activeSelf);

                int boxes = MessageBox.Count;
                Assert.True(UICamera.Click(widget.rewardButton.gameObject));
                MessageBox confirm = Boxes().Last();
                Assert.Equal(boxes + 1, MessageBox.Count);
                Assert.True(UICamera.Click(confirm.yesButton));
                Assert.True(Run(() => mito + 1000 == MyAccount.Inst.stock.mito), "mito " + mito + " then " + MyAccount.Inst.stock.mito + ", rewarded " + RALNEZO.Content.Instance.Bag.Mission.Inst.Get("mis_getcar").stock.isGetReward + ", boxes " + boxes + " then " + MessageBox.Count + "\n" + string.Join("\n", EngineLoop.Exceptions));

                Assert.True(RALNEZO.Content.Instance.Bag.Mission.Inst.Get("mis_getcar").stock.isGetReward);
                Assert.DoesNotContain(Shown(SubPanel.Current), w => w.CurMission.stock.ID == "mis_getcar" && w.rewardButton.gameObject.activeSelf);

                // The next login's list still has it rewarded.
                new RALNEZO.Content.Instance.Bag.Mission();
                RALNEZO.Network.Proxy.Send(ListMainMissionReq.Instance());
                Assert.True(Run(() => null != RALNEZO.Content.Instance.Bag.Mission.Inst.Get("mis_getcar")));
                Assert.True(RALNEZO.Content.Instance.Bag.Mission.Inst.Get("mis_getcar").stock.isGetReward);
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        [Fact]
        public void AClaimTheServerRefusesShowsItsResultAndKeepsMito()
        {
            EngineLoop.Reset();
            WithServer((server, port) =>
            {
                Lobby(port);
                long mito = MyAccount.Inst.stock.mito;
                MissionWidget widget = OpenMainTab();

                // The reward is taken meanwhile on another device.
                Assert.Equal(0, (int)Ask(port, "{\"type\":255,\"context\":1,\"missionid\":\"mis_getcar\"}")["errorcode"]);

                int boxes = MessageBox.Count;
                Assert.True(UICamera.Click(widget.rewardButton.gameObject));
                Assert.True(UICamera.Click(Boxes().Last().yesButton));
                // The text of the code's AlreadyGotRewardMission result (45 in Table/Server/PacketError), in the language set.
                string text = RALNEZO.Content.Flyweight.PacketResult.POOL.Create(45, PacketResultConsts.AlreadyGotRewardMission).ToString();
                Assert.True(Run(() => Boxes().Any(b => b.lblContent.text == text)));
                MessageBox error = Boxes().First(b => b.lblContent.text == text);
                Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create("NetError").ToString(), error.lblTitle.text);
                Assert.Equal(mito, MyAccount.Inst.stock.mito);
                Assert.False(RALNEZO.Content.Instance.Bag.Mission.Inst.Get("mis_getcar").stock.isGetReward);
            });
        }
    }
}
