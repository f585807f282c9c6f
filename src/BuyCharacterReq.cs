/*
 * Request event for buying a character by its charactermeta id, with a flag that marks the first
 * character. Obtain it through Instance, fill it, and call Execute once; the object is reset and
 * pooled after handlers run.
 */
using UnityEngine;
using System;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    public class BuyCharacterReq : IEvent
    {	//Type:165
	    public Int64 type;
	    public String userid;	//http api header
	    public Int64 sessionid;	//http api header
	    public Int64 context;
	    public string id;	//charactermeta 아이디
	    public Int64 first;	//초기 캐릭터 여부 (0: 초기 캐릭터 아님, 1: 초기 캐릭터)
	
	    public BuyCharacterReq()
	    {
	    }
    	
	    public override void Init()
	    {
            Singleton<SimplePool<BuyCharacterReq>>.Inst.limit = 0;
            type = 165;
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

	    /// <summary>
	    /// Execute notifies first and resets afterwards. Reversing that order would hand handlers
	    /// an object whose id and first were already cleared.
	    /// </summary>
	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<BuyCharacterReq>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
		    BuyCharacterReq evt = Instance();
		    evt.Execute();
	    }
    	
	    public static BuyCharacterReq Instance()
	    {
            BuyCharacterReq evt = Singleton<SimplePool<BuyCharacterReq>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    /// <summary>
	    /// Register and Unregister both pass typeof(BuyCharacterReq), so a handler has to be
	    /// removed under the same type it was added with.
	    /// </summary>
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(BuyCharacterReq), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(BuyCharacterReq), handler);
	    }
    }
}
