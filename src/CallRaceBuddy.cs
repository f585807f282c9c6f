/*
 * A race buddy event that carries no data and goes through EventManager: EXECUTE takes an instance
 * from its SimplePool and runs Init, then Execute passes it to Notify and releases it to the pool.
 * The event therefore must not be held after Execute, and handlers join or leave through Register
 * and Unregister.
 */
namespace RALNEZO
{

/// <summary>
/// The player called the race buddy in; the buddy's car comes onto the track.
/// </summary>
public class CallRaceBuddy : IEvent
{
    public CallRaceBuddy() : base()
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
        Singleton<SimplePool<CallRaceBuddy>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static CallRaceBuddy Instance()
    {
        var inst = Singleton<SimplePool<CallRaceBuddy>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(CallRaceBuddy), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(CallRaceBuddy), handler);
    }
}
}
