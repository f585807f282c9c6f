/*
 * Pooled event announcing that a vehicle body has appeared: Instance takes an object from
 * SimplePool and clears it, the sender fills gameObjRef, and Execute notifies every handler
 * registered for this type, then clears the field and returns the object to the pool.
 */
namespace RALNEZO
{

/// <summary>
/// A vehicle body has appeared on the track; gameObjRef holds the vehicle's GameObject weakly.
/// </summary>
public class AppearVehicles : IEvent
{
    public System.WeakReference gameObjRef;

    public AppearVehicles() : base()
    {
    }

    public override void Init()
    {
        gameObjRef = null;
    }

    public override void Dispose()
    {
        gameObjRef = null;
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        // Once released, the object may be handed out again, so neither senders nor handlers
        // should keep it.
        Singleton<SimplePool<AppearVehicles>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static AppearVehicles Instance()
    {
        var inst = Singleton<SimplePool<AppearVehicles>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(AppearVehicles), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(AppearVehicles), handler);
    }
}
}
