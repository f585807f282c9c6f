/*
 * Loads the decal id table at Consts.decalIDPath into its pool.
 */
namespace RALNEZO.Content.Flyweight
{
    public class DecalIDHelperPool : FlyweightPool<DecalIDHelperPool, DecalIDHelper>
    {
        void Awake()
        {
            paths.Add(Consts.decalIDPath);

            DoLoad(Load, Link, null);
        }
    }
}
