using UnityEngine;
namespace RALNEZO
{

/// <summary>
/// Announces a car passing a cell; handlers read the cell and gate object only during Notify,
/// because Execute clears them right after.
/// </summary>
public class PassingCell : IEvent  // 게임 도중 여러 개체들(건물,row 등)이 생기고 사라지는걸 구현하다보면 아래와 같이 자신들이 행동 할 구간을 체크해야 하는 경우가 있음
{                                  // cell을 이동하다 변경되는 row,group 등이 있는지 여부와  car가 passing 한다는 것을 알리는 이벤트
    public CarStock stock; 
    public Cell cell;
    public GameObject gateGo; // 이벤트 발행한 오브젝트 ( 이벤트 기능에서 go체크가 필요한 경우  )
    public bool isEnter;  // 칼럼군 새 row 열었는지 여부 isEnter = true; 

    public PassingCell() : base()
    {
    }

    public override void Init()
    {
        stock  = null;
        cell   = null;
        gateGo = null;
        // isEnter defaults to true, so a sender reporting anything else must set it false after
        // Instance().
        isEnter= true;
    }

    public override void Dispose()
    {
        Init();
    }

    public override void Execute()
    {
        Singleton<EventManager>.Inst.Notify(this);

        Dispose();
        // Released after Dispose, so a reused instance comes back already cleared before Init runs
        // again.
        Singleton<SimplePool<PassingCell>>.Inst.Release(this);
    }

    public static void EXECUTE()
    {
        // EXECUTE sends an event with only default fields, as Init leaves them; set fields through
        // Instance() before Execute when they matter.
        var inst = Instance();
        inst.Execute();
    }

    public static PassingCell Instance()
    {
        var inst = Singleton<SimplePool<PassingCell>>.Inst.Create();
        inst.Init();
        return inst;
    }
    
    public static void Register(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Register(typeof(PassingCell), handler);
    }

    public static void Unregister(EventManager.IHandler handler)
    {
        Singleton<EventManager>.Inst.Unregister(typeof(PassingCell), handler);
    }
}
}
