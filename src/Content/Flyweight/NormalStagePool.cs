/*
 * Loads the world stage table into a pool of NormalStage entities keyed by ID.
 */
namespace RALNEZO.Content.Flyweight
{
    public class NormalStagePool : FlyweightPool<NormalStagePool, NormalStage>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.normalStage);

            DoLoad(Load, Link, null);
        }
    }
}
