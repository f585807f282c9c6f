/*
 * Request event for applying to a guild, carrying the session header values, the target guild id
 * and a leave flag. Instance takes a pooled object and resets it; callers fill the fields and call
 * Execute, which notifies registered handlers and then resets and pools the object.
 */
using UnityEngine;
using System;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    public class ApplyGuildReq : IEvent
    {	//Type:337
	    public Int64 type;
	    public String userid;	//http api header
	    public Int64 sessionid;	//http api header
	    public Int64 context;
	    public Int64 guildid;	//생성한? 가입 신청 guild id
	    public Int64 leave;	//탈퇴 여부 - 0: 탈퇴치 않음, 1: 탈퇴 (guildid가 내가 속한 길드일 때)
	
	    public ApplyGuildReq()
	    {
	    }
    	
	    public override void Init()
	    {
            Singleton<SimplePool<ApplyGuildReq>>.Inst.limit = 0;
            // Init stamps the fixed type 337 on every reset, so type holds 337 after Instance,
            // Dispose or Execute.
            type = 337;
            userid = string.Empty;
		    sessionid = 0;
		    context = 0;
		    guildid = 0;
		    leave = 0;
	    }

	    public override void Dispose()
	    {
            Init();
	    }

	    public override void Execute()
	    {
		    // Handlers must read or copy fields during this call, because the next two lines reset
		    // every field and return the object to the pool, where a later Instance call may hand
		    // it out again.
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<ApplyGuildReq>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
		    ApplyGuildReq evt = Instance();
		    evt.Execute();
	    }
    	
	    public static ApplyGuildReq Instance()
	    {
            ApplyGuildReq evt = Singleton<SimplePool<ApplyGuildReq>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(ApplyGuildReq), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(ApplyGuildReq), handler);
	    }
    }
}
