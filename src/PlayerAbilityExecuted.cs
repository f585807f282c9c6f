/*
 * Announces that an ability is being used. A sender takes a reset object from Instance, assigns
 * ability, and calls Execute. Execute notifies EventManager subscribers, nulls ability through
 * Dispose and returns the object to the PlayerAbilityExecuted pool.
 */
namespace RALNEZO
{

public class PlayerAbilityExecuted : IEvent // 이벤트/어빌리티 사용
{
    public IAbility ability;   // 사용하는 어빌리티

    public PlayerAbilityExecuted() : base()
    {
    }

    public override void Init()
    {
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
        Singleton<SimplePool<PlayerAbilityExecuted>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        // Sends ability as null, since Init has just cleared it; to name a specific ability, call
        // Instance, assign ability, then call Execute.
        var inst = Instance();
        inst.Execute();
    }

    public static PlayerAbilityExecuted Instance()
    {
        var inst = Singleton<SimplePool<PlayerAbilityExecuted>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(PlayerAbilityExecuted), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(PlayerAbilityExecuted), handler);
    }
} // class PlayerAbilityExecuted
} // namespace DC
