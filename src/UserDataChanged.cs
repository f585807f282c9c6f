/*
 * Carries a content type and an IContent to EventManager subscribers. A sender sets contents and
 * iContent on an object from Instance and calls Execute. Execute notifies, resets contents to None
 * and iContent to null, and releases the object to the UserDataChanged pool.
 */
namespace RALNEZO
{

public class UserDataChanged : IEvent // 유저 데이터 변경 알림
{
    public Define.Contents contents; // 변경된 컨텐츠 타입
    public IContent iContent;

    public UserDataChanged() : base()
    {
    }

    public override void Init()
    {
        contents = Define.Contents.None;
        iContent = null;
    }

    public override void Dispose()
    {
        Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<UserDataChanged>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        // EXECUTE sends contents as None and iContent as null.
        var inst = Instance();
        inst.Execute();
    }

    public static UserDataChanged Instance()
    {
        var inst = Singleton<SimplePool<UserDataChanged>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(UserDataChanged), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(UserDataChanged), handler);
    }
}
}
