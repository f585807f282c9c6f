/*
 * Response event for a car purchase, holding an error code plus the bought car's data index, meta
 * id and level. It follows the same pooled cycle as the request: Instance resets a pooled object,
 * and Execute notifies handlers and then clears and releases it.
 */
using UnityEngine;
using System;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    public class BuyCarRes : IEvent
    {	//Type: 176
        public Int64 type;  
        public Int64 errorcode;
        public Int64 context;
        public Int64 gid;	//car_data 인덱스 번호
        public string id;	//car_meta 아이디
        public Int64 level;	//카 레벨
        
	
	
	    public BuyCarRes()
	    {
	    }
    	
        /// <summary>
        /// Init also serves as Dispose, so after Execute the fields errorcode, gid, id and level go
        /// back to 0 or empty, and only type keeps its value 176.
        /// </summary>
        public override void Init()
        {
            Singleton<SimplePool<BuyCarRes>>.Inst.limit = 0;
            type = 176;
            errorcode = 0;
            context = 0;
            gid = 0;
            id = string.Empty;
            level = 0;
        }

	    public override void Dispose()
	    {
            Init();
	    }

	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<BuyCarRes>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
            BuyCarRes evt = Instance();
		    evt.Execute();
	    }
    	
	    public static BuyCarRes Instance()
	    {
            BuyCarRes evt = Singleton<SimplePool<BuyCarRes>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(BuyCarRes), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(BuyCarRes), handler);
	    }
    }
}
