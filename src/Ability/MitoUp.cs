/*
 * Mito ability: adds amplify percent of mito to the bonus, truncated to an integer, so 199 mito at
 * amplify 5 (about 9.95) adds 9.
 */
using UnityEngine;

namespace RALNEZO.Ability
{
    public class MitoUp : IAbility
    {
        public MitoUp()
        {
        }

        public override RALNEZO.Ability.Type type { get { return Type.MitoAmp; } }

        public int amplify;

        public override void OnMito(long mito, ref long additinal)
        {
            additinal += (int)(mito * (amplify * 0.01f));
            OnExecuted();
        }
    }
}
