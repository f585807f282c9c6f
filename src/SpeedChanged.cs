/*
 * Carries maximum and current speed values to EventManager subscribers. A sender sets maxKM and
 * curKM on an object from Instance and calls Execute. Execute notifies, zeroes both values and
 * releases the object to the SpeedChanged pool.
 */
namespace RALNEZO
{

/// <summary>
/// Player의 현재 속도가 n KM만큼 변화했을 때 Notify 
/// </summary>
public class SpeedChanged : IEvent // 스피드 변경 스피드 체크
{
    public float maxKM;
    public float curKM;

    public SpeedChanged() : base()
    {
    }

    public override void Init()
    {
        maxKM = curKM = 0.0f;
    }

    public override void Dispose()
    {
        // Zeroes the same two fields as Init, so both methods leave the object in an identical
        // state.
        maxKM = curKM = 0.0f;
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<SpeedChanged>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static SpeedChanged Instance()
    {
        var inst = Singleton<SimplePool<SpeedChanged>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(SpeedChanged), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(SpeedChanged), handler);
    }
}
}
