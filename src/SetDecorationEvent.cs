/*
 * Carries a decoration change for one vehicle to EventManager subscribers. The payload is an
 * action, a vehicleGID, optional booster, decal, light and paint attributes, and an IContent. A
 * sender sets the relevant fields on an object from Instance and calls Execute. Execute notifies,
 * resets every field through Dispose and releases the object to the SetDecorationEvent pool.
 */
namespace RALNEZO
{

public class SetDecorationEvent : IEvent
{
    public Define.SetDecorationAction        action;
    public long                              vehicleGID            = 0;
    public Content.Flyweight.ItemAttrib.Booster  attribBoost          = null;
    public Content.Flyweight.ItemAttrib.Decal    attribDecal          = null;
    public Content.Flyweight.ItemAttrib.Light    attribLight          = null;
    public Content.Flyweight.ItemAttrib.Paint    attribPaint          = null;
    public IContent                          iContent          = null;

    public SetDecorationEvent() : base()
    {
    }

    public override void Init()
    {
        // Resets action to None, vehicleGID to 0 and all five references to null, so attributes
        // from an earlier send never leak into a later one.
        action                  = Define.SetDecorationAction.None;   
        vehicleGID         = 0;
        attribBoost        = null;
        attribDecal        = null;
        attribLight        = null;
        attribPaint        = null;
        iContent           = null;
    }

    public override void Dispose()
    {
        Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<SetDecorationEvent>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static SetDecorationEvent Instance()
    {
        var inst = Singleton<SimplePool<SetDecorationEvent>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(SetDecorationEvent), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(SetDecorationEvent), handler);
    } 
} // class SetDecorationEvent
} // namespace DC
