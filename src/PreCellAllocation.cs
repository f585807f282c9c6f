/*
 * Sends a data-less notification to EventManager subscribers. The class has no fields, so Init and
 * Dispose are empty, and Execute only notifies and releases the object to the PreCellAllocation
 * pool.
 */
using UnityEngine;
namespace RALNEZO
{

public class PreCellAllocation : IEvent  // 도로, pals group, 센서 등이 cell에 allocation 되기 전
{
    public PreCellAllocation() : base()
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
        // Handlers receive only the event type; nothing identifies which cell or object is
        // involved.
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<PreCellAllocation>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static PreCellAllocation Instance()
    {
        var inst = Singleton<SimplePool<PreCellAllocation>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(PreCellAllocation), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(PreCellAllocation), handler);
    }
}
}
