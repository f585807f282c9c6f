/*
 * Pooled event with no data: Instance takes an object from SimplePool, and Execute notifies every
 * handler registered for BoostEnd, then returns the object to the pool.
 */
namespace RALNEZO
{

/// <summary>
/// The running booster has ended.
/// </summary>
public class BoostEnd : IEvent
{
    public BoostEnd() : base()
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

        Dispose();
        Singleton<SimplePool<BoostEnd>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        // Since the event carries nothing, EXECUTE is all a sender needs, and the pooled object
        // never leaves this method.
        var inst = Instance();
        inst.Execute();
    }

    public static BoostEnd Instance()
    {
        var inst = Singleton<SimplePool<BoostEnd>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(BoostEnd), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(BoostEnd), handler);
    }
}
}
