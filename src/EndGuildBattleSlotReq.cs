/*
 * Request event reporting the end of a guild battle slot, with the slot number and the points
 * earned. Instance resets a pooled object; callers set slot and resultpoint, and then Execute
 * notifies handlers and resets and pools the object.
 */
using UnityEngine;
using System;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    public class EndGuildBattleSlotReq : IEvent
    {	//Type:357
	    public Int64 type;
	    public String userid;	//http api header
	    public Int64 sessionid;	//http api header
	    public Int64 context;
	    public Int64 slot;	//길드슬롯번호
	    public Int64 resultpoint;	//획득 점수
	
	    public EndGuildBattleSlotReq()
	    {
	    }
    	
	    public override void Init()
	    {
            Singleton<SimplePool<EndGuildBattleSlotReq>>.Inst.limit = 0;
            type = 357;
		    userid = string.Empty;
		    sessionid = 0;
		    context = 0;
		    slot = 0;
		    // Both slot and resultpoint reset to 0, so a request sent without filling them reports
		    // slot 0 with no points.
		    resultpoint = 0;
	    }

	    public override void Dispose()
	    {
            Init();
	    }

	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<EndGuildBattleSlotReq>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
		    EndGuildBattleSlotReq evt = Instance();
		    evt.Execute();
	    }
    	
	    public static EndGuildBattleSlotReq Instance()
	    {
            EndGuildBattleSlotReq evt = Singleton<SimplePool<EndGuildBattleSlotReq>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(EndGuildBattleSlotReq), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(EndGuildBattleSlotReq), handler);
	    }
    }
}
