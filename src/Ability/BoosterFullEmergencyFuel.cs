/*
 * Two consumable abilities that react to events passed to ProcessEvent and spend one charge each
 * time they trigger. BoosterFull answers EngineStart by opening a standalone BoosterCharge at 100
 * percent, and EmergencyFuel answers RunOutFuel outside PvP mode by adding fuel to the player
 * stock. Both set destroyAt to 0 once usableCount reaches zero.
 */
using UnityEngine;
using RALNEZO.Content;
using EventManager;

namespace RALNEZO.Ability
{
    public class BoosterFull : IAbility
    {
        public override Type type { get { return Type.BoosterFull; } }


        public override void Open(UnityEngine.GameObject owner)
        {
        }

        public override void Close()
        {
        }

        public override bool ProcessEvent(IEvent iEvent)
        {
            // With no charges left the ability ignores every event, and returning false lets
            // Container keep offering the event to later abilities.
            if (this.usableCount < 1)
            {
                return false;
            }

            if (iEvent is EngineStart)
            {
                // The BoosterCharge is built and opened right here, without passing through
                // Container.Append.
                new RALNEZO.Ability.BoosterCharge()
                {
                    passive = true,
                    chargePercent = 100,
                }.Open(null);

                this.usableCount -= 1;
                this.OnExecuted();

                if (this.usableCount < 1)
                {
                    // destroyAt 0 is always at or before Time.time, so if this ability sits in a
                    // dynamic list, Container.Update closes and drops it on its next pass.
                    this.destroyAt = 0;
                }
            }

            return false;
        }
    }

    public class EmergencyFuel : IAbility
    {
        const float ADDITINAL_FUEL = 12.0f;

        public override Type type { get { return Type.EmergencyFuel; } }

        public override void Open(GameObject owner)
        {
        }

        public override void Close()
        {
        }

        public override bool ProcessEvent(IEvent iEvent)
        {
            if (this.usableCount < 1)
            {
                return false;
            }

            if (MonoSingletonUndyingPassive<IngameAttb>.INST.Type == Define.IngameType.PvpMode)
            {
                return false;
            }

            if (iEvent is RunOutFuel)
            {
                float maxFuel = PlayerStock.Inst.MaxMainFuel;
                float nowFuel = PlayerStock.Inst.CurMainFuel;

                PlayerStock.Inst.MaxMainFuel = maxFuel;
                // Example: with CurMainFuel at 0 it becomes 12.0.
                PlayerStock.Inst.CurMainFuel = nowFuel + ADDITINAL_FUEL;

                this.usableCount -= 1;
                this.OnExecuted();

                if (this.usableCount < 1)
                {
                    this.destroyAt = 0;
                }

                // Returning true ends Container.OnEvent's dispatch, so no later ability sees this
                // RunOutFuel.
                return true;
            }

            return false;
        }
    }
}
