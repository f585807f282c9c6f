/*
 * Fills the building group pool on Awake from the table at Consts.buildingGroupPath.
 */
namespace RALNEZO.Content.Flyweight
{
    public class BuildingGroupPool : FlyweightPool<BuildingGroupPool, BuildingGroup>
    {
        void Awake()
        {
            paths.Add(Consts.buildingGroupPath);

            DoLoad(Load, Link, null);
        }
    }
}
