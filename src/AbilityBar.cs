using System;
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// The four stat bars of a driver or car panel (speed, accel, crash, boost). Each bar is a
    /// UISlider or a DCSlider, filled with the stat against the top of its bar.
    /// </summary>
    [Serializable]
    public class AbilityBar : CommonAbilityInfo
    {
        public MonoBehaviour speed;
        public MonoBehaviour accel;
        public MonoBehaviour crash;
        public MonoBehaviour boost;

        public void Apply(Status stat, Status max)
        {
            SetValueTarget(speed, stat.speedAbstract, max.speedAbstract, true);
            SetValueTarget(accel, stat.accelAbstract, max.accelAbstract, true);
            SetValueTarget(crash, stat.crashAbstract, max.crashAbstract, true);
            SetValueTarget(boost, stat.boostAbstract, max.boostAbstract, true);
        }

        /// <summary>Empties every bar and hides its number.</summary>
        public void Disable()
        {
            int max = Status.MaxStat;
            SetValueTarget(speed, 0, max, false);
            SetValueTarget(accel, 0, max, false);
            SetValueTarget(crash, 0, max, false);
            SetValueTarget(boost, 0, max, false);
        }
    }
}
