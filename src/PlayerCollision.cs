/*
 * Applies collision penalties to the player, then broadcasts the collision to EventManager
 * subscribers. A sender takes a reset object from Instance, sets col, colState and the flags, and
 * calls Execute. Execute compares col's layer with layer numbers held by the Layers singleton.
 * Unless the player is drifting or holds a Shield or SkidRush ability, it changes PlayerStock
 * speed, combo and booster charge. It then notifies, resets and releases the object to the pool.
 */
using UnityEngine;
namespace RALNEZO
{

public class PlayerCollision : IEvent // 플레이어 벽, 차량 충돌체크
{
    public bool drift;  // 드리프트 중인지 여부
    public bool boost;  // 부스터 사용 중인지 체크
    public bool collision;  // 충돌 여부
    public bool isShield;   // 실드 사용 중인가 체크
    public GameObject col;  // 충돌대상 
    public Define.ColState colState;    // 충돌체크 ( enter / stay / exit ) 

    public PlayerCollision() : base()
    {
    }

    public override void Init()
    {
        drift     = false;
        boost     = false;
        collision = false;
        isShield  = false;
        col        = null;
        colState   = Define.ColState.None;
    }
    public override void Dispose()
    {
        Init();
    }

    public override void Execute()
    {
        int guardRailLayer = MonoSingletonUndying<Layers>.Inst.guardRailLayer;
        int trafficLayer   = MonoSingletonUndying<Layers>.Inst.trafficLayer;
        int HUVLayer       = MonoSingletonUndying<Layers>.Inst.HUVLayer;
        int rivalLayer     = MonoSingletonUndying<Layers>.Inst.rivalLayer;  // 상대방 rival Car

        // col must be assigned before Execute, because its layer is read here before any branch.
        int layer          = col.gameObject.layer;
        
        if(drift == false && PlayerAbilityWrapper.IsExist(RALNEZO.Ability.Type.Shield) == false && PlayerAbilityWrapper.IsExist(RALNEZO.Ability.Type.SkidRush) == false)
        {
            if(colState == Define.ColState.Enter)
            {
                if(guardRailLayer == layer || trafficLayer == layer || rivalLayer == layer)
                {
                    // An Enter against a guard rail, traffic or rival car multiplies speed by 0.8,
                    // so 150 becomes 120, and a second hit right after takes it to 96.
                    PlayerStock.Inst.curSpeed *= 0.8f;  // 20% 스피드 Down 
                    ComboController.Inst.Reset();  // 충돌 -> 콤보 초기화
                    BoosterController.Inst.Lose(MonoSingletonUndying<Pref>.Inst.interAct.boosterCharge.loseOnCrash); // 충돌 -> 부스터 게이지 깍기
                }
            }
            else if(colState == Define.ColState.Stay)
            {
                if(trafficLayer == layer || HUVLayer == layer)
                {
                    // Staying in contact with traffic or a HUVLayer object drains 10 speed per
                    // second, scaled by frame time; at 60 frames per second that is about 0.17 per
                    // frame.
                    PlayerStock.Inst.curSpeed -= 10.0f * Time.deltaTime;
                }
            }
        }

        // Listeners are notified whether or not a penalty applied above.
        Singleton<EventManager>.Inst.Notify(this);
        Dispose();
        Singleton<SimplePool<PlayerCollision>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static PlayerCollision Instance()
    {
        var inst = Singleton<SimplePool<PlayerCollision>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(PlayerCollision), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(PlayerCollision), handler);
    }
}
}
