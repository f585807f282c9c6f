/*
 * Pooled event with no data that tells registered handlers the settings have been reloaded.
 * Instance takes an object from SimplePool, and Execute notifies every handler registered for
 * BinaryPropertyUpdated, then returns the object to the pool.
 */
namespace RALNEZO
{

/// <summary>
/// Notify after the settings file has been downloaded and parsed, so holders of its values read them again.
/// </summary>
public class BinaryPropertyUpdated : IEvent
{

    public BinaryPropertyUpdated() : base()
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
        // Handlers run inside this call; the object goes back to the pool right after, so none of
        // them should keep it.
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<BinaryPropertyUpdated>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static BinaryPropertyUpdated Instance()
    {
        var inst = Singleton<SimplePool<BinaryPropertyUpdated>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(BinaryPropertyUpdated), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(BinaryPropertyUpdated), handler);
    }
}
}
