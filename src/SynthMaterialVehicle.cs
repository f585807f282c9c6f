using UnityEngine;
using static RALNEZO.Define;
using Vehicle = RALNEZO.Content.Instance.Vehicle;

namespace RALNEZO
{
    /// <summary>
    /// The tuning screen's material slot: the car that is used up to tune the base car.
    /// </summary>
    public class SynthMaterialVehicle : ISynthSelectedVehicle
    {
        public static SynthMaterialVehicle Inst;

        protected override void _Awake()
        {
            Inst = this;
            myPage = Define.AbilityPage.ManufactureMaterialVehicle;
        }

        protected override void _Start()
        {
            Evaluation.ASSERT(uiTexture);
            Evaluation.ASSERT(carDisplay);
            Evaluation.ASSERT(questionMark);
        }

        protected override void _OnDestroy()
        {
            Inst = null;
        }

        /// <summary>
        /// As the base slot does, the other way round: a base pick of the car in this slot empties
        /// it, and a material pick takes the car.
        /// </summary>
        protected override void OnVehicleSelected(Vehicle vechicleInst, bool isBase)
        {
            Vehicle prevTarget = target;
            if (vechicleInst == target)
            {
                target = null;
            }

            if (false == isBase)
            {
                target = vechicleInst;
                PlayTween();
            }

            UpdateUI(target != prevTarget);
        }
    }
}
