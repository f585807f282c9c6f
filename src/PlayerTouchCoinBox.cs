/*
 * Announces that the player touched a coin box. A sender sets coin on an object from Instance and
 * calls Execute. Execute notifies EventManager subscribers, clears coin through Dispose and
 * releases the object to the PlayerTouchCoinBox pool.
 */
using UnityEngine;
namespace RALNEZO
{

public class PlayerTouchCoinBox : IEvent // 코인박스 터치
{
    public GameObject coin; // 어떤 코인박스인가

    public PlayerTouchCoinBox() : base()
    {
    }

    public override void Init()
    {
        // coin is cleared both in Instance and in Dispose, so a reused object never carries the
        // previous box into a new touch.
        coin = null;
    }

    public override void Dispose()
    {
        Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<PlayerTouchCoinBox>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static PlayerTouchCoinBox Instance()
    {
        var inst = Singleton<SimplePool<PlayerTouchCoinBox>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(PlayerTouchCoinBox), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(PlayerTouchCoinBox), handler);
    }
}
}
