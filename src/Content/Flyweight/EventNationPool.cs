namespace RALNEZO.Content.Flyweight
{
    public class EventNationPool : FlyweightPool<EventNationPool, EventNation>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.nation);

            DoLoad(Load, Link, null);
        }

        /// <summary>
        /// The world table holds both kinds of nation; only the event ones are kept here.
        /// </summary>
        protected override void Load(CSVRow row)
        {
            string type;
            row.Get(Consts.type, out type);

            if ("event" == type)
                base.Load(row);
        }
    }
}
