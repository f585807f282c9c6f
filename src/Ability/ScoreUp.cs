/*
 * Score ability: adds amplify percent of the score to the bonus, truncated to an integer, so 1005
 * points at amplify 3 (about 30.15) adds 30.
 */
using UnityEngine;

namespace RALNEZO.Ability
{
    public class ScoreUp : IAbility
    {
        public ScoreUp()
        {
        }

        public override RALNEZO.Ability.Type type { get { return Type.ScoreAmp; } }

        public int amplify;

        public override void OnScore(long score, ref long additinal)
        {
            additinal += (int)(score * (amplify * 0.01f));
            OnExecuted();
        }
    }
}
