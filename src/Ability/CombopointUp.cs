/*
 * Combo ability: adds amplify percent of the combo points to the bonus, truncated to an integer,
 * so 255 points at amplify 10 adds 25; it then announces that it fired.
 */
using UnityEngine;

namespace RALNEZO.Ability
{
    public class CombopointUp : IAbility
    {
        public CombopointUp()
        {
        }

        public override RALNEZO.Ability.Type type { get { return Type.ComboAmp; } }

        public int amplify;

        public override void OnCombo(long comboPoint, ref long additinal)
        {
            additinal += (int)(comboPoint * (amplify * 0.01f));
            OnExecuted();
        }
    }
}
