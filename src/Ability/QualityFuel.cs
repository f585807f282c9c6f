/*
 * Fuel ability used up on engine start: each use raises sub-fuel capacity to match main fuel and
 * adds 7 to current sub fuel.
 */
using System;
using UnityEngine;

namespace RALNEZO.Ability
{
    /// <summary>
    /// 연료 페이로드 전수 강화
    /// </summary>
    public class QualityFuel : IAbility
    {
        public QualityFuel()
        {
        }

        public override RALNEZO.Ability.Type type { get { return Type.QualityFuel; } }

        private float additinalFuel = 7;

        public override void Open(GameObject owner)
        {
        }

        public override void Close()
        {
        }

        /// <summary>
        /// Always returns false, so the event still reaches other abilities. When usableCount
        /// reaches zero, destroyAt drops from its float.MaxValue default to 0, a time already
        /// passed.
        /// </summary>
        public override bool ProcessEvent(IEvent iEvent)
        {
            if (usableCount < 1)
            {
                return false;
            }

            if (iEvent is EngineStart)
            {
                PlayerStock ownerStat = PlayerStock.Inst;
                ownerStat.MaxSubFuel = ownerStat.MaxMainFuel;
                ownerStat.CurSubFuel += additinalFuel;

                --usableCount;

                OnExecuted();

                if (usableCount < 1)
                {
                    destroyAt = 0;
                }
            }

            return false;
        }
    }
}
