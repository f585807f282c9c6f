/*
 * Pooled event carrying the booster kind: the sender takes an object with Instance and sets type.
 * Execute notifies every handler registered for BoostWarmUp, then resets type to None and returns
 * the object to the pool.
 */
namespace RALNEZO
{

/// <summary>
/// A booster of the given kind is about to start; the gauge is locked until it starts.
/// </summary>
public class BoostWarmUp : IEvent
{
    public Define.BoosterType type;

    public BoostWarmUp() : base()
    {
    }

    public override void Init()
    {
        type = Define.BoosterType.None;
    }

    /// <summary>
    /// Resetting type to None here means a pooled object never carries an old booster kind into its
    /// next use.
    /// </summary>
    public override void Dispose()
    {
        type = Define.BoosterType.None;
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<BoostWarmUp>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static BoostWarmUp Instance()
    {
        var inst = Singleton<SimplePool<BoostWarmUp>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(BoostWarmUp), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(BoostWarmUp), handler);
    }
}
}
