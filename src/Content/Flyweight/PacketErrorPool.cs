/*
 * Loads the packet error table and adds a lookup by numeric error code.
 */
namespace RALNEZO.Content.Flyweight
{
    public class PacketErrorPool : FlyweightPool<PacketErrorPool, PacketError>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.packetError);

            DoLoad(Load, Link, null);
        }

        /// <summary>
        /// The code's decimal text is the ID that PacketError sets, e.g. 404 looks up "404".
        /// </summary>
        public bool Get(int errorCode, out PacketError entity)
        {
            return Get(errorCode.ToString(), out entity);
        }
    }
}
