/*
 * Pooled event carrying the booster kind: the sender takes an object with Instance and sets type.
 * Execute notifies every handler registered for BoostStart, then resets type to None and returns
 * the object to the pool.
 */
namespace RALNEZO
{

/// <summary>
/// A booster of the given kind has started: the car runs at boost speed until BoostEnd.
/// </summary>
public class BoostStart : IEvent
{
    public Define.BoosterType type;

    public BoostStart() : base()
    {
    }

    public override void Init()
    {
        type = Define.BoosterType.None;
    }

    public override void Dispose()
    {
        type = Define.BoosterType.None;
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<BoostStart>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        // EXECUTE sends type None, as Init leaves it; a sender that names the kind must use
        // Instance, set type and call Execute.
        var inst = Instance();
        inst.Execute();
    }

    public static BoostStart Instance()
    {
        var inst = Singleton<SimplePool<BoostStart>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(BoostStart), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(BoostStart), handler);
    }
}
}
