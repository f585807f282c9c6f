/*
 * Pooled event carrying one flag: the sender takes an object with Instance and sets isBlock.
 * Execute notifies every handler registered for BlockingUIDrift, then resets the flag and returns
 * the object to the pool.
 */
namespace RALNEZO
{

/// <summary>
/// Blocks (isBlock true) or frees the drift input of the in-game UI.
/// </summary>
public class BlockingUIDrift : IEvent
{
    public bool isBlock;

    public BlockingUIDrift() : base()
    {
    }

    public override void Init()
    {
        isBlock = false;
    }

    public override void Dispose()
    {
        isBlock = false;
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<BlockingUIDrift>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        // EXECUTE sends isBlock false, as Init leaves it, so it can only free the drift input;
        // blocking needs Instance, isBlock = true and then Execute.
        var inst = Instance();
        inst.Execute();
    }

    public static BlockingUIDrift Instance()
    {
        var inst = Singleton<SimplePool<BlockingUIDrift>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(BlockingUIDrift), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(BlockingUIDrift), handler);
    }
}
}
