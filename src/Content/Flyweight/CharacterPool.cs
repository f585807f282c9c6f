/*
 * Loads the driver table at Consts.characterPath into the character pool.
 */
namespace RALNEZO.Content.Flyweight
{
    public class CharacterPool : FlyweightPool<CharacterPool, Character>
    {
        void Awake()
        {
            paths.Add(Consts.characterPath);

            DoLoad(Load, Link, null);
        }
    }
}
