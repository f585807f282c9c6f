/*
 * Carries a chosen IGameMode to EventManager subscribers. A sender sets gameMode on an object from
 * Instance and calls Execute. Execute notifies, nulls gameMode and releases the object to the
 * StageSelected pool.
 */
namespace RALNEZO
{

public class StageSelected : IEvent // 스테이지 선택
{
    public GameMode.IGameMode gameMode; // 선택된 게임 모드

    public StageSelected() : base()
    {
    }

    public override void Init()
    {
        // gameMode is cleared on reuse and on release, so a pooled object never keeps a reference
        // to a game mode between sends.
        gameMode = null;
    }

    public override void Dispose()
    {
       Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<StageSelected>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static StageSelected Instance()
    {
        var inst = Singleton<SimplePool<StageSelected>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(StageSelected), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(StageSelected), handler);
    }
}
}
