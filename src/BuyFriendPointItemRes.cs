/*
 * Response event for a friend point purchase, returning an error code and a list of reward
 * entries, each holding a single reward string. The list is created once per object and is cleared
 * on each reset rather than replaced, so pooled objects reuse the same List.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    public class BuyFriendPointItemRes : IEvent
    {	//Type: 138
        public Int64 type;  
        public Int64 errorcode;
        public Int64 context;
        public List<Item> item = new List<Item>();	//reward:1^seqid:1^100012:10^100015:1^100013:1^100010:1
        

        public class Item
        {
	        public string rewardstr;	//profile서버와 동일한 포맷

            public void Init()
            { 
		        rewardstr = string.Empty;	//profile서버와 동일한 포맷
            }

        }
	
	
	
	    public BuyFriendPointItemRes()
	    {
	    }
    	
        public override void Init()
        {
            Singleton<SimplePool<BuyFriendPointItemRes>>.Inst.limit = 0;
            type = 138;
            errorcode = 0;
            context = 0;
            // Clearing keeps the same list instance, so a handler that keeps a reference to item
            // after Execute finds it empty. Copy the entries out during notification.
            item.Clear();
        }

	    public override void Dispose()
	    {
            Init();
	    }

	    public override void Execute()
	    {
		    // Handlers run while item is still filled; the Dispose that follows clears it before
		    // the object goes back to the pool.
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<BuyFriendPointItemRes>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
            BuyFriendPointItemRes evt = Instance();
		    evt.Execute();
	    }
    	
	    public static BuyFriendPointItemRes Instance()
	    {
            BuyFriendPointItemRes evt = Singleton<SimplePool<BuyFriendPointItemRes>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(BuyFriendPointItemRes), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(BuyFriendPointItemRes), handler);
	    }
    }
}
