/*
 * Response event reporting the outcome of a character purchase: error code, character id, level
 * and experience. Instance yields a pooled object with all of these zeroed or empty, and Execute
 * passes it to registered handlers before resetting and pooling it.
 */
using UnityEngine;
using System;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    public class BuyCharacterRes : IEvent
    {	//Type: 166
        public Int64 type;  
        public Int64 errorcode;
        public Int64 context;
        public string id;	//아이디-formal int타입
        public Int64 level;	//캐릭터 레벨
        public Int64 exp;	//캐릭터 경험치

        
	
	
	    public BuyCharacterRes()
	    {
	    }
    	
        public override void Init()
        {
            Singleton<SimplePool<BuyCharacterRes>>.Inst.limit = 0;
            type = 166;
            errorcode = 0;
            context = 0;
            id = string.Empty;
            level = 0;
            exp = 0;
        }

	    public override void Dispose()
	    {
            Init();
	    }

	    /// <summary>
	    /// Dispose rewrites the fields. A handler that stores this object sees type 166 with
	    /// errorcode 0 and an empty id once Execute returns, and the same object may come back from
	    /// a later Instance call.
	    /// </summary>
	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<BuyCharacterRes>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
            BuyCharacterRes evt = Instance();
		    evt.Execute();
	    }
    	
	    public static BuyCharacterRes Instance()
	    {
            BuyCharacterRes evt = Singleton<SimplePool<BuyCharacterRes>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(BuyCharacterRes), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(BuyCharacterRes), handler);
	    }
    }
}
