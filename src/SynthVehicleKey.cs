using UnityEngine;
using RALNEZO.Content.Instance;

namespace RALNEZO
{
    /// <summary>
    /// One of the player's cars in the garage's vehicle list, with a mark for the base pick and one
    /// for the material pick. A tap picks the car: as the base, or, on the tuning screen once a
    /// base is chosen, as the material.
    /// </summary>
    public class SynthVehicleKey : MonoBehaviour
    {
        public UILabel lbLevel;
        public UILabel lbVehicleName;
        public UITexture vehicleTex;
        public UISprite gradeSprite;
        public GameObject baseSelect;
        public GameObject materialSelect;

        Vehicle vehicle = null;

        public Vehicle Vehicle { get { return vehicle; } }

        void Awake()
        {
            Evaluation.ASSERT(lbLevel);
            Evaluation.ASSERT(lbVehicleName);
            Evaluation.ASSERT(vehicleTex);
            Evaluation.ASSERT(gradeSprite);
            Evaluation.ASSERT(baseSelect);
            Evaluation.ASSERT(materialSelect);
        }

        void OnDestroy()
        {
            vehicle = null;
        }

        /// <summary>
        /// Empties the key: no car, no marks.
        /// </summary>
        public void Init()
        {
            vehicle = null;
            lbLevel.text = string.Empty;
            lbVehicleName.text = string.Empty;
            gradeSprite.spriteName = string.Empty;
            vehicleTex.enabled = false;
            SelectOnOff(false, true);
            SelectOnOff(false, false);
        }

        public void Open(Vehicle inst)
        {
            if (null == inst)
            {
                return;
            }

            vehicle = inst;
            vehicleTex.enabled = true;
            Utility.VehicleIconAssetLoadAsync(inst.stock.flyweight.ID, vehicleTex, Color.white, vehicleTex.material);
            gradeSprite.spriteName = Content.Helper.VehicleHelper.GetGradeIconName(inst.stock.level, true);
            lbVehicleName.text = inst.stock.flyweight.Name;

            // Every 20 levels make a class; the last level of a class shows MAX.
            int level = inst.stock.level % 20;
            lbLevel.text = (0 == level) ? "MAX" : "Lv. " + level.ToString();

            SelectOnOff(false, true);
            SelectOnOff(false, false);
        }

        public void SelectOnOff(bool on, bool isBase)
        {
            (isBase ? baseSelect : materialSelect).SetActive(on);
        }

        /// <summary>
        /// Shows the same car and marks as the source key.
        /// </summary>
        public void Clone(SynthVehicleKey source)
        {
            Open(source.vehicle);
            SelectOnOff(source.baseSelect.activeSelf, true);
            SelectOnOff(source.materialSelect.activeSelf, false);
        }

        void OnClick()
        {
            if (null == vehicle)
            {
                return;
            }

            // A negative extraData picks the base, zero the material.
            bool asMaterial = null != GarageVehicleList.Inst && GarageVehicleList.Inst.IsSynthPanel
                && null != SynthBasicVehicle.Inst && null != SynthBasicVehicle.Inst.target;

            GarageButtonEvent evt = GarageButtonEvent.Instance();
            evt.action = Define.GarageAction.VehicleSelected;
            evt.iConent = vehicle;
            evt.extraData = asMaterial ? 0 : -1;
            evt.Execute();
        }
    }
}
