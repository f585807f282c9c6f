using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RALNEZO;
using RALNEZO.Content.Instance;
using RALNEZO.Network;
using RALNEZO.UI.Lobby.Stage.Equipment;
using RALNEZO.UI.Lobby.Stage.Nation;
using RALNEZO.UI.Lobby.Stage.World;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// The race from the lobby, against the game-server stand-in: the Play button's stage panel and a
    /// nation's stage list; a stage's equipment screen, whose Start sends StartStageReq, the answer
    /// going through Receiver.Stage and GameModeManager to LoadingCon.LoadIngame, which puts up the
    /// Ingame scene (the Player's roots for it); the run's end, its result and the way back.
    /// </summary>
    [Collection("Engine")]
    public class RaceJobTests
    {
        internal class Sent : EventManager.IHandler
        {
            public readonly List<IEvent> requests = new List<IEvent>();
            public void OnEvent(IEvent iEvent) { requests.Add((iEvent as SendPacketEvent).trigger); }
        }

        /// <summary>
        /// Logged in behind a Proxy connected to the game-server stand-in (the account as
        /// LoginTests.HasPlayed leaves it), with what SendUserInfoPacket asks for at login; in the
        /// lobby, with its UI root and loaders. Runs body, then stops the stand-in.
        /// </summary>
        internal static void InTheLobby(Action<Process> body)
        {
            EngineLoop.Reset();
            AccountTests.Start();
            // No stage ranks cached by an earlier test's login: this login asks for its own.
            new RALNEZO.Content.Instance.Bag.Rank();
            NetworkTests.RegisterSchemas();
            int port;
            using (Process server = NetworkTests.StartServer("Racer", out port))
            {
                try
                {
                    LoginTests.HasPlayed(port);
                    // It has done its tutorial (the last step stored), which would talk in a story-mode run otherwise.
                    MissionTests.Ask(port, "{\"type\":421,\"context\":1,\"datatag\":\"TutorialID\",\"datavalue\":\"tutorial_007\"}");
                    BinaryProperty.gameServer = "127.0.0.1:" + port;
                    // As Launcher.CreateSingletones and the network proxy's Awake.
                    LoadingCon.CREATE();
                    MonoSingletonUndyingPassive<PopupPrefabLoader>.CREATE();
                    MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();
                    MonoSingletonUndyingPassive<StageMoveState>.CREATE();
                    MonoSingletonUndyingPassive<ETCUIRoot>.CREATE();
                    MonoSingletonUndyingPassive<IngameAttb>.CREATE();
                    MonoSingletonUndyingPassive<GameModeManager>.CREATE();
                    MonoSingletonUndyingPassive<GMSettingListener>.CREATE();
                    MonoSingletonUndyingPassive<ADManager>.CREATE();
                    MonoSingletonUndyingPassive<RTPool>.CREATE();     // as Launcher.Start: the lobby's 3D view draws into its textures
                    MonoSingletonUndyingPassive<Allocator>.CREATE();  // as Launcher.Start: the track cells' meshes are counted
                    MonoSingletonUndyingPassive<Proxy>.CREATE();
                    EngineLoop.Step();
                    NetworkTests.Connect();
                    // Where the login leaves the game: its state machine idle, in the lobby (its UI root).
                    IFSM.ChangeTo(new GameObject("FSM").AddComponent<RALNEZO.FSM.IdleState>());
                    global::Player.Scenes.PutUp("");
                    LoginTests.LobbyRootAlone();
                    LoginTests.LobbyViews();
                    // The lobby's first loading step, as the lobby root's DoLoad sends it: the ETC root puts up its speech box.
                    Loading loading = Loading.Instance();
                    loading.cat = Loading.Cat.Lobby;
                    loading.step = Loading.Step.DoStart;
                    MonoSingletonUndyingPassive<ETCUIRoot>.INST.OnEvent(loading);

                    Proxy.Send(ListCharacterReq.Instance(), false);
                    Proxy.Send(ListCarReq.Instance(), false);
                    Proxy.Send(UserItemReq.Instance(), false);
                    Proxy.Send(UserInfoReq.Instance(), false);
                    Proxy.Send(ListStageReq.Instance(), false);
                    Assert.True(NetworkTests.Run(() => null != MyAccount.Inst.character && null != MyAccount.Inst.vehicle
                        && null != RALNEZO.Content.Instance.Bag.NormalStage.Inst.Get("stage_003"), 400));
                    body(server);
                }
                finally
                {
                    IFSM.current = null;
                    server.Kill();
                    EngineLoop.Reset();
                }
            }
        }

        /// <summary>The Play button of the lobby's main view pressed: the stage panel comes up on the normal world.</summary>
        static DCPanel PressPlay()
        {
            DCPanel before = DCPanel.Current;     // an earlier run's panel, gone with its scene
            LoginTests.Tap(Define.LobbyAction.StageOpen);
            Assert.True(NetworkTests.Run(() => before != DCPanel.Current && null != DCPanel.Current && DCPanel.Current.transform.Find("World").gameObject.activeSelf, 400));
            return DCPanel.Current;
        }

        static UINormalStageWidget[] Listed(DCPanel panel)
        {
            return panel.GetComponentsInChildren<UINormalStageWidget>(true).Where(w => w.gameObject.activeSelf && w.transform.parent.name == "Grid").ToArray();
        }

        [Fact]
        public void PlayAndANationListTheNationsStagesWithTheirRanks()
        {
            InTheLobby(server =>
            {
                DCPanel panel = PressPlay();
                Assert.False(UIWorld.CurrentWorldIsEvent);

                var sent = new Sent();
                SendPacketEvent.Register(sent);
                try
                {
                    Assert.True(UICamera.Click(panel.transform.Find("World/Normal/nation_01").gameObject));
                    Assert.True(NetworkTests.Run(() => 3 == Listed(panel).Length, 400));
                }
                finally
                {
                    SendPacketEvent.Unregister(sent);
                }
                Assert.False(panel.transform.Find("World").gameObject.activeSelf);
                Assert.Equal(new[] { "mi_kr_seoul_01", "stage_002", "stage_003" }, (sent.requests.Single(r => r is StageRankingReq) as StageRankingReq).stageid);
                Assert.Equal(new[] { "mi_kr_seoul_01", "stage_002", "stage_003" }.Select(id => RALNEZO.Content.Flyweight.NormalStage.POOL.Get(id).Name).OrderBy(n => n),
                    Listed(panel).Select(w => w.uiName.text).OrderBy(n => n));
                Assert.All(Listed(panel), w => Assert.Equal("1", w.uiRank.text));

                // A stage's equipment screen; back to the nation's list, back to the world, and the panel closes to the lobby.
                Assert.True(UICamera.Click(Listed(panel)[0].gameObject));
                Assert.True(panel.transform.Find("Equipment").gameObject.activeSelf);
                Assert.True(UICamera.Click(panel.transform.Find("Equipment/Back").gameObject));
                Assert.False(panel.transform.Find("Equipment").gameObject.activeSelf);
                Assert.True(NetworkTests.Run(() => 3 == Listed(panel).Length, 10));
                Assert.True(UICamera.Click(panel.transform.Find("Nation/Back").gameObject));
                Assert.True(panel.transform.Find("World/Normal").gameObject.activeInHierarchy);
                Assert.False(panel.transform.Find("Nation").gameObject.activeSelf);
                Assert.True(UICamera.Click(panel.transform.Find("Close").gameObject));
                Assert.True(NetworkTests.Run(() => null == panel, 10));
                Assert.Equal("00Title_Lobby", LobbyUIRoot.Inst.GetComponentInChildren<MainFrameUIManager>().panelNameImage.spriteName);
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        [Fact]
        public void TheEventTabAsksForTheEventStagesAndItsNationListsThem()
        {
            InTheLobby(server =>
            {
                DCPanel panel = PressPlay();
                Assert.True(UICamera.Click(panel.transform.Find("World/EventTab").gameObject));
                Assert.True(UIWorld.CurrentWorldIsEvent);
                Assert.True(NetworkTests.Run(() => 1 == RALNEZO.Content.Instance.Bag.EventStage.Inst.Collect("event_nation_01").Count, 400));

                Assert.True(UICamera.Click(panel.transform.Find("World/Event/event_nation_01").gameObject));
                EngineLoop.Step(2);
                UIEventStageWidget[] listed = panel.GetComponentsInChildren<UIEventStageWidget>(true).Where(w => w.gameObject.activeSelf && w.transform.parent.name == "Grid").ToArray();
                Assert.Equal(new[] { RALNEZO.Content.Helper.StageHelper.Name(RALNEZO.Content.Instance.Bag.EventStage.Inst.Collect("event_nation_01")[0]) }, listed.Select(w => w.uiName.text));
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        /// <summary>In the lobby, the stage panel (Play's, unless open) on the stage's equipment screen (mi_kr_seoul_01's by default), through its nation's list.</summary>
        internal static UIEquipment OpenEquipment(string stage = "mi_kr_seoul_01", DCPanel panel = null)
        {
            panel = panel ?? PressPlay();
            Assert.True(UICamera.Click(panel.transform.Find("World/Normal/nation_01").gameObject));
            Assert.True(NetworkTests.Run(() => 0 < Listed(panel).Length, 400));
            Assert.True(UICamera.Click(Listed(panel).Single(w => w.uiName.text == RALNEZO.Content.Flyweight.NormalStage.POOL.Get(stage).Name).gameObject));
            EngineLoop.Step();
            return panel.GetComponentInChildren<UIEquipment>();
        }

        [Fact]
        public void StartSendsStartStageReqAndItsAnswerPutsUpTheIngameScene()
        {
            InTheLobby(server =>
            {
                StartRace();
                Assert.NotNull(GameObject.FindWithTag("SYS_Player"));
                Assert.NotNull(Object.FindObjectOfType<IngameUIRoot>());
                // The decal camera's view at the root, which draws the buddy's and the rivals' decals.
                Assert.NotNull(Object.FindObjectOfType<DecalRenderTex>().decalCam);
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        /// <summary>
        /// The errors that the game's log collector (InGameLog) took since the given time that tell of
        /// an exception thrown and caught (logged, the game going on).
        /// </summary>
        internal static string[] LoggedExceptions(float since)
        {
            return MonoSingletonUndyingPassive<InGameLog>.INST.entries.Where(e => since <= e.time && System.Text.RegularExpressions.Regex.IsMatch(e.message, @"\wException: "))
                .Select(e => e.message).ToArray();
        }

        /// <summary>
        /// The equipment screen of mi_kr_seoul_01, with a usable item taken along (the turbo unless named; the
        /// account has none, so it is paid for); Start pressed, the stand-in's answer taken, and the Ingame scene up.
        /// </summary>
        internal static PlayerStock StartRace(string stage = "mi_kr_seoul_01", Action<UIEquipment> shown = null, DCPanel panel = null, string item = "I_cs_turbo")
        {
            UIEquipment screen = OpenEquipment(stage, panel);
            Assert.True(screen.gameObject.activeSelf);
            Assert.Equal(RALNEZO.Content.Flyweight.NormalStage.POOL.Get(stage).Name, screen.stageTitle.text);
            shown?.Invoke(screen);
            string[] items = { "I_cs_turbo", "I_cs_startfuel", "I_cs_boostercharge", "I_cs_endfuel" };
            UIUsableItem[] slots = { screen.usableItem1, screen.usableItem2, screen.usableItem3, screen.usableItem4 };
            Assert.Equal(items.Select(id => RALNEZO.Content.Flyweight.Shop.POOL.Get(id).PriceMito.Thousand()), slots.Select(slot => slot.lbMito.text));
            Assert.True(UICamera.Click(slots[Array.IndexOf(items, item)].gameObject));

            long stamina = MyAccount.Inst.stock.stamina, mito = MyAccount.Inst.stock.mito;
            Assert.True(UICamera.Click(screen.startButton));
            // StartStageRes, through Receiver.Stage and GameModeManager to LoadingCon.LoadIngame.
            Assert.True(NetworkTests.Run(() => stamina != MyAccount.Inst.stock.stamina, 400));
            Assert.Equal(stamina - 5, MyAccount.Inst.stock.stamina);
            Assert.Equal(mito - RALNEZO.Content.Flyweight.Shop.POOL.Get(item).PriceMito, MyAccount.Inst.stock.mito);

            Assert.True(EngineLoop.RunUntil(() => null != Object.FindObjectOfType<PlayerStock>() && Utility.IsIngameReadyFast(), 600),
                string.Join("\n", EngineLoop.Exceptions));
            return Object.FindObjectOfType<PlayerStock>();
        }

        [Fact]
        public void FuelOutSendsEndStageReqTheResultShowsItsScoreAndRetryReopensTheStage()
        {
            InTheLobby(server =>
            {
                float start = Time.realtimeSinceStartup;
                // The booster charge taken along: its slot on the race screen plays as the charge is given at the start.
                PlayerStock stock = StartRace(item: "I_cs_boostercharge");
                int levelBefore = MyAccount.Inst.character.stock.level;
                var sent = new Sent();
                SendPacketEvent.Register(sent);
                EndStageReq req = null;
                float dry = 0f;
                try
                {
                    // A full tank at the car's speed takes it past the first checkpoint (1000 m), nearly dry,
                    // which fills the main tank again: to its capacity less one (PlayerPref.fuel), less a frame's burn.
                    Assert.True(EngineLoop.RunUntil(() =>
                    {
                        if (0 == stock.nextCheckPontIndex) dry = stock.CurMainFuel;
                        return 0 < stock.nextCheckPontIndex;
                    }, 2400), string.Join("\n", EngineLoop.Exceptions));
                    Assert.True(dry < 5f, dry.ToString());
                    Assert.InRange(stock.CurMainFuel, 48.9f, 49f);
                    Assert.Equal(49f, stock.MaxMainFuel);
                    Assert.Equal(1f, Object.FindObjectOfType<FuelInfo>().GetComponent<UISlider>().value, 2);

                    // The next checkpoints are not driven to: the tank let down to its last unit (as the
                    // mission test does), the run ends on fuel; its points (one exp each at the stand-in) make
                    // a level; GameOver, then the game-over banner's 4 s on real time, then EndGame.
                    stock.CurMainFuel = 1f;
                    Assert.True(EngineLoop.RunUntil(() => null != (req = sent.requests.Find(r => r is EndStageReq) as EndStageReq), 600),
                        string.Join("\n", EngineLoop.Exceptions));
                }
                finally
                {
                    SendPacketEvent.Unregister(sent);
                }
                Assert.True(1000 <= GameRecord.Inst.distance);
                Assert.Equal("mi_kr_seoul_01", req.id);
                Assert.True(0 < req.result.point);
                Assert.Equal(GameRecord.Inst.score, req.result.point);
                Assert.Equal(GameRecord.Inst.distance, req.result.distance);

                // The stand-in's EndStageRes: the mission board, then the score board counting up to the run's score.
                UILabel total = GameResultPanel.Inst.score.transform.Find("TotalScore/Value").GetComponent<UILabel>();
                Assert.True(NetworkTests.Run(() => total.text == req.result.point.ToString("N0") || total.text == req.result.point.ToString(), 600),
                    total.text + "\n" + string.Join("\n", EngineLoop.Exceptions));
                Assert.True(GameResultPanel.Inst.gameObject.activeSelf);
                Assert.True(0 < GameRecord.Inst.changedLevel);
                Assert.True(EngineLoop.RunUntil(() => GameResultPanel.Inst.levelup.gameObject.activeSelf, 1200),
                    string.Join("\n", EngineLoop.Exceptions));
                LevelupBoard board = GameResultPanel.Inst.levelup as LevelupBoard;
                Assert.Equal("Lv." + (levelBefore + GameRecord.Inst.changedLevel), board.level.text);
                // The driver's middle picture on it.
                Assert.True(EngineLoop.RunUntil(() => board.potrait.gameObject.activeSelf && null != board.potrait.mainTexture, 60));
                Assert.DoesNotContain(MonoSingletonUndyingPassive<InGameLog>.INST.entries, e => e.message.Contains("failed to character full texture"));
                // The stage's new best comes back in the ranking asked for after the result.
                Assert.True(NetworkTests.Run(() => null != RALNEZO.Content.Instance.Bag.Rank.Inst.GetStageRank("mi_kr_seoul_01")
                    && req.result.point == RALNEZO.Content.Instance.Bag.Rank.Inst.GetStageRank("mi_kr_seoul_01").myscore, 200));

                // Retry: the stage move is saved; back in the lobby (its loading run), StageMoveState opens the stage
                // panel, the stage's world and nation, and that stage's equipment screen.
                Assert.True(EngineLoop.RunUntil(() => GameResultPanel.Inst.tryButton.activeSelf, 1200), string.Join("\n", EngineLoop.Exceptions));
                Assert.Empty(LoggedExceptions(start));
                Assert.True(UICamera.Click(GameResultPanel.Inst.tryButton));
                Assert.Equal("mi_kr_seoul_01", MonoSingletonUndyingPassive<StageMoveState>.INST.StageID);
                UIEquipment screen = null;
                Assert.True(NetworkTests.Run(() => null != (screen = Object.FindObjectOfType<UIEquipment>()) && screen.gameObject.activeInHierarchy, 600),
                    string.Join("\n", EngineLoop.Exceptions));
                Assert.Equal("Lobby", Application.loadedLevelName);
                Assert.Equal(RALNEZO.Content.Flyweight.NormalStage.POOL.Get("mi_kr_seoul_01").Name, screen.stageTitle.text);
                // Nothing logged on the way back (the lobby's popup ads, its mailbox's gifts).
                Assert.Empty(LoggedExceptions(start));
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        [Fact]
        public void TooLittleStaminaShowsNotEnoughStaminaAndSendsNothing()
        {
            InTheLobby(server =>
            {
                UIEquipment screen = OpenEquipment();
                MyAccount.Inst.stock.stamina = 4;
                int boxes = MessageBox.Count;

                var sent = new Sent();
                SendPacketEvent.Register(sent);
                try
                {
                    Assert.True(UICamera.Click(screen.startButton));
                    EngineLoop.Step(3);
                }
                finally
                {
                    SendPacketEvent.Unregister(sent);
                }
                Assert.Empty(sent.requests);
                Assert.Equal(boxes + 1, MessageBox.Count);
                Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create("not_enough_stamina").ToString(),
                    Object.FindObjectOfType<MessageBox>().lblContent.text);
            });
        }

        /// <summary>Counts the events of the types it is registered for.</summary>
        class Counter : EventManager.IHandler
        {
            public int count;
            public void OnEvent(IEvent iEvent) { count++; }
        }

        static void Touch(float x, TouchPhase phase)
        {
            Input.touches = new[] { new Touch { fingerId = 0, position = new Vector2(x, Screen.height * 0.5f), phase = phase } };
            EngineLoop.Step();
        }

        [Fact]
        public void AfterTheCountdownTheCarSpeedsUpAndAHeldRightTouchTurnsItRight()
        {
            InTheLobby(server =>
            {
                PlayerStock stock = StartRace();
                var engine = new Counter();
                EngineStart.Register(engine);
                var heard = new HashSet<Effect>();
                try
                {
                    // The intro camera, then the countdown, whose last number starts the engine; each number
                    // coming up plays the countdown's sound (one of FXManager's effects).
                    Assert.True(EngineLoop.RunUntil(() =>
                    {
                        heard.UnionWith(FXManager.Inst.GetComponentsInChildren<Effect>().Where(e => "COUNTDOWN" == e.name));
                        return 0 < engine.count;
                    }, 900), string.Join("\n", EngineLoop.Exceptions));
                }
                finally
                {
                    EngineStart.Unregister(engine);
                }
                Assert.Equal(3, heard.Count);
                float speed = stock.curSpeed;
                double moved = stock.TotalMoved;
                EngineLoop.Step(60);
                Assert.True(speed < stock.curSpeed);
                Assert.True(moved < stock.TotalMoved);
                Assert.Equal((long)stock.TotalMoved, GameRecord.Inst.distance);
                // The race screen: the speed in km/h, the distance, the fuel gauge going down, the turbo taken along in its slot.
                Assert.Equal(((int)(stock.curSpeed * 3.6f)).ToString("D4"), Object.FindObjectOfType<SpeedInfo>().GetComponent<UILabel>().text);
                Assert.Equal(GameRecord.Inst.distance.Thousand(), Object.FindObjectOfType<Distance>().GetComponent<UILabel>().text);
                Assert.True(Object.FindObjectOfType<FuelInfo>().GetComponent<UISlider>().value < 1f);
                Assert.Equal(new[] { "I_cs_turbo" }, Object.FindObjectsOfType(typeof(UIIngameUsableItem)).Select(i => (i as UIIngameUsableItem).GetComponent<UISprite>().spriteName));
                // Traffic on the road ahead, driving; the weather set.
                Traffic car = Object.FindObjectOfType<Traffic>();
                Vector3 at = car.transform.position;
                EngineLoop.Step(2);
                Assert.NotEqual(at, car.transform.position);
                Assert.Equal("Clear", WeatherControl.Inst.currentWeather.name);
                // The race camera behind the car, looking at it; buildings beside the road.
                Vector3 view = Camera.main.transform.InverseTransformPoint(stock.transform.position);
                Assert.True(0f < view.z && view.z < 20f, view.ToString());
                Assert.NotEmpty(Object.FindObjectsOfType(typeof(BuildingPrefabID)));

                // A touch held on the right half of the screen, on the drive input's widget.
                float yaw = stock.transform.eulerAngles.y;
                Touch(Screen.width * 0.75f, TouchPhase.Began);
                for (int i = 0; i < 10; i++)
                    Touch(Screen.width * 0.75f, TouchPhase.Stationary);
                Assert.True(0f < stock.LocalWheelDir);
                // Turned clockwise seen from above: the yaw grew (by less than half a turn).
                Assert.True(0f < (stock.transform.eulerAngles.y - yaw + 540f) % 360f - 180f);
                Touch(Screen.width * 0.75f, TouchPhase.Ended);
                Assert.Equal(0f, stock.LocalWheelDir);
                Input.touches = new Touch[0];
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        [Fact]
        public void TheBoostButtonRaisesSpeedUntilBoostEnd()
        {
            InTheLobby(server => Boost(StartRace()));
        }

        static void Boost(PlayerStock stock)
        {
            stock.drive = true;
            EngineLoop.Step(120);
            float before = stock.curSpeed, top = 0f, added = 0f;

            var end = new Counter();
            // The race screen's booster effect, lit while the boost lasts.
            GameObject effect = Object.FindObjectOfType<IngameUIRoot>().GetComponentsInChildren<BoosterScreenEffect>(true).Single().gameObject;
            bool lit = false;
            BoostEnd.Register(end);
            try
            {
                Assert.True(UICamera.Click(Object.FindObjectOfType<BoosterButton>().gameObject));
                Assert.True(EngineLoop.RunUntil(() =>
                {
                    lit |= effect.activeSelf;
                    top = Mathf.Max(top, stock.curSpeed);
                    added = Mathf.Max(added, stock.AddBoostSpeed);
                    return 0 < end.count;
                }, 1200), string.Join("\n", EngineLoop.Exceptions));
            }
            finally
            {
                BoostEnd.Unregister(end);
            }
            Assert.True(0f < added);
            Assert.True(before < top);
            Assert.Equal(0f, stock.AddBoostSpeed);
            Assert.False(stock.IsInBooster);
            Assert.True(lit);
            Assert.False(effect.activeSelf);
            // Back to the cruising speed it had before.
            EngineLoop.Step(150);
            Assert.Equal(before, stock.curSpeed);
            Assert.Empty(EngineLoop.Exceptions);
        }

        /// <summary>
        /// In the lobby, the race of mi_kr_seoul_01 started with its road laid from the given cells over and
        /// over (the debug schedule the tutorial lays its road with), the accelerator held; runs body.
        /// </summary>
        static void RaceOnScheduledRoad(Define.Track[] cells, Action<PlayerStock> body)
        {
            DevSetup.Inst.dev.debug.scheduledCell = true;
            DevSetup.Inst.dev.debug.trackList = cells;
            try
            {
                InTheLobby(server =>
                {
                    PlayerStock stock = StartRace();
                    stock.drive = true;
                    body(stock);
                });
            }
            finally
            {
                DevSetup.Inst.dev.debug.scheduledCell = false;
                DevSetup.Inst.dev.debug.trackList = null;
            }
        }

        class Spawned : EventManager.IHandler
        {
            public GameObject huv;
            public void OnEvent(IEvent iEvent) { var e = iEvent as NPCVehicleSpawned; if (e.isHUV) huv = e.go; }
        }

        [Fact]
        public void AHuvBroughtToZeroHpCountsAKill()
        {
            // A straight road, so the car stays on it until the HUV manager's first deploy (after 30 s,
            // and the warning's 3 s).
            RaceOnScheduledRoad(new[] { Define.Track.Line }, stock =>
            {
                // A car fast enough to catch a HUV (never slower than 20 m/s): an upgraded car's speed stat, 216 km/h.
                stock.maxSpeed = Utility.KMH2MSec(216f);
                var spawned = new Spawned();
                // The mito that flies up the race screen for what the car gets on the way.
                IngameUIRoot ui = Object.FindObjectOfType<IngameUIRoot>();
                var mito = new HashSet<string>();
                NPCVehicleSpawned.Register(spawned);
                try
                {
                    Assert.True(EngineLoop.RunUntil(() =>
                    {
                        mito.UnionWith(MitoFlown(ui));
                        return null != spawned.huv;
                    }, 1100), string.Join("\n", EngineLoop.Exceptions));
                }
                finally
                {
                    NPCVehicleSpawned.Unregister(spawned);
                }
                HUVStock huv = spawned.huv.GetComponent<HUV>().stock;
                // A new player's first stage: the HUV's warning brought up the beginner's tip.
                Talks("tutorial_huv_talk");
                Assert.Equal(1, GameRecord.Inst.huvSpawned);
                // The race screen shows the chase: the HUV's full HP bar and the time left to catch it.
                EnemyInfo enemy = ui.GetComponentsInChildren<EnemyInfo>(true).Single();
                AttackResult hit = ui.GetComponentsInChildren<AttackResult>(true).Single();
                bool hitShown = false;
                Assert.True(enemy.huvUI.activeSelf);
                Assert.Equal(1f, enemy.huvHP.value);
                Assert.Matches(@"^\d\d:\d\d:\d\d$", enemy.timeLabel.text);
                Assert.True(0 < huv.curHitPoint);
                long score = GameRecord.Inst.score;

                // The player catches up with the slower HUV and steers into it (touches on the left
                // or right half), ramming it until its HP is gone.
                Assert.True(EngineLoop.RunUntil(() =>
                {
                    float dx = huv.transform.position.x - stock.transform.position.x;
                    float yaw = (stock.transform.eulerAngles.y + 540f) % 360f - 180f, aim = Mathf.Clamp(dx * 2f, -10f, 10f);
                    Input.touches = Mathf.Abs(yaw - aim) < 1f ? new Touch[0]
                        : new[] { new Touch { fingerId = 0, position = new Vector2(Screen.width * (yaw > aim ? 0.25f : 0.75f), Screen.height * 0.5f), phase = TouchPhase.Stationary } };
                    hitShown |= hit.gameObject.activeSelf && hit.normalHitWidget.activeSelf;
                    mito.UnionWith(MitoFlown(ui));
                    return 0 < GameRecord.Inst.huvkillcnt;
                }, 600), huv.curHitPoint + "\n" + string.Join("\n", EngineLoop.Exceptions));
                Input.touches = new Touch[0];
                Assert.Equal(1, GameRecord.Inst.huvkillcnt);
                Assert.Equal(0, huv.curHitPoint);
                Assert.True(huv.dead);
                // Each ram's hit popped up; the HP bar emptied and the chase's success banner is up.
                Assert.True(hitShown);
                Assert.Equal(0f, enemy.huvHP.value);
                Assert.True(ui.GetComponentsInChildren<UIHUVEvent>(true).Single().chaseSuccess.activeSelf);
                // The kill's points: ten a hit point of the HUV.
                Assert.True(score + 10 * huv.maxHitPoint <= GameRecord.Inst.score);
                // On the way, the random boxes the car ran through: the race screen shows what the last one gave.
                Assert.Single(Object.FindObjectOfType<UIRandomBoxResult>().transform.Cast<Transform>(), t => t.gameObject.activeSelf);
                // Each coin box it ran through flew up its one mito, the kill its 30.
                Assert.Subset(new HashSet<string> { "", "1", "30" }, mito);
                Assert.Empty(LoggedExceptions(0f));
                Assert.Empty(EngineLoop.Exceptions);
            });
        }

        /// <summary>The texts of the race screen's flying mito widgets (its hidden template's among them).</summary>
        static IEnumerable<string> MitoFlown(IngameUIRoot ui)
        {
            return ui.GetComponentsInChildren<MovingMito>(true).SelectMany(m => m.GetComponentsInChildren<UILabel>(true)).Select(l => l.text);
        }

        /// <summary>The speech box up with the talk of the given key, in its language.</summary>
        static void Talks(string key)
        {
            Assert.True(NPCDialog.Inst.gameObject.activeInHierarchy);
            Assert.Equal("Miki", NPCDialog.Inst.npcImage.spriteName);
            Assert.Equal(RALNEZO.Content.Flyweight.Localize.POOL.Create(key).ToString(), NPCDialog.Inst.contentLabel.text);
            Assert.NotEqual(key, NPCDialog.Inst.contentLabel.text);
        }

        /// <summary>Records the drift notice zones ("0".."3", on their layer) the player's car enters.</summary>
        class Zones : EventManager.IHandler
        {
            public readonly List<string> entered = new List<string>();
            public void OnEvent(IEvent iEvent)
            {
                var col = iEvent as PlayerCollision;
                if (!col.collision && Define.ColState.Enter == col.colState && col.col.layer == Layers.Inst.driftNoticeZoneLayer) entered.Add(col.col.name);
            }
        }

        [Fact]
        public void APerfectDriftCountsInGameRecordWithItsScoreAndCombo()
        {
            // Three straights and a right corner.
            RaceOnScheduledRoad(new[] { Define.Track.Line, Define.Track.Line, Define.Track.Line, Define.Track.ShortRight }, stock =>
            {
                var zones = new Zones();
                IngameUIRoot ui = Object.FindObjectOfType<IngameUIRoot>();
                ShowDriftResult result = ui.GetComponentsInChildren<ShowDriftResult>(true).Single();
                bool perfectShown = false;
                var flown = new HashSet<string>();
                PlayerCollision.Register(zones);
                try
                {
                    // Before the corner the drift sign shows; a touch on the right half goes down in the
                    // entrance's first zone and swipes once the car is in the perfect one ("1"). The
                    // drift runs through the corner; its end adds to the combo.
                    Assert.True(EngineLoop.RunUntil(() =>
                    {
                        int at = zones.entered.Count;
                        var phase = 1 == at ? TouchPhase.Began : 2 == at ? TouchPhase.Moved : TouchPhase.Ended;
                        if (at < 4)
                            Input.touches = 0 == at ? new Touch[0] : new[] { new Touch { fingerId = 0, phase = phase,
                                position = new Vector2(Screen.width * 0.75f, Screen.height * 0.5f), deltaPosition = new Vector2(0f, 2 == at ? Screen.height * 0.2f : 0f) } };
                        perfectShown |= result.perfectGo.activeInHierarchy;
                        foreach (MovingWidgetManager moving in ui.GetComponentsInChildren<MovingWidgetManager>(true))
                            flown.UnionWith(moving.GetComponentsInChildren<UILabel>(true).Select(l => moving.GetType().Name + " " + l.text));
                        return 0 < GameRecord.Inst.totalComboCount;
                    }, 1200), string.Join(",", zones.entered) + "\n" + string.Join("\n", EngineLoop.Exceptions));
                }
                finally
                {
                    PlayerCollision.Unregister(zones);
                    Input.touches = new Touch[0];
                }
                Assert.Equal(new[] { "0", "1", "2", "3" }, zones.entered.Take(4));
                Assert.Equal(1, GameRecord.Inst.driftcntperfect);
                Assert.Equal(0, GameRecord.Inst.driftcntbad);
                Assert.Equal(800, GameRecord.Inst.driftScore);
                Assert.Equal(1, GameRecord.Inst.totalComboCount);
                Assert.Equal(1, stock.CurComboCount);
                // The race screen: the drift's result banner came up (perfect), the combo counter shows it, the
                // drift charged the booster gauge, the checkpoint bar moved on with the car.
                Assert.True(perfectShown);
                Assert.False(result.badGo.activeSelf || result.goodGo.activeSelf);
                Assert.Equal("1", ui.GetComponentsInChildren<ComboCounter>(true).Single().label.text);
                Assert.Equal(0.2f, ui.GetComponentsInChildren<BoosterGuage>(true).Single().GetComponent<UISprite>().fillAmount, 3);
                Assert.True(0f < ui.GetComponentsInChildren<CheckPointInfo>(true).Single().GetComponent<UISlider>().value);
                // Its points and mito flew up the screen.
                Assert.Contains("MovingScore 800", flown);
                Assert.Contains("MovingMito 10", flown);
                // A new player's first stage: the drift sign brought up the beginner's tip.
                Talks("tutorial_drift_talk");
                Assert.Empty(LoggedExceptions(0f));
                Assert.Empty(EngineLoop.Exceptions);
            });
        }
    }
}