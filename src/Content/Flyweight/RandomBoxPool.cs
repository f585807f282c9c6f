namespace RALNEZO.Content.Flyweight
{
    public class RandomBoxPool : FlyweightPool<RandomBoxPool, RandomBox>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.randombox);

            DoLoad(Load, Link, null);
        }

        /// <summary>
        /// Rows that repeat a box id add an entry to that box.
        /// </summary>
        protected override void Load(CSVRow row)
        {
            string id;
            row.Get(Consts.id, out id);

            RandomBox box;
            if (Get(id, out box))
            {
                box.Add(row);
                return;
            }

            base.Load(row);
        }
    }
}
