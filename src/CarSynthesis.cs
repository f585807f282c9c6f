/*
 * Handles the synthesis panel, where a base vehicle is upgraded by using up a material vehicle.
 * _Start clears the material slot, optionally preselects the base slot through QuickButton, and
 * fills the event label with a boost ratio. OnClickSynthesisButton reads both slots' targets and
 * checks them in a fixed order. The first failing check shows its message and stops. Otherwise a
 * confirmation box calls Execute, which only plays the processing board. The class-up and level-up
 * boards react separately to the later ContentChanged event that carries an UpgradeCarRes.
 */
using UnityEngine;
using static RALNEZO.Define;
using RALNEZO.Content;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Helper;
using Vehicle = RALNEZO.Content.Instance.Vehicle;
using Bag = RALNEZO.Content.Instance.Bag;

namespace RALNEZO
{
    public class CarSynthesis : SubPanel
    {
        public SynthProcessingBoard processingBoard;
        public SynthClassUpBoard classUpBoard;
        public SynthLevelUpBoard levelUpBoard;
        public UILabel eventDesc;

        /// <summary>
        /// Runs after the slot components have set their static Inst in Awake, so both slot
        /// singletons can be used here.
        /// </summary>
        protected override void _Start()
        {
            Evaluation.ASSERT(processingBoard);
            Evaluation.ASSERT(classUpBoard);
            Evaluation.ASSERT(levelUpBoard);

            QuickButton();

            // if someone had visited the page before, reset material vehicle
            SynthMaterialVehicle.Inst.target = null;
            SynthMaterialVehicle.Inst.UpdateUI(false);

            GMSettingListener.GMValues gmValue = null;
            // Used when the GM setting key is absent. If the setting is found, its FloatValue
            // replaces this default.
            float addRatio = 20f;
            if (MonoSingletonUndyingPassive<GMSettingListener>.INST.Get("event_carupgrade_boost_ratio", out gmValue))
            {
                addRatio = gmValue.FloatValue;
            }

            var desc = RALNEZO.Content.Flyweight.Localize.POOL.Create("EVENT_CARUPGRADE_BOOST_DESC");
            // Fills the localized template's "<Etc>" placeholder with the ratio, so the default
            // gives "20".
            desc.Set("<Etc>", addRatio.ToString());
            eventDesc.text = desc.ToString();
        }

        /// <summary>
        /// With ExtraData -1, the currently viewed car is sent as a VehicleSelected event with
        /// extraData -1. The slots treat that as a base selection because extraData &lt; 0. With
        /// ExtraData 0, the base slot is cleared and its price is reset. Any other value changes
        /// nothing.
        /// </summary>
        void QuickButton()
        {
            if (ExtraData == -1)
            {
                GarageButtonEvent evt = GarageButtonEvent.Instance();
                evt.action = GarageAction.VehicleSelected;
                evt.iConent = ViewCar.Inst.viewingInst;
                evt.extraData = -1;
                evt.Execute();
            }
            else if (ExtraData == 0)
            {
                SynthBasicVehicle.Inst.target = null;
                SynthBasicVehicle.Inst.PriceUpdate();
                SynthBasicVehicle.Inst.UpdateUI(false);
            }
        }

