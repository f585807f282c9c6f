/*
 * Loads the option table into a pool of Option entities keyed by ID.
 */
namespace RALNEZO.Content.Flyweight
{
    public class OptionPool : FlyweightPool<OptionPool, Option>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.option);

            DoLoad(Load, Link, null);
        }
    }
}
