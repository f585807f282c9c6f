namespace RALNEZO.Content.Flyweight
{
    public class VehicleUpgradePool : FlyweightPool<VehicleUpgradePool, VehicleUpgrade>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.vehicleUpgrade);

            DoLoad(Load, Link, null);
        }

        /// <summary>
        /// Rows that repeat an id add a level to that line.
        /// </summary>
        protected override void Load(CSVRow row)
        {
            string id;
            row.Get(Consts.id, out id);

            VehicleUpgrade line;
            if (Get(id, out line))
            {
                line.Add(row);
                return;
            }

            base.Load(row);
        }
    }
}
