/*
 * Carries a snapshot of the player's travel to EventManager subscribers: total distance, position,
 * next checkpoint index and distance, checkpoint spacing and speed. A sender fills these on an
 * object from Instance and calls Execute. Execute notifies, zeroes every field through Dispose and
 * releases the object to the PlayerMoved pool.
 */
using UnityEngine;
namespace RALNEZO
{

public class PlayerMoved : IEvent // 플레이어가 주행중일때 이동 정보 알림
{
    public double      totalMoved;  // 플레이어가 이동한 총 거리
    public Vector3     curPos;  // 플레이어의 position
    public uint        nextCheckPointIndex; // 다음 체크포인트 index
    public double      nextCheckPointPos;   // 다음 체크포인트 거리
    public float       checkPointInterval;  // 체크포인트 간격
    public float       speed;   // 현재 속도

    public PlayerMoved() : base()
    {
    }

    public override void Init()
    {
        nextCheckPointIndex = 0;
        // The chained assignment stores 0.0f into both doubles and the float, so all three
        // distance fields start at zero together.
        totalMoved          = nextCheckPointPos   = checkPointInterval = 0.0f;
        curPos              = Vector3.zero;
        speed               = 0.0f;
    }

    public override void Dispose()
    {
        Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<PlayerMoved>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        // EXECUTE sends the all-zero state left by Init; real movement data needs Instance, the
        // field assignments, then Execute.
        var inst = Instance();
        inst.Execute();
    }

    public static PlayerMoved Instance()
    {
        var inst = Singleton<SimplePool<PlayerMoved>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(PlayerMoved), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(PlayerMoved), handler);
    }
}
}
