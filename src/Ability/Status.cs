// Screens and race code name Status without a namespace, from inside RALNEZO.
global using Status = RALNEZO.Ability.Status;

namespace RALNEZO.Ability
{
    /// <summary>
    /// The four car stats as the tables give them (speed, accel, crash, boost), summed over
    /// everything that adds to them: car level, parts, part sets, driver skills and items.
    /// </summary>
    public struct Status
    {
        /// <summary>
        /// The top of each stat bar and graph.
        /// </summary>
        public const int MaxStat = 400;

        public int speedAbstract;
        public int accelAbstract;
        public int crashAbstract;
        public int boostAbstract;

        /// <summary>
        /// Durability of the car in PvP and the damage it deals to a HUV per hit.
        /// </summary>
        public int CrashPower { get { return crashAbstract; } }

        /// <summary>
        /// Length of a boost: 1 s with no boost stat, up to 5 s (as long as a skid rush) at the
        /// top of the bar.
        /// </summary>
        public float BoostSec { get { return 1f + 4f * boostAbstract / MaxStat; } }

        public void Append(Status other)
        {
            speedAbstract += other.speedAbstract;
            accelAbstract += other.accelAbstract;
            crashAbstract += other.crashAbstract;
            boostAbstract += other.boostAbstract;
        }

        public void Clear()
        {
            speedAbstract = 0;
            accelAbstract = 0;
            crashAbstract = 0;
            boostAbstract = 0;
        }

        /// <summary>
        /// Every stat at the top of its bar; the bars show a Status against this.
        /// </summary>
        public static Status MaxTotal()
        {
            Status max = new Status();
            max.speedAbstract = MaxStat;
            max.accelAbstract = MaxStat;
            max.crashAbstract = MaxStat;
            max.boostAbstract = MaxStat;
            return max;
        }
    }
}
