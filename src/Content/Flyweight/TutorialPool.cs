/*
 * Tutorial pool: it loads the tutorial table and records the first row read as the start step.
 */
namespace RALNEZO.Content.Flyweight
{
    public class TutorialPool : FlyweightPool<TutorialPool, Tutorial>
    {
        private Tutorial first = null;

        void Awake()
        {
            paths.Add(Consts.TablePath.tutorial);

            DoLoad(Load, Link, null);
        }

        protected override void Load(CSVRow row)
        {
            base.Load(row);

            // base.Load runs first, so the row's entity is already in the pool when Get looks it
            // up; after that, first holds the earliest row that set it.
            if (null == first)
            {
                string id;
                row.Get(Consts.id, out id);
                Get(id, out first);
            }
        }

        /// <summary>
        /// The first step of the table.
        /// </summary>
        public Tutorial GetFirst()
        {
            return first;
        }
    }
}
