/*
 * A high-speed combo event with no data, sent through EventManager: Instance draws an object from
 * SimplePool and calls Init, and Execute notifies the registered handlers before releasing it to
 * the pool. Because of that release the object must not be kept after Execute, and handlers use
 * Register and Unregister.
 */
namespace RALNEZO
{

/// <summary>
/// The player keeps a high speed long enough to count a combo.
/// </summary>
public class ComboOnHighSpeed : IEvent
{
    public ComboOnHighSpeed() : base()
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
        Singleton<SimplePool<ComboOnHighSpeed>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static ComboOnHighSpeed Instance()
    {
        var inst = Singleton<SimplePool<ComboOnHighSpeed>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(ComboOnHighSpeed), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(ComboOnHighSpeed), handler);
    }
}
}
