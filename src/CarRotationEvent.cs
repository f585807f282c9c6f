/*
 * A car rotation event with no fields, sent through EventManager: Instance takes an object from
 * SimplePool and calls Init, and Execute runs Notify before Dispose and Release return it to the
 * pool. Nothing should keep the object after Execute, and handlers subscribe or leave through
 * Register and Unregister.
 */
namespace RALNEZO
{

/// <summary>
/// The garage's viewed car is being swapped, so its rotation starts over.
/// </summary>
public class CarRotationEvent : IEvent
{
    public CarRotationEvent() : base()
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
        Singleton<SimplePool<CarRotationEvent>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static CarRotationEvent Instance()
    {
        var inst = Singleton<SimplePool<CarRotationEvent>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(CarRotationEvent), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(CarRotationEvent), handler);
    }
}
}
