/*
 * A close-pass event sent through EventManager: Instance takes an object from SimplePool and calls
 * Init, which clears isRight, so a reused object always starts false. A sender sets isRight
 * between Instance and Execute. Execute notifies handlers, then Dispose and Release return the
 * object to the pool, so it must not be used afterwards.
 */
namespace RALNEZO
{

/// <summary>
/// The player passed close by a traffic car; isRight tells on which side it passed.
/// </summary>
public class ComboOnDangerousDrive : IEvent
{
    public bool isRight;

    public ComboOnDangerousDrive() : base()
    {
    }

    public override void Init()
    {
        isRight = false;
    }

    public override void Dispose()
    {
        isRight = false;
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<ComboOnDangerousDrive>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static ComboOnDangerousDrive Instance()
    {
        var inst = Singleton<SimplePool<ComboOnDangerousDrive>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(ComboOnDangerousDrive), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(ComboOnDangerousDrive), handler);
    }
}
}
