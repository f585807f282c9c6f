/*
 * Flat stat ability: GetStat appends its Status to the running total, which is how
 * IAbility.GetStatus adds up stats.
 */
using UnityEngine;

namespace RALNEZO.Ability
{
    public class Stat : IAbility
    {
        public Stat()
        {
        }

        public override RALNEZO.Ability.Type type
        {
            get { return RALNEZO.Ability.Type.AllStat; }
        }

        public Status stat = default(Status);

        public override void GetStat(ref Status _stat)
        {
            _stat.Append(stat);
        }
    }
}
