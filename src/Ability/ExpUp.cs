/*
 * Experience ability that only holds an amplify percentage and overrides no event hook.
 */
using UnityEngine;

namespace RALNEZO.Ability
{
    public class ExpUp : IAbility
    {
        public ExpUp()
        {
        }

        public override RALNEZO.Ability.Type type { get { return Type.ExpAmp; } }

        public int amplify;
    }
}