        /// <summary>
        /// Each check below returns after opening its own message box, so only the first failing
        /// condition is reported. Reordering the checks changes which message the player sees.
        /// </summary>
        public void OnClickSynthesisButton()
        {
            Vehicle baseVehicle = SynthBasicVehicle.Inst.target;
            Vehicle materialVehicle = SynthMaterialVehicle.Inst.target;

            var titleMessage = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
            var cancelMessage = RALNEZO.Content.Flyweight.Localize.POOL.Create("Cancel");

            if (baseVehicle == null)
            {
                var baseMessage = RALNEZO.Content.Flyweight.Localize.POOL.Create("select_a_base_vehicle");
                MessageBox.Open(titleMessage.ToString(), baseMessage.ToString(), MessageBox.Type.Message);
                return;
            }

            if (materialVehicle == null)
            {
                var materialMessage = RALNEZO.Content.Flyweight.Localize.POOL.Create("select_a_material_vehicle");
                MessageBox.Open(titleMessage.ToString(), materialMessage.ToString(), MessageBox.Type.Message);
                return;
            }

            int maxLevel = baseVehicle.stock.flyweight.UpgradeFly.MaxLevel;
            // The cost is read from the entry indexed by the current level, the same lookup
            // PriceUpdate uses for the displayed price.
            VehicleUpgrade.Level nextLevel = baseVehicle.stock.flyweight.UpgradeFly.Get(baseVehicle.stock.level);
            int needMito = nextLevel.upgradeMito;
            if (maxLevel == baseVehicle.stock.level)
            {
                var smyMessage = RALNEZO.Content.Flyweight.Localize.POOL.Create("maximum_level_already");
                MessageBox.Open(titleMessage.ToString(), smyMessage.ToString(), MessageBox.Type.Message);
                return;
            }

            if (MyAccount.Inst.stock.mito < needMito)
            {
                var noMitoMessage = RALNEZO.Content.Flyweight.Localize.POOL.Create("not_enough_mito");
                var btn3Msg = RALNEZO.Content.Flyweight.Localize.POOL.Create("Shop");
                // The first button opens the mito shop, and the second just closes the box.
                MessageBox.Open(titleMessage.ToString(), noMitoMessage.ToString(), btn3Msg.ToString(),
                    cancelMessage.ToString(),
                    () => { PageHelper.OpenMitoShop(); },
                    () => { return; },
                    MessageBox.Type.Message);
                return;
            }

            // The material cannot be the account's current vehicle. This is compared by GID, and
            // only when the account has a vehicle.
            if (MyAccount.Inst.vehicle != null)
            {
                if (materialVehicle.stock.GID == MyAccount.Inst.vehicle.stock.GID)
                {
                    var someMessage = RALNEZO.Content.Flyweight.Localize.POOL.Create("you_are_driving_this_vehicle");
                    MessageBox.Open(titleMessage.ToString(), someMessage.ToString(), MessageBox.Type.Message);
                    return;
                }
            }

            if (baseVehicle.stock.GID == materialVehicle.stock.GID)
            {
                var sameMessage = RALNEZO.Content.Flyweight.Localize.POOL.Create("sorry_there_are_same_vehicle");
                MessageBox.Open(titleMessage.ToString(), sameMessage.ToString(), MessageBox.Type.Message);
                return;
            }

            // The inventory must have at least as many empty spaces as the material has physical
            // parts. For example, 3 parts with 2 empty spaces is refused.
            if (Bag.Item.Inst.CalcEmptySpace < materialVehicle.PhysicalPartsCount())
            {
                var noSpaceMessage = RALNEZO.Content.Flyweight.Localize.POOL.Create("not_enough_space_in_inventory");
                MessageBox.Open(titleMessage.ToString(), noSpaceMessage.ToString(), MessageBox.Type.Message);
                return;
            }

            // When decorations exist, this confirmation runs Execute directly and returns early.
            // A material that fails the promotion same-level check below falls through to it instead.
            if (materialVehicle.DecorationPartsCount() != 0
                && !(baseVehicle.stock.level % 20 == 0 && baseVehicle.stock.level != materialVehicle.stock.level))
            {
                // Logs a warning every time the decoration prompt is reached.
                Dev.Log.Warning("[todo] use LocalizeFly");

                var destoryMessage = RALNEZO.Content.Flyweight.Localize.POOL.Create("All_decoration_parts_will_be_destroyed");
                var okMessage = RALNEZO.Content.Flyweight.Localize.POOL.Create("OK");
                // Choosing OK calls Execute directly, so in this branch neither the
                // Retrofit_Next_Class prompt nor the plain synthesis prompt is shown.
                MessageBox.Open(titleMessage.ToString(), destoryMessage.ToString(), okMessage.ToString(), cancelMessage.ToString(),
                    () => { Execute(); },
                    () => { return; },
                    MessageBox.Type.Message);
                return;
            }

            // Levels that are multiples of 20 are promotion points. Base level 40 needs a level-40
            // material, while level 39 has no level requirement.
            bool isUpgradePoint = (baseVehicle.stock.level % 20 == 0);
            if (isUpgradePoint)
            {
                if (baseVehicle.stock.level != materialVehicle.stock.level)
                {
                    var sameLevelMessage = RALNEZO.Content.Flyweight.Localize.POOL.Create("you_need_a_material_same_level_to_promote");
                    MessageBox.Open(titleMessage.ToString(), sameLevelMessage.ToString(), MessageBox.Type.Message);
                    return;
                }
            }

            bool isMaterialUpgradePoint = (materialVehicle.stock.level % 20 == 0);
            // Once the check above passes, a base at a promotion point implies a material at the
            // same level. So this branch is taken exactly when the base level is a multiple of 20.
            if (isUpgradePoint && isMaterialUpgradePoint)
            {
                var retrofitMessage = RALNEZO.Content.Flyweight.Localize.POOL.Create("Retrofit_Next_Class");
                MessageBox.Open(titleMessage.ToString(), retrofitMessage.ToString(), () => { Execute(); }, () => { return; }, MessageBox.Type.Message);
            }
            else
            {
                var synthMessage = RALNEZO.Content.Flyweight.Localize.POOL.Create("do_you_want_to_synthesize");
                MessageBox.Open(titleMessage.ToString(), synthMessage.ToString(), () => { Execute(); }, () => { return; }, MessageBox.Type.Message);
            }
        }

        /// <summary>
        /// Only starts the processing board's playback. The result boards are driven by
        /// content-change events, not by this call.
        /// </summary>
        public void Execute()
        {
            processingBoard.Play();
        }
    }
}
