namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// The manufacture table (Table/Server/Making): one recipe a row.
    /// </summary>
    public class Making : FlyweightPool<Making, Making.Recipe>
    {
        public class Recipe : Entity
        {
        }

        void Awake()
        {
            paths.Add(Consts.TablePath.making);

            DoLoad(Load, Link, null);
        }
    }
}
