using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Small "new" badge on a button; it shows while something waits for the player.
    /// </summary>
    public class MiniAlarm : MonoBehaviour
    {
        /// <summary>
        /// The crew screen's badge: shown while players wait for the crew to take them in.
        /// </summary>
        public class JoinCrewAlarm : MiniAlarm
        {
        }

        public bool Enable
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }
    }
}
