using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Set on a booster's object in the editor: the trail and flame objects the boost shows.
    /// CatchPlayerUseBoost waits for their start delay before the boost begins.
    /// </summary>
    public class BoosterTint : MonoBehaviour
    {
        public GameObject[] targets;
    }
}
