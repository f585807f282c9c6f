/*
 * Carries one weather setup to EventManager subscribers: a name plus stock objects for ambient,
 * fog, light, sky, headlight, rain, snow and track. A sender fills them on an object from Instance
 * and calls Execute. Execute notifies, resets every field through Dispose and releases the object
 * to the WeatherChanged pool.
 */
namespace RALNEZO
{

public class WeatherChanged : IEvent // 날씨 스톡 정보 변경 알림
{
    public string name; // 날씨 이름
    public WeatherAmbient.Stock ambient; // 주변광 자료 
    public WeatherFog.Stock fog; // 안개 자료 
    public WeatherLight.Stock light; // 조명 자료
    public WeatherSky.Stock sky;  // 하늘 자료
    public WeatherHeadLight.Stock headlight; // 전조등 
    public WeatherRain.Stock rain; // 비 
    public WeatherSnow.Stock snow; // 눈
    public WeatherTrack.Stock track; // 도로표면 

    public WeatherChanged() : base()
    {
    }

    public override void Init()
    {
        // name resets to string.Empty rather than null, so handlers can read it without a null
        // check, while the eight stock fields go back to null.
        name      = string.Empty;
        ambient   = null;
        fog       = null;
        light     = null;
        sky       = null;
        headlight = null;
        rain      = null;
        snow      = null;
        track     = null;
    }

    public override void Dispose()
    {
        Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        Singleton<SimplePool<WeatherChanged>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        var inst = Instance();
        inst.Execute();
    }

    public static WeatherChanged Instance()
    {
        var inst = Singleton<SimplePool<WeatherChanged>>.Inst.Create();
        inst.Init();
        return inst;
    }

    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(WeatherChanged), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(WeatherChanged), handler);
    }
}
}
