using System;
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// The four stat bars of a driver or car panel (speed, accel, crash, boost). Each bar is a
    /// UISlider or a DCSlider and may be left unassigned.
    /// </summary>
    [Serializable]
    public class AbilityBar : CommonAbilityInfo
    {
        public MonoBehaviour speed;
        public MonoBehaviour accel;
        public MonoBehaviour crash;
        public MonoBehaviour boost;

        /// <summary>
        /// Each bar shows its stat against the same stat of max.
        /// </summary>
        public void Apply(Status stat, Status max)
        {
            SetValueTarget(speed, stat.speedAbstract, max.speedAbstract, true);
            SetValueTarget(accel, stat.accelAbstract, max.accelAbstract, true);
            SetValueTarget(crash, stat.crashAbstract, max.crashAbstract, true);
            SetValueTarget(boost, stat.boostAbstract, max.boostAbstract, true);
        }

        /// <summary>
        /// Empties the bars, for a panel that shows nothing.
        /// </summary>
        public void Disable()
        {
            Apply(new Status(), Status.MaxTotal());
        }
    }
}
