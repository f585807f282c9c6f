/*
 * Carries a shop colour action to EventManager subscribers. The payload is the action, a colour, a
 * shop entry, the isCreateCar flag and a dictionary of colours keyed by string. A sender fills
 * these on an object from Instance and calls Execute. Execute notifies, resets the fields through
 * Dispose and releases the object to the ShopColorCustomEvent pool.
 */
using System.Collections.Generic;
namespace RALNEZO
{

public class ShopColorCustomEvent : IEvent
{
    public Define.ShopColorCustomAction           action;
    public UnityEngine.Color                       color;
    public Content.Flyweight.Shop                  shop;
    public bool                                    isCreateCar; // true일 경우, 차량이 있는 경우 AfterImage 세팅
                                                                // false일 경우, 차량이 없는 경우 Rotate y Angle: -60 aka BBL
    public Dictionary<string, UnityEngine.Color>   decorationCustomList;

    public ShopColorCustomEvent() : base()
    {
    }

    public override void Init()
    {
        action   = Define.ShopColorCustomAction.None;
        // The default colour is red, so a sender that leaves color unset sends red.
        color         = UnityEngine.Color.red;
        shop          = null;
        isCreateCar   = false;
        // The dictionary is replaced rather than cleared, so each Init allocates a new one, and a
        // handler that kept the previous dictionary still holds its entries.
        decorationCustomList = new Dictionary<string, UnityEngine.Color>();
    }

    public override void Dispose()
    {
        Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<ShopColorCustomEvent>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static ShopColorCustomEvent Instance()
    {
        var inst = Singleton<SimplePool<ShopColorCustomEvent>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(ShopColorCustomEvent), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(ShopColorCustomEvent), handler);
    }
} // class ShopColorCustomEvent
} // namespace DC
