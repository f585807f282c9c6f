/*
 * Request event for entering a guild battle slot, identified only by the slot number alongside the
 * session header values. Instance takes and resets a pooled object, and Execute notifies handlers
 * and then clears and releases it.
 */
using UnityEngine;
using System;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    public class EnterGuildBattleSlotReq : IEvent
    {	//Type:355
	    public Int64 type;
	    public String userid;	//http api header
	    public Int64 sessionid;	//http api header
	    public Int64 context;
	    public Int64 slot;	//길드슬롯번호
	
	    public EnterGuildBattleSlotReq()
	    {
	    }
    	
	    public override void Init()
	    {
            Singleton<SimplePool<EnterGuildBattleSlotReq>>.Inst.limit = 0;
            type = 355;
		    userid = string.Empty;
		    sessionid = 0;
		    context = 0;
		    slot = 0;
	    }

	    public override void Dispose()
	    {
            Init();
	    }

	    /// <summary>
	    /// The object returns to the pool right after notification. A handler that queues this
	    /// request for later must copy slot first, because the stored object will show 0.
	    /// </summary>
	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<EnterGuildBattleSlotReq>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
		    EnterGuildBattleSlotReq evt = Instance();
		    evt.Execute();
	    }
    	
	    public static EnterGuildBattleSlotReq Instance()
	    {
            EnterGuildBattleSlotReq evt = Singleton<SimplePool<EnterGuildBattleSlotReq>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(EnterGuildBattleSlotReq), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(EnterGuildBattleSlotReq), handler);
	    }
    }
}
