/*
 * Announces that an ability was added or removed. Instance gives a pooled object reset to added
 * true and ability null. The sender fills both and calls Execute, which notifies EventManager
 * subscribers, clears the object and releases it to the PlayerAbilityChanged pool.
 */
namespace RALNEZO
{

public class PlayerAbilityChanged : IEvent // 어빌리티 추가/제거 알림
{
    public bool added;      // true : join / false : remove
    public IAbility ability;

    public PlayerAbilityChanged() : base()
    {
    }

    public override void Init()
    {
        added   = true;
        ability = null;
    }

    public override void Dispose()
    {
        Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<PlayerAbilityChanged>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        // EXECUTE sends the Init defaults, so it always reports an addition with no ability
        // attached.
        var inst = Instance();
        inst.Execute();
    }

    public static PlayerAbilityChanged Instance()
    {
        var inst = Singleton<SimplePool<PlayerAbilityChanged>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(PlayerAbilityChanged), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(PlayerAbilityChanged), handler);
    }
}
}
