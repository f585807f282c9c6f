/*
 * Loads the decal car id table at Consts.decalCarIDPath into its pool.
 */
namespace RALNEZO.Content.Flyweight
{
    public class DecalCarIDHelperPool : FlyweightPool<DecalCarIDHelperPool, DecalCarIDHelper>
    {
        void Awake()
        {
            paths.Add(Consts.decalCarIDPath);

            DoLoad(Load, Link, null);
        }
    }
}
