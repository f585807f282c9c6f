/*
 * Request event for buying a shop item by shopid, naming the car gid to fit it to, the part slot
 * and an option value. Instance resets a pooled object; callers fill these fields and call
 * Execute, which notifies handlers and then resets and pools the object.
 */
using UnityEngine;
using System;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    public class BuyShopItemReq : IEvent
    {	//Type:135
	    public Int64 type;
	    public String userid;	//http api header
	    public Int64 sessionid;	//http api header
	    public Int64 context;
	    public string shopid;
	    public Int64 cargid;	//장착될 차량 gid
	    public Int64 carslot;	//부품 유형
	    public Int64 optionval;	//코스튬 선택 여부
	
	    public BuyShopItemReq()
	    {
	    }
    	
	    public override void Init()
	    {
            Singleton<SimplePool<BuyShopItemReq>>.Inst.limit = 0;
            type = 135;
		    userid = string.Empty;
		    sessionid = 0;
		    context = 0;
		    shopid = string.Empty;
		    cargid = 0;
		    carslot = 0;
		    // All three car fields default to 0 on reset, so a request filled only with shopid
		    // reaches handlers with cargid, carslot and optionval at 0.
		    optionval = 0;
	    }

	    public override void Dispose()
	    {
            Init();
	    }

	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<BuyShopItemReq>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
		    BuyShopItemReq evt = Instance();
		    evt.Execute();
	    }
    	
	    public static BuyShopItemReq Instance()
	    {
            BuyShopItemReq evt = Singleton<SimplePool<BuyShopItemReq>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(BuyShopItemReq), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(BuyShopItemReq), handler);
	    }
    }
}
