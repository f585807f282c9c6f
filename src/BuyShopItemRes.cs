using UnityEngine;
using System;
using System.Collections.Generic;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    /// <summary>
    /// Reply of type 136. It lists the items that were added and the items that were removed by the
    /// purchase.
    /// </summary>
    public class BuyShopItemRes : IEvent
    {	//Type: 136
        public Int64 type;  
        public Int64 errorcode;
        public Int64 context;
        public List<Item> item = new List<Item>();
        public List<Itemdel> itemdel = new List<Itemdel>();
        

        public class Item
        {
	        public Int64 gid;	//index 값
	        public string id;	//아이템 메타 id
	        /// <summary>
	        /// A stack of 0 means permanent use. Any other value is a stack count or a time-limited
	        /// term.
	        /// </summary>
	        public Int64 stack;	//스택 수 또는 기간제(d.date) 0:영구사용
	        public Int64 upgrade;	//차량 부품 업그레이드 레벨 (.ext)
	        public Int64 optionval;	//아이템 옵션
	        public Int64 cargid;	//아이템이 장착될 슬롯
	        public Int64 carslot;	//부품 타입, (.sub_ct, .ext)

            public void Init()
            { 
		        gid = 0;	//index 값
		        id = string.Empty;	//아이템 메타 id
		        stack = 0;	//스택 수 또는 기간제(d.date) 0:영구사용
		        upgrade = 0;	//차량 부품 업그레이드 레벨 (.ext)
		        optionval = 0;	//아이템 옵션
		        cargid = 0;	//아이템이 장착될 슬롯
		        carslot = 0;	//부품 타입, (.sub_ct, .ext)
            }

        }
        
        /// <summary>
        /// The same layout as Item, but listing inventory entries the purchase consumed or removed.
        /// </summary>
        public class Itemdel
        {
	        public Int64 gid;	//index 값
	        public string id;	//아이템 메타 id
	        public Int64 stack;	//스택 수 또는 기간제(d.date) 0:영구사용
	        public Int64 upgrade;	//차량 부품 업그레이드 레벨 (.ext)
	        public Int64 optionval;	//아이템 옵션
	        public Int64 cargid;	//아이템이 장착될 슬롯
	        public Int64 carslot;	//부품 타입, (.sub_ct, .ext)

            public void Init()
            { 
		        gid = 0;	//index 값
		        id = string.Empty;	//아이템 메타 id
		        stack = 0;	//스택 수 또는 기간제(d.date) 0:영구사용
		        upgrade = 0;	//차량 부품 업그레이드 레벨 (.ext)
		        optionval = 0;	//아이템 옵션
		        cargid = 0;	//아이템이 장착될 슬롯
		        carslot = 0;	//부품 타입, (.sub_ct, .ext)
            }

        }
	
	
	
	    public BuyShopItemRes()
	    {
	    }
    	
	    /// <summary>
	    /// Both lists are cleared but not reallocated, so the list instances are shared across
	    /// every use of this pooled object.
	    /// </summary>
	    public override void Init()
	    {
            Singleton<SimplePool<BuyShopItemRes>>.Inst.limit = 0;
		    type = 136;
		    errorcode = 0;
		    context = 0;
            item.Clear();
            itemdel.Clear();
	    }

	    public override void Dispose()
	    {
            Init();
	    }

	    /// <summary>
	    /// Handlers must copy the list entries before returning, because both lists are emptied
	    /// straight after Notify.
	    /// </summary>
	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<BuyShopItemRes>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
            BuyShopItemRes evt = Instance();
		    evt.Execute();
	    }
    	
	    public static BuyShopItemRes Instance()
	    {
            BuyShopItemRes evt = Singleton<SimplePool<BuyShopItemRes>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(BuyShopItemRes), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(BuyShopItemRes), handler);
	    }
    }
}
