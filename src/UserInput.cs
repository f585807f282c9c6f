/*
 * Sends a notification with no payload to EventManager subscribers. Init and Dispose are empty,
 * and Execute notifies and then releases the object to the UserInput pool.
 */
namespace RALNEZO
{

public class UserInput : IEvent // 터치 입력 알림
{

    public UserInput() : base()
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
        // Handlers receive no position or other detail, only the event type.
        Singleton<EventManager>.Inst.Notify(this);
        Dispose();
        Singleton<SimplePool<UserInput>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static UserInput Instance()
    {
        var inst = Singleton<SimplePool<UserInput>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(UserInput), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(UserInput), handler);
    }
}
}
