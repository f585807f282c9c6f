using System.Collections.Generic;
using RALNEZO;
using RALNEZO.Content.Instance;
using RALNEZO.Network;
using RALNEZO.UI.Lobby.Stage.Equipment;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A stage started from its equipment screen: the Start button sends StartStageReq, the answer
    /// goes through Receiver.Stage and GameModeManager to LoadingCon.LoadIngame, which puts up the
    /// Ingame scene (the Player's roots for it).
    /// </summary>
    [Collection("Engine")]
    public class RaceJobTests
    {
        internal class Sent : EventManager.IHandler
        {
            public readonly List<IEvent> requests = new List<IEvent>();
            public void OnEvent(IEvent iEvent) { requests.Add((iEvent as SendPacketEvent).trigger); }
        }

        /// <summary>Logged in, online behind a Proxy, with the equipment screen open on stage_001.</summary>
        static UIEquipment OpenEquipment()
        {
            EngineLoop.Reset();
            AccountTests.Start();
            Assert.True(EngineLoop.RunUntil(() => !LoadingCon.isBusy, 100));
            // As Launcher.CreateSingletones and the network proxy's Awake.
            MonoSingletonUndyingPassive<IngameAttb>.CREATE();
            MonoSingletonUndyingPassive<GameModeManager>.CREATE();
            MonoSingletonUndyingPassive<GMSettingListener>.CREATE();
            MonoSingletonUndyingPassive<Proxy>.CREATE();
            EngineLoop.Step();
            global::Player.Scenes.PutUp("ABDestroyer");
            AccountTests.LogIn("Racer");
            AccountTests.Answer(AccountTests.UserInfo(0), UserInfoReq.Instance());
            ListStageRes stages = ListStageRes.Instance();
            stages.stage.Add(new ListStageRes.Stage { id = "stage_001", state = 1 });
            AccountTests.Answer(stages, ListStageReq.Instance());

            var screen = ((GameObject)Object.Instantiate(Resources.Load("UI/UILobby/Stage/UIEquipment"))).GetComponent<UIEquipment>();
            StageButtonEvent open = StageButtonEvent.Instance();
            open.action = Define.StageAction.OpenNormalEquipment;
            open.iStageInst = RALNEZO.Content.Instance.Bag.NormalStage.Inst.Get("stage_001");
            open.Execute();
            EngineLoop.Step();
            return screen;
        }

        [Fact]
        public void StartSendsStartStageReqAndItsAnswerPutsUpTheIngameScene()
        {
            StartRace();
            Assert.NotNull(GameObject.FindWithTag("SYS_Player"));
            Assert.NotNull(Object.FindObjectOfType<IngameUIRoot>());
            Assert.Empty(EngineLoop.Exceptions);
        }

        /// <summary>The equipment screen's Start pressed, answered, and the Ingame scene up.</summary>
        static PlayerStock StartRace()
        {
            UIEquipment screen = OpenEquipment();
            Assert.True(screen.gameObject.activeSelf);
            Assert.Equal(RALNEZO.Content.Flyweight.NormalStage.POOL.Get("stage_001").Name, screen.stageTitle.text);
            Assert.Equal("1/5", screen.usableItem1.lbStack.text);
            Assert.Equal(RALNEZO.Content.Flyweight.Shop.POOL.Get("I_cs_startfuel").PriceMito.Thousand(), screen.usableItem2.lbMito.text);

            var sent = new Sent();
            SendPacketEvent.Register(sent);
            StartStageReq req;
            try
            {
                Assert.True(UICamera.Click(screen.startButton));
                EngineLoop.Step();
                req = sent.requests.Find(r => r is StartStageReq) as StartStageReq;
            }
            finally
            {
                SendPacketEvent.Unregister(sent);
            }
            Assert.NotNull(req);
            Assert.Equal("stage_001", req.id);

            long stamina = MyAccount.Inst.stock.stamina;
            StartStageRes res = StartStageRes.Instance();
            res.id = "stage_001";
            AccountTests.Answer(res, req);
            Assert.Equal(stamina - 5, MyAccount.Inst.stock.stamina);

            Assert.True(EngineLoop.RunUntil(() => null != Object.FindObjectOfType<PlayerStock>() && Utility.IsIngameReadyFast(), 600),
                string.Join("\n", EngineLoop.Exceptions));
            return Object.FindObjectOfType<PlayerStock>();
        }

        [Fact]
        public void FuelOutSendsEndStageReqAndTheResultShowsItsScore()
        {
            PlayerStock stock = StartRace();
            var sent = new Sent();
            SendPacketEvent.Register(sent);
            EndStageReq req = null;
            try
            {
                stock.CurMainFuel = 1f;
                stock.drive = true;
                // GameOver, then the game-over banner's 4 s on real time, then EndGame.
                Assert.True(EngineLoop.RunUntil(() => null != (req = sent.requests.Find(r => r is EndStageReq) as EndStageReq), 1200),
                    string.Join("\n", EngineLoop.Exceptions));
            }
            finally
            {
                SendPacketEvent.Unregister(sent);
            }
            Assert.Equal("stage_001", req.id);
            Assert.True(0 < req.result.point);
            Assert.Equal(GameRecord.Inst.score, req.result.point);
            Assert.Equal(GameRecord.Inst.distance, req.result.distance);

            EndStageRes res = EndStageRes.Instance();
            res.id = "stage_001";
            res.result.point = req.result.point;
            res.result.distance = req.result.distance;
            // Enough experience for a level-up.
            res.reward.exp = 5000;
            int levelBefore = MyAccount.Inst.character.stock.level;
            AccountTests.Answer(res, req);

            // The mission board, then the score board counting up to the run's score.
            UILabel total = GameResultPanel.Inst.score.transform.Find("TotalScore/Value").GetComponent<UILabel>();
            Assert.True(EngineLoop.RunUntil(() => total.text == req.result.point.ToString("N0") || total.text == req.result.point.ToString(), 1200),
                total.text + "\n" + string.Join("\n", EngineLoop.Exceptions));
            Assert.True(GameResultPanel.Inst.gameObject.activeSelf);
            Assert.True(0 < GameRecord.Inst.changedLevel);
            Assert.True(EngineLoop.RunUntil(() => GameResultPanel.Inst.levelup.gameObject.activeSelf, 1200),
                string.Join("\n", EngineLoop.Exceptions));
            Assert.Equal("Lv." + (levelBefore + GameRecord.Inst.changedLevel), (GameResultPanel.Inst.levelup as LevelupBoard).level.text);
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void TooLittleStaminaShowsNotEnoughStaminaAndSendsNothing()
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
        }

        class BoostCatcher : EventManager.IHandler
        {
            public int ends;
            public void OnEvent(IEvent iEvent) { ends++; }
        }

        [Fact]
        public void TheBoostButtonRaisesSpeedUntilBoostEnd()
        {
            PlayerStock stock = StartRace();
            stock.drive = true;
            EngineLoop.Step(120);
            float before = stock.curSpeed, top = 0f, added = 0f;

            var end = new BoostCatcher();
            BoostEnd.Register(end);
            try
            {
                Assert.True(UICamera.Click(Object.FindObjectOfType<BoosterButton>().gameObject));
                Assert.True(EngineLoop.RunUntil(() =>
                {
                    top = Mathf.Max(top, stock.curSpeed);
                    added = Mathf.Max(added, stock.AddBoostSpeed);
                    return 0 < end.ends;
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
            // Back to the cruising speed it had before.
            EngineLoop.Step(150);
            Assert.Equal(before, stock.curSpeed);
            Assert.Empty(EngineLoop.Exceptions);
        }
    }
}
