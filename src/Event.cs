/*
 * Defines the abstract base for pooled events and a template subclass that shows their lifecycle.
 * Instance takes an object from a per-type singleton SimplePool and calls Init on it. Execute
 * hands the object to EventManager's Notify, then calls Dispose and releases it back to the pool.
 */
namespace RALNEZO
{
public abstract class IEvent
{
    public IEvent trigger;


    public abstract void Execute();
    public abstract void Init();
    public abstract void Dispose();
}

public class SampleEvent : IEvent
{
    public SampleEvent() : base()
    {
    }

    public override void Init()
    {
        
    }

    public override void Dispose()
    {
     
    } 

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        // Dispose runs after Notify, so the event still holds the caller's data when it reaches
        // Notify.
        Dispose();
        Singleton<SimplePool<SampleEvent>>.Inst.Release(this);
    }

    public static SampleEvent Instance()
    {
        var inst = Singleton<SimplePool<SampleEvent>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Notify()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(SampleEvent), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(SampleEvent), handler);
    }
}



}
