namespace RALNEZO.Content.Flyweight
{
    public class NormalNationPool : FlyweightPool<NormalNationPool, NormalNation>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.nation);

            DoLoad(Load, Link, null);
        }

        /// <summary>
        /// The world table holds both kinds of nation; only the normal ones are kept here.
        /// </summary>
        protected override void Load(CSVRow row)
        {
            string type;
            row.Get(Consts.type, out type);

            if ("normal" == type)
                base.Load(row);
        }
    }
}
