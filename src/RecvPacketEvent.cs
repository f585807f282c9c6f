/*
 * Carries an integer type and a Newtonsoft JObject to EventManager subscribers. A sender fills
 * type and json on an object from Instance and calls Execute. Execute notifies, resets both fields
 * and releases the object to the RecvPacketEvent pool.
 */
using Newtonsoft.Json.Linq;
namespace RALNEZO
{

public class RecvPacketEvent : IEvent
{
    public int     type = -1;
    public JObject json;
    
    public RecvPacketEvent() : base()
    {
    }

    public override void Init()
    {
        // type returns to -1, matching its initializer, so -1 marks an object whose type has not
        // been assigned.
        type = -1;
        json = null;
    }

    public override void Dispose()
    {
        Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<RecvPacketEvent>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static RecvPacketEvent Instance()
    {
        var inst = Singleton<SimplePool<RecvPacketEvent>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(RecvPacketEvent), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(RecvPacketEvent), handler);
    }
}
}
