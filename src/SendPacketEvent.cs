/*
 * Carries an integer type and a Newtonsoft JObject to EventManager subscribers. A sender fills
 * both on an object from Instance and calls Execute. Execute asserts that type is set, notifies,
 * resets the fields and releases the object to the SendPacketEvent pool.
 */
using Newtonsoft.Json.Linq;
namespace RALNEZO
{

public class SendPacketEvent : IEvent
{
    public JObject   json;
    public int       type;

    public SendPacketEvent() : base()
    {
    }

    public override void Init()
    {
        json = null;
        type = -1;
    }

    public override void Dispose()
    {
        Init();
    }

    public override void Execute()
    {
        // type must be assigned after Instance, because the -1 that Init leaves is checked here
        // before Notify runs.
        Evaluation.ASSERT(type != -1);

        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<SendPacketEvent>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static SendPacketEvent Instance()
    {
        var inst = Singleton<SimplePool<SendPacketEvent>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(SendPacketEvent), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(SendPacketEvent), handler);
    }
}
}
