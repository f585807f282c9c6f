/*
 * Request event for buying an item with friend points; it carries only the session header values
 * and a context number. Instance hands out a reset pooled object, and Execute notifies handlers,
 * clears the fields and returns the object to the pool.
 */
using UnityEngine;
using System;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    public class BuyFriendPointItemReq : IEvent
    {	//Type:137
	    public Int64 type;
	    public String userid;	//http api header
	    public Int64 sessionid;	//http api header
	    public Int64 context;
	
	    public BuyFriendPointItemReq()
	    {
	    }
    	
	    public override void Init()
	    {
            Singleton<SimplePool<BuyFriendPointItemReq>>.Inst.limit = 0;
            type = 137;
		    userid = string.Empty;
		    sessionid = 0;
		    context = 0;
	    }

	    public override void Dispose()
	    {
            Init();
	    }

	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<BuyFriendPointItemReq>>.Inst.Release(this);
	    }

	    /// <summary>
	    /// This request has no payload fields, so EXECUTE can send it without filling anything,
	    /// though userid then stays empty and sessionid stays 0.
	    /// </summary>
	    public static void EXECUTE()
	    {
		    BuyFriendPointItemReq evt = Instance();
		    evt.Execute();
	    }
    	
	    public static BuyFriendPointItemReq Instance()
	    {
            BuyFriendPointItemReq evt = Singleton<SimplePool<BuyFriendPointItemReq>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(BuyFriendPointItemReq), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(BuyFriendPointItemReq), handler);
	    }
    }
}
