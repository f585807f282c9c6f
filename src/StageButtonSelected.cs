/*
 * Sends a notification with no payload to EventManager subscribers. Init and Dispose are empty,
 * and Execute notifies and releases the object to the StageButtonSelected pool.
 */
namespace RALNEZO
{

public class StageButtonSelected : IEvent
{
    public StageButtonSelected() : base()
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
        // With no fields, handlers learn only that the event fired and get no further detail.
        Singleton<EventManager>.Inst.Notify(this);
        Dispose();
        Singleton<SimplePool<StageButtonSelected>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static StageButtonSelected Instance()
    {
        var inst = Singleton<SimplePool<StageButtonSelected>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(StageButtonSelected), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(StageButtonSelected), handler);
    }
}
}
