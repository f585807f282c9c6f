/*
 * Moves the player's checkpoint target forward, plays a jump effect and broadcasts to EventManager
 * subscribers. Execute updates PlayerStock's next checkpoint position and index, then creates an
 * FX from FXManager. It opens the FX with an EffectInput that has no owner target and is neither
 * managed nor following, and plays it. Finally it notifies and releases the object to its pool;
 * the class has no fields to reset.
 */
namespace RALNEZO
{

public class PlayerPassCheckPoint : IEvent
{
    public PlayerPassCheckPoint() : base()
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
        var stock       = PlayerStock.Inst;
        // For example, TotalMoved 1250 and a configured distance of 500 give a next position of
        // 1750.
        stock.nextCheckPontPos  = stock.TotalMoved + MonoSingletonUndying<Pref>.Inst.checkPoint.distance;
        stock.nextCheckPontIndex++;

        var fx        = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.JUMP);
        var effectIn  = new EffectInput();
        effectIn.Init();
        effectIn.owner.Target = null;
        effectIn.location     = Define.Attachement.Root;
        effectIn.managed      = false;
        effectIn.followOwner  = false;
        fx.Open(effectIn);
        fx.Play();

        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<PlayerPassCheckPoint>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static PlayerPassCheckPoint Instance()
    {
        var inst = Singleton<SimplePool<PlayerPassCheckPoint>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(PlayerPassCheckPoint), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(PlayerPassCheckPoint), handler);
    }
}
}
