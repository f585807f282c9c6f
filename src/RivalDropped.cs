/*
 * Carries a car's CarStock and the race standings to EventManager subscribers: racer count, alive
 * count and the player's place. A sender fills these on an object from Instance and calls Execute.
 * Execute notifies, resets the fields and releases the object to the RivalDropped pool.
 */
namespace RALNEZO
{

public class RivalDropped : IEvent
{
    public CarStock stock; // 떨어지는 차량
    public int      numRacers;  // 경주자 숫자
    public int      numAliveRacers; // RIVAL 생존자 수
    public int      playerPlace;    // 플레이어 순위

    public RivalDropped() : base()
    {
    }

    public override void Init()
    {
        // Every field returns to null or 0, so each send must supply all four values; nothing
        // carries over from an earlier drop.
        stock           = null;
        numRacers       = 0;
        numAliveRacers  = 0;
        playerPlace     = 0;
    }

    public override void Dispose()
    {
       Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<RivalDropped>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static RivalDropped Instance()
    {
        var inst = Singleton<SimplePool<RivalDropped>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(RivalDropped), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(RivalDropped), handler);
    }
} // class RivalDropped
} // namespace DC
