/*
 * Loads the game's data tables into shared pool singletons and checks lookups against the shipped
 * data. LoadTables creates every pool, then runs a Table-category Loading event through the engine
 * loop until it reports Finished0. Each test calls it first, so the first test to run pays for the
 * load and later tests reuse the filled pools while the VehiclePool singleton exists. The tests
 * then read vehicles, items, shop entries and localized texts, including keys that have no row.
 */
using RALNEZO;
using RALNEZO.Content.Flyweight;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The table pools as Launcher.CreateSingletones creates them (each registers its load with
    /// LoadingCon), loaded the way the TableLoad state starts them (Loading DoStart, category
    /// Table) over the shipped data in src/Resources.
    /// </summary>
    [Collection("Engine")]
    public class TableTests
    {
        /// <summary>
        /// Set only after a load has finished within its limit, so a failed or timed-out load
        /// leaves it false and the next test tries again.
        /// </summary>
        static bool loaded = false;

        internal static void LoadTables()
        {
            // The load is skipped only when the flag is set and the VehiclePool singleton still
            // exists; if that singleton is gone, every pool is created and the whole load runs
            // again.
            if (loaded && null != TableLoaderSingle<VehiclePool>.INST)
                return;

            // Every pool is created before the event executes, so each one has already registered
            // its load when the Table step starts.
            TableLoaderSingle<VehicleStatPool>.CREATE();
            TableLoaderSingle<MainMissionPool>.CREATE();
            TableLoaderSingle<DailyMissionPool>.CREATE();
            TableLoaderSingle<DecalInfoPool>.CREATE();
            TableLoaderSingle<DecalIDHelperPool>.CREATE();
            TableLoaderSingle<DecalCarIDHelperPool>.CREATE();
            TableLoaderSingle<PacketErrorPool>.CREATE();
            TableLoaderSingle<CharacterUpgradePool>.CREATE();
            TableLoaderSingle<CharacterPool>.CREATE();
            TableLoaderSingle<LevelCapPool>.CREATE();
            TableLoaderSingle<HUVPool>.CREATE();
            TableLoaderSingle<ItemPool>.CREATE();
            TableLoaderSingle<ItemSetPool>.CREATE();
            TableLoaderSingle<Making>.CREATE();
            TableLoaderSingle<OptionPool>.CREATE();
            TableLoaderSingle<QuestPool>.CREATE();
            TableLoaderSingle<RandomBoxPool>.CREATE();
            TableLoaderSingle<NormalStagePool>.CREATE();
            TableLoaderSingle<EventStagePool>.CREATE();
            TableLoaderSingle<ShopPool>.CREATE();
            TableLoaderSingle<TrackPool>.CREATE();
            TableLoaderSingle<TrafficPool>.CREATE();
            TableLoaderSingle<VehicleUpgradePool>.CREATE();
            TableLoaderSingle<VehiclePool>.CREATE();
            TableLoaderSingle<LoadingTipPool>.CREATE();
            TableLoaderSingle<NormalNationPool>.CREATE();
            TableLoaderSingle<EventNationPool>.CREATE();
            TableLoaderSingle<BuildingGroupPool>.CREATE();
            TableLoaderSingle<HUVGroupPool>.CREATE();
            TableLoaderSingle<AchievePool>.CREATE();
            TableLoaderSingle<OpeningPool>.CREATE();
            TableLoaderSingle<TutorialPool>.CREATE();
            TableLoaderSingle<ScenarioPool>.CREATE();
            TableLoaderSingle<RALNEZO.Content.Flyweight.ItemAttrib.BoosterPool>.CREATE();
            TableLoaderSingle<RALNEZO.Content.Flyweight.ItemAttrib.LightPool>.CREATE();
            TableLoaderSingle<RALNEZO.Content.Flyweight.ItemAttrib.DecalPool>.CREATE();
            TableLoaderSingle<RALNEZO.Content.Flyweight.ItemAttrib.PaintPool>.CREATE();
            TableLoaderSingle<SlangFilterPool>.CREATE();
            TableLoaderSingle<NickFilterPool>.CREATE();
            TableLoaderSingle<LocalizePool>.CREATE();
            TableLoaderSingle<PacketResultPool>.CREATE();
            TableLoaderSingle<ADObjectList>.CREATE();
            TableLoaderSingle<VIPPool>.CREATE();
            TableLoaderSingle<CrewExpPool>.CREATE();
            TableLoaderSingle<VIPEffectPool>.CREATE();
            TableLoaderSingle<ServiceCountryPool>.CREATE();
            TableLoaderSingle<PartsUpgradeStatPool>.CREATE();

            // Captured by the callback below; only the Finished0 step sets it, and any other step
            // reported through onComplete leaves it false.
            bool finished = false;
            Loading ev = Loading.Instance();
            ev.cat = Loading.Cat.Table;
            ev.step = Loading.Step.DoStart;
            ev.count = 0;
            ev.loader = null;
            ev.onComplete = step => { if (Loading.Step.Finished0 == step) finished = true; };
            ev.progressBar = true;
            ev.Execute();

            // RunUntil steps the engine loop until the flag turns true or the limit of 2000 runs
            // out; a false result fails the test here, before loaded is set.
            Assert.True(EngineLoop.RunUntil(() => finished, 2000));
            loaded = true;
        }

        [Fact]
        public void ReadsAVehicleAnItemAndALocalizedText()
        {
            LoadTables();

            RALNEZO.Content.Flyweight.Vehicle vehicle;
            // Get reports a hit through its bool and hands the row back through the out parameter.
            Assert.True(RALNEZO.Content.Flyweight.Vehicle.POOL.Get("winner", out vehicle));
            Assert.Equal("Winner", vehicle.Model);
            Assert.Equal("Winner", vehicle.Name);
            Assert.Equal(30000, vehicle.PriceMito);
            Assert.Equal(40, vehicle.UpgradeFly.MaxLevel);
            Assert.Equal(95, vehicle.GetStatWithSkill(20).speedAbstract);

            RALNEZO.Content.Flyweight.Item item = RALNEZO.Content.Flyweight.Item.POOL.Get("I_cs_turbo");
            Assert.Equal(RALNEZO.Content.Flyweight.Item.Type.Additive, item.type);
            Assert.Equal(RALNEZO.Ability.Type.TurboOnImpact, item.Option.Value.optionFly.Type);
            // Assert.Same checks reference identity: the shop row's Product must be the very Item
            // instance the item pool returned, not an equal copy.
            Assert.Same(item, Shop.POOL.Get("I_cs_turbo").Product);

            Assert.Equal("DC Mobile", RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile").ToString());

            // Set fills the <Etc> placeholder of the row's text with "word", so ToString gives
            // "Cannot use badword word".
            RALNEZO.Content.Instance.Localize text = RALNEZO.Content.Flyweight.Localize.POOL.Create("Cannot_use_badword");
            text.Set("<Etc>", "word");
            Assert.Equal("Cannot use badword word", text.ToString());
        }

        [Fact]
        public void AKeyWithNoRow()
        {
            // Loads the pools or reuses them, so this test does not depend on running after the
            // other one.
            LoadTables();

            RALNEZO.Content.Flyweight.Vehicle vehicle;
            // A missing key makes Get return false and leaves the out value null rather than
            // throwing.
            Assert.False(RALNEZO.Content.Flyweight.Vehicle.POOL.Get("no_such_car", out vehicle));
            Assert.Null(vehicle);

            // A localize key with no row shows as the key itself.
            Assert.Equal("no_such_key", RALNEZO.Content.Flyweight.Localize.POOL.Create("no_such_key").ToString());

            // A result with no text row falls back to its key, underscores as spaces.
            Assert.Equal("NO SUCH RESULT [7]", RALNEZO.Content.Flyweight.PacketResult.POOL.Create(7, "NO_SUCH_RESULT").ToString());
        }
    }
}
