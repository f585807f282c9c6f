/*
 * Carries an IGameMode to EventManager subscribers. A sender sets mode on an object from Instance
 * and calls Execute. Execute notifies, nulls mode and releases the object to the StartGameMode
 * pool.
 */
namespace RALNEZO
{

public class StartGameMode : IEvent // 모드 스타트 초기 설정
{
    public GameMode.IGameMode mode; // 시작할 게임 모드

    public StartGameMode() : base()
    {
    }

    public override void Init()
    {
        mode = null;
    }

    public override void Dispose()
    {
       Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<StartGameMode>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        // EXECUTE sends mode as null, because nothing assigns it between Init and Execute.
        var inst = Instance();
        inst.Execute();
    }

    public static StartGameMode Instance()
    {
        var inst = Singleton<SimplePool<StartGameMode>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(StartGameMode), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(StartGameMode), handler);
    }
} // StartGameMode
} // namespace DC
