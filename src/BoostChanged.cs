/*
 * Pooled event carrying the booster gauge: the sender takes an object with Instance and sets cur
 * and max. Execute notifies every handler registered for BoostChanged, then zeroes both fields and
 * returns the object to the pool.
 */
namespace RALNEZO
{

/// <summary>
/// The booster gauge changed: cur of max.
/// </summary>
public class BoostChanged : IEvent
{
    public float cur;
    public float max;

    /// <summary>The gauge's fill, 0 to 1 (0 while max is 0).</summary>
    public float ratio
    {
        // For example, cur 30 of max 120 gives 0.25, and cur 150 of 120 is clamped to 1. When max
        // is 0 the result is 0, with no division.
        get { return 0.0f < max ? UnityEngine.Mathf.Clamp01(cur / max) : 0.0f; }
    }

    /// <summary>True once the gauge is full.</summary>
    public bool fullCharged
    {
        // With max 0 this stays false, even when cur is also 0.
        get { return 0.0f < max && max <= cur; }
    }

    public BoostChanged() : base()
    {
    }

    public override void Init()
    {
        cur = 0.0f;
        max = 0.0f;
    }

    public override void Dispose()
    {
        cur = 0.0f;
        max = 0.0f;
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<BoostChanged>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static BoostChanged Instance()
    {
        var inst = Singleton<SimplePool<BoostChanged>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(BoostChanged), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(BoostChanged), handler);
    }
}
}
