using RALNEZO;
using RALNEZO.Content.Instance;
using RALNEZO.GameMode;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The Ingame scene's race objects put up the way the scene holds them: the in-game UI root whose
    /// loading runs CellFactory's prototype building, CellManager deploying cells from them, DriftPath,
    /// and the player's car (PlayerStock, MoveController, AccelPedalController, a gate pivot).
    /// </summary>
    [Collection("Engine")]
    public class RaceTests : System.IDisposable
    {
        public void Dispose()
        {
            // The debug schedule lives in the process-wide DevSetup; later runs deploy as the stage says.
            DevSetup.Inst.dev.debug.scheduledCell = false;
            DevSetup.Inst.dev.debug.trackList = null;
        }

        class Catcher : EventManager.IHandler
        {
            public int runOutFuel, gameOver;
            public void OnEvent(IEvent iEvent)
            {
                if (iEvent is RunOutFuel) runOutFuel++;
                else if (iEvent is GameOver) gameOver++;
            }
        }

        internal static PlayerStock PutUpRace()
        {
            EngineLoop.Reset();
            TableTests.LoadTables();
            // The table load's run ends before the scene's own loading starts.
            Assert.True(EngineLoop.RunUntil(() => !LoadingCon.isBusy, 100));

            var mode = StoryMode.Create();
            mode.StageInst = new NormalStage("mi_kr_seoul_01");
            GameRecord.Inst.Init(mode.StageInst);
            MonoSingletonUndyingPassive<IngameAttb>.CREATE();
            MonoSingletonUndyingPassive<IngameAttb>.INST.CurrentMode = mode;
            MonoSingletonUndyingPassive<StageMoveState>.CREATE();       // as Launcher.CreateSingletones (the result panel's StageMoveSave reads it)
            // As LoadingCon.LoadIngame: the car's abilities (a level 1 vivace, as the tutorial lends it), whose speed the car drives at.
            if (null == MyAccount.Inst || null == MyAccount.Inst.ability)
            {
                RALNEZO.Content.Instance.Bag.Item.Inst = null;      // a fresh account, with its bags and ability container
                new MyAccount();
            }
            if (null == MyAccount.Inst.character)     // the driver, whose picture the race screen loads
                MyAccount.Inst.character = new Character(new ListCharacterRes.Character { id = "Miki", level = 1 });
            var car = new Vehicle.Stock { ID = "vivace", GID = 1, level = 1, flyweight = RALNEZO.Content.Flyweight.Vehicle.POOL.Get("vivace") };
            PlayerAbilityWrapper.SetVehicle(new Vehicle(ref car));

            // The car is not steered, so the stretch is the game's debug schedule of straight cells.
            MonoSingletonUndying<Pref>.Inst.debug.scheduledCell = true;
            MonoSingletonUndying<Pref>.Inst.debug.trackList = new[] { Define.Track.Line };

            new GameObject("Layers").AddComponent<Layers>();
            new GameObject("FXManager").AddComponent<FXManager>();
            new GameObject("DriftPath") { tag = "SYS_DriftCPHolder" }.AddComponent<DriftPath>();

            var factory = new GameObject("CellFactory") { tag = "SYS_CellFactory" };
            new GameObject("Flyweight").transform.parent = factory.transform;
            factory.AddComponent<CellFactory>();
            new GameObject("CellManager").AddComponent<CellManager>();

            var player = new GameObject("Player") { tag = "SYS_Player", layer = LayerMask.NameToLayer("Player") };
            player.SetActive(false);
            new GameObject("Geometry").transform.parent = player.transform;
            player.transform.Find("Geometry").gameObject.AddComponent<PlayerGeometryFXHolder>();
            new GameObject("FX").transform.parent = player.transform;
            player.AddComponent<Rigidbody>();
            player.AddComponent<RALNEZO.Player>();
            var stock = player.AddComponent<PlayerStock>();
            player.AddComponent<MoveController>();
            player.AddComponent<AccelPedalController>();
            var pivot = new GameObject("Pivot") { layer = player.layer };
            pivot.transform.parent = player.transform;
            pivot.AddComponent<BoxCollider>().isTrigger = true;
            pivot.AddComponent<PivotController>().carType = Define.Car.Player;
            player.SetActive(true);

            var ui = new GameObject("IngameUIRoot");
            ui.AddComponent<UIRoot>();
            ui.AddComponent<IngameUIRoot>();

            Assert.True(EngineLoop.RunUntil(() => Utility.IsIngameReadyFast() && null != stock.cell, 300),
                string.Join("\n", EngineLoop.Exceptions));
            return stock;
        }

        [Fact]
        public void TheCarDrivesAlongBuiltTrackWithTheAcceleratorHeld()
        {
            PlayerStock stock = PutUpRace();
            Assert.Equal(0f, stock.curSpeed);

            stock.drive = true;
            EngineLoop.Step(660);

            Assert.True(0f < stock.curSpeed);
            Assert.True(10.0 < stock.TotalMoved);
            // It went through the gates of the cells ahead, and the cells behind were withdrawn.
            Assert.True(1 < stock.cell.index);
            Assert.True(stock.cell.index - 1 <= CellManager.Inst.GetCellContainer().First.Value.GetComponent<Cell>().index);
            Assert.Equal((long)stock.TotalMoved, GameRecord.Inst.distance);
            Assert.True(0 < GameRecord.Inst.score);
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void AMoveFromJustBeforeALineArcsStartRunsAlongItsStartLine()
        {
            // A right corner whose start line a drifting car's point lies 3 m before once its gate put it in the cell.
            var track = new LineArc(new Vector3(0f, 0f, -50f), new Vector3(43.3f, 0f, 25f), new Vector3(81.6f, 0f, -45f), Define.Track.LineLongRight);
            var info = new CarStock.PositionInfo();
            Quaternion rotation;
            Vector3 moved = track.ParallelMove(new Vector3(1f, 0f, -53f), 0.5f, out rotation, ref info);
            Assert.True(Vector3.Distance(new Vector3(1f, 0f, -52.5f), moved) < 0.01f, moved.ToString());
            // An oncoming car's move back past the start of the road's first cell goes on along its start line too.
            moved = track.ParallelMoveInverse(new Vector3(1f, 0f, -49f), 2f, out rotation, ref info);
            Assert.True(Vector3.Distance(new Vector3(1f, 0f, -51f), moved) < 0.01f, moved.ToString());
        }

        [Fact]
        public void RunningOutOfFuelEndsTheRun()
        {
            PlayerStock stock = PutUpRace();
            var catcher = new Catcher();
            RunOutFuel.Register(catcher);
            GameOver.Register(catcher);
            try
            {
                stock.drive = true;
                // A full tank takes the car (at its speed stat) short of the first checkpoint.
                Assert.True(EngineLoop.RunUntil(() => 0 < catcher.gameOver, 1800));
                Assert.Equal(0u, stock.nextCheckPontIndex);
                // RunOutFuel let the pedal go, and the run ended once the car stood still.
                Assert.Equal(1, catcher.runOutFuel);
                Assert.Equal(0f, stock.CurMainFuel + stock.CurSubFuel);
                Assert.Equal(0f, stock.curSpeed);
                Assert.Null(stock.GetComponent<MoveController>());
            }
            finally
            {
                RunOutFuel.Unregister(catcher);
                GameOver.Unregister(catcher);
            }
            Assert.Empty(EngineLoop.Exceptions);
        }
    }
}
