/*
 * Turns a collision into a free boost. On collision enter with a guard rail, traffic or a rival,
 * it starts a usable-item booster warm-up and spends one use. Booster and drift events set two
 * flags; these flags, or a Shield or SkidRush ability, block the trigger.
 */
using System;
using UnityEngine;

namespace RALNEZO.Ability
{
    /// <summary>
    /// 충돌시 부스터를 발동한다
    /// </summary>
    public class TurboOnImpact : IAbility
    {
        public TurboOnImpact()
        {
        }

        public override RALNEZO.Ability.Type type { get { return Type.TurboOnImpact; } }

        /// <summary>
        /// Set by BoostWarmUp or BoostStart and cleared by BoostEnd; a boost already under way
        /// blocks another.
        /// </summary>
        public bool beInBooster;
        /// <summary>
        /// True between StartDrift and EndDrift; while drifting the player is treated as shielded.
        /// </summary>
        public bool beInDrift;

        public override void Open(GameObject owner)
        {
        }

        public override void Close()
        {
        }

        public override bool ProcessEvent(IEvent iEvent)
        {
            // This check comes first, so once every use is spent the booster and drift flags stop
            // updating.
            if (usableCount < 1)
            {
                return false;
            }

            if (iEvent is PlayerCollision)//플레이어의 몸통에 들어왔을 경우
            {
                if (beInBooster)
                {
                    return false;
                }

                bool checkBeShielded = false;

                if (beInDrift || PlayerAbilityWrapper.IsExist(RALNEZO.Ability.Type.Shield)
                    || PlayerAbilityWrapper.IsExist(RALNEZO.Ability.Type.SkidRush))
                {
                    checkBeShielded = true;
                }

                if (checkBeShielded)
                {
                    return false;
                }

                PlayerCollision inColEvent = iEvent as PlayerCollision;

                // Stay and exit states are ignored, so a single contact spends at most one use.
                if (inColEvent.colState != Define.ColState.Enter)
                {
                    return false;
                }

                int layerOfCol = inColEvent.col.gameObject.layer;

                if (layerOfCol != RALNEZO.MonoSingletonUndying<Layers>.Inst.guardRailLayer
                    && layerOfCol != RALNEZO.MonoSingletonUndying<Layers>.Inst.trafficLayer
                    && layerOfCol != RALNEZO.MonoSingletonUndying<Layers>.Inst.rivalLayer)
                {
                    return false;
                }

                BoostWarmUp execute = BoostWarmUp.Instance();
                execute.type = Define.BoosterType.UsableItem;
                execute.Execute();

                --usableCount;

                OnExecuted();

                // With no uses left, destroyAt drops to 0, a time already passed.
                if (usableCount < 1)
                {
                    destroyAt = 0;
                }
            }
            else if (iEvent is BoostWarmUp || iEvent is BoostStart)
            {
                beInBooster = true;
            }
            else if (iEvent is BoostEnd)
            {
                beInBooster = false;
            }
            else if (iEvent is StartDrift)
            {
                beInDrift = true;
            }
            else if (iEvent is EndDrift)
            {
                beInDrift = false;
            }

            return false;
        }
    }
}
