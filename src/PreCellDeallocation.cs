/*
 * Broadcasts a Cell reference to EventManager subscribers. A sender sets cell on an object from
 * Instance and calls Execute. Execute notifies, nulls cell and releases the object to the
 * PreCellDeallocation pool.
 */
using UnityEngine;
namespace RALNEZO
{

public class PreCellDeallocation : IEvent   // 도로 객체, pals group, 센서 등이 셀에서 deallocation 되기 전
{
    public Cell cell;

    public PreCellDeallocation() : base()
    {
    }

    public override void Init()
    {
        cell = null;
    }

    public override void Dispose()
    {
       cell = null;
    }

    public override void Execute()
    {
        // cell is still set while Notify runs and is cleared only by the Dispose that follows.
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<PreCellDeallocation>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static PreCellDeallocation Instance()
    {
        var inst = Singleton<SimplePool<PreCellDeallocation>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(PreCellDeallocation), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(PreCellDeallocation), handler);
    }
}
}
