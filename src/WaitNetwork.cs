/*
 * Carries one waiting flag to EventManager subscribers. A sender sets waiting on an object from
 * Instance and calls Execute. Execute notifies, resets waiting to false and releases the object to
 * the WaitNetwork pool.
 */
namespace RALNEZO
{

public class WaitNetwork : IEvent
{
    public bool waiting;

    public WaitNetwork() : base()
    {
    }

    public override void Init()
    {
        waiting   = false;
    }

    public override void Dispose()
    {
        Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<WaitNetwork>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        // EXECUTE sends waiting as false; to signal true, call Instance, set waiting, then call
        // Execute.
        var inst = Instance();
        inst.Execute();
    }

    public static WaitNetwork Instance()
    {
        var inst = Singleton<SimplePool<WaitNetwork>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(WaitNetwork), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(WaitNetwork), handler);
    }
}
}
