/*
 * Quest pool: Awake queues the quest table, which the loading controller reads later.
 */
namespace RALNEZO.Content.Flyweight
{
    public class QuestPool : FlyweightPool<QuestPool, Quest>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.quest);

            DoLoad(Load, Link, null);
        }
    }
}
