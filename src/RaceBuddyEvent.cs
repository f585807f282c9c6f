/*
 * Sends a notification with no payload to EventManager subscribers; Execute notifies and then
 * releases the object to the RaceBuddyEvent pool.
 */
namespace RALNEZO
{

public class RaceBuddyEvent : IEvent
{
    public RaceBuddyEvent() : base()
    {
    }

    public override void Init()
    {    
    }

    public override void Dispose()
    {   
        // Init is empty, so this call leaves the object unchanged; any field added to the class
        // would need resetting in Init to be cleared here.
        Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<RaceBuddyEvent>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static RaceBuddyEvent Instance()
    {
        var inst = Singleton<SimplePool<RaceBuddyEvent>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(RaceBuddyEvent), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(RaceBuddyEvent), handler);
    }
}
}
