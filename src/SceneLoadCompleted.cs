/*
 * Carries a scene and a loading step to EventManager subscribers. A sender sets scene and step on
 * an object from Instance and calls Execute. Execute notifies, resets both to None and releases
 * the object to the SceneLoadCompleted pool.
 */
namespace RALNEZO
{

public class SceneLoadCompleted : IEvent // title loading
{
    public Define.Scene scene;  // 타이틀 -> 로딩 -> 인게임 -> 리절트
    public Loading.Step step;   // 로딩할 페이즈

    public SceneLoadCompleted() : base()
    {
    }

    public override void Init()
    {
        // Both start at None, so EXECUTE notifies with no scene and no step.
        step  = Loading.Step.None;
        scene = Define.Scene.None;
    }

    public override void Dispose()
    {
       Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<SceneLoadCompleted>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static SceneLoadCompleted Instance()
    {
        var inst = Singleton<SimplePool<SceneLoadCompleted>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(SceneLoadCompleted), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(SceneLoadCompleted), handler);
    }
}
}
