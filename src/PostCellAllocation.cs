/*
 * Broadcasts a Cell reference to EventManager subscribers. A sender sets cell on an object from
 * Instance and calls Execute. Execute notifies, drops the cell reference and releases the object
 * to the PostCellAllocation pool.
 */
using UnityEngine;
namespace RALNEZO
{

public class PostCellAllocation : IEvent   // 도로 객체, pals group, 센서 등이 셀로 Allocation 할당된 후 다음 모듈을 실행하게 하기 위해
{
    public Cell cell;

    public PostCellAllocation() : base()
    {
    }

    public override void Init()
    {
        cell = null;
    }

    public override void Dispose()
    {
        // Clears cell directly rather than through Init, with the same result, because cell is the
        // only field.
        cell = null;
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<PostCellAllocation>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static PostCellAllocation Instance()
    {
        var inst = Singleton<SimplePool<PostCellAllocation>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(PostCellAllocation), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(PostCellAllocation), handler);
    }
}
}
