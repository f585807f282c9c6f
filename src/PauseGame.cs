/*
 * Carries pause state to EventManager subscribers. A sender takes a reset object from Instance,
 * sets pauseType, pause and manual, and calls Execute. Execute notifies, resets the fields through
 * Dispose and releases the object to the PauseGame pool.
 */
namespace RALNEZO
{

public class PauseGame : IEvent  // 일시정지 유무 체크
{
    public Define.PauseAction pauseType;   // 일시정지 Enum
    public bool pause;  // 일시정지 중인가 아닌가
    public bool manual = true; // 사용자 스스로 일시정지 한건가

    public PauseGame() : base()
    {
    }

    public override void Init()
    {
        pauseType = Define.PauseAction.None;
        // manual goes back to true here, so a pause the user did not start needs manual set to
        // false on every send.
        manual = true;
        pause  = false;
    }

    public override void Dispose()
    {
        Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<PauseGame>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static PauseGame Instance()
    {
        var inst = Singleton<SimplePool<PauseGame>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(PauseGame), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(PauseGame), handler);
    }
}
}
