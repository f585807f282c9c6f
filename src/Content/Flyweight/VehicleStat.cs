namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A car's raw stats; the upgrade rows name one per level.
    /// </summary>
    public class VehicleStat : Entity
    {
        public static VehicleStatPool POOL { get { return TableLoaderSingle<VehicleStatPool>.INST; } }

        public RALNEZO.Ability.Status Stat;

        public override void Load(CSVRow row)
        {
            base.Load(row);

            row.Get(Consts.stat_speed, out Stat.speedAbstract);
            row.Get(Consts.stat_accel, out Stat.accelAbstract);
            row.Get(Consts.stat_crash, out Stat.crashAbstract);
            row.Get(Consts.stat_boost, out Stat.boostAbstract);
        }
    }
}
