/*
 * Pooled event with no data that tells registered handlers the beginner setup is over. Instance
 * takes an object from SimplePool, and Execute notifies every handler registered for
 * BeginnerSettingEnd, then returns the object to the pool. Init and Dispose are empty because
 * there is nothing to reset.
 */
namespace RALNEZO
{

/// <summary>
/// Notify when the new player's first setup (nickname, character, vehicle) is done.
/// </summary>
public class BeginnerSettingEnd : IEvent
{

    public BeginnerSettingEnd() : base()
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
        Singleton<SimplePool<BeginnerSettingEnd>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        // EXECUTE is the one-call form, since nothing needs filling in.
        inst.Execute();
    }

    public static BeginnerSettingEnd Instance()
    {
        var inst = Singleton<SimplePool<BeginnerSettingEnd>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(BeginnerSettingEnd), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(BeginnerSettingEnd), handler);
    }
}
}
