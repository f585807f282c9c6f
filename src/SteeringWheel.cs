/*
 * Carries one Define.UserInput value to EventManager subscribers. A sender sets input on an object
 * from Instance and calls Execute. Execute notifies, resets input to None and releases the object
 * to the SteeringWheel pool.
 */
namespace RALNEZO
{

public class SteeringWheel : IEvent // 조작 입력 알림
{
    public Define.UserInput input;

    public SteeringWheel() : base()
    {
    }

    public override void Init()
    {
        input = Define.UserInput.None;
    }

    public override void Dispose()
    {
        // Performs the same reset as Init, written out directly, because input is the only field.
        input = Define.UserInput.None;
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<SteeringWheel>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static SteeringWheel Instance()
    {
        var inst = Singleton<SimplePool<SteeringWheel>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(SteeringWheel), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(SteeringWheel), handler);
    }
}
}
