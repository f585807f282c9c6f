/*
 * Request event for buying a car by its car_meta id, with a flag marking a first car. Callers get
 * a reset object from Instance, fill id and first, and then call Execute to notify handlers before
 * the object is reset and pooled again.
 */
using UnityEngine;
using System;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    public class BuyCarReq : IEvent
    {	//Type:175
	    public Int64 type;
	    public String userid;	//http api header
	    public Int64 sessionid;	//http api header
	    public Int64 context;
	    public string id;	//car_meta 아이디
	    public Int64 first;	//초기카 여부(0:default 유저의 첫번째 충전아님, 1:초기카)
	
	    public BuyCarReq()
	    {
	    }
    	
	    public override void Init()
	    {
            Singleton<SimplePool<BuyCarReq>>.Inst.limit = 0;
            type = 175;
		    userid = string.Empty;
		    sessionid = 0;
		    context = 0;
		    id = string.Empty;
		    first = 0;
	    }

	    public override void Dispose()
	    {
            Init();
	    }

	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<BuyCarReq>>.Inst.Release(this);
	    }

	    /// <summary>
	    /// EXECUTE dispatches an object straight from Instance without setting any field, so
	    /// handlers receive type 175 with an empty id and first at 0.
	    /// </summary>
	    public static void EXECUTE()
	    {
		    BuyCarReq evt = Instance();
		    evt.Execute();
	    }
    	
	    public static BuyCarReq Instance()
	    {
            BuyCarReq evt = Singleton<SimplePool<BuyCarReq>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(BuyCarReq), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(BuyCarReq), handler);
	    }
    }
}
