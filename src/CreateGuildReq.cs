/*
 * Request event for creating a guild from a name and an introduction text. The field comments set
 * length and word limits that the client must enforce before sending, and nothing in this class
 * checks them. Instance gives a reset pooled object, and Execute notifies handlers and then resets
 * and pools it.
 */
using UnityEngine;
using System;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    public class CreateGuildReq : IEvent
    {	//Type:335
	    public Int64 type;
	    public String userid;	//http api header
	    public Int64 sessionid;	//http api header
	    public Int64 context;
	    public string guildname;	//길드이름 (10자 미만, 특수문자는 일반문자('_'는 가능, 욕 or 비속어), client가 미리 필터해서 통과해야함)
	    public string introduce;	//길드소개 (40자 미만, 욕 or 비속어)		
	
	    public CreateGuildReq()
	    {
	    }
    	
	    public override void Init()
	    {
            Singleton<SimplePool<CreateGuildReq>>.Inst.limit = 0;
            type = 335;
		    userid = string.Empty;
		    sessionid = 0;
		    context = 0;
		    guildname = string.Empty;
		    introduce = string.Empty;		
	    }

	    public override void Dispose()
	    {
            Init();
	    }

	    /// <summary>
	    /// Any name filtering has to happen before this call, since handlers receive the fields
	    /// exactly as they were set.
	    /// </summary>
	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<CreateGuildReq>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
		    CreateGuildReq evt = Instance();
		    evt.Execute();
	    }
    	
	    public static CreateGuildReq Instance()
	    {
            CreateGuildReq evt = Singleton<SimplePool<CreateGuildReq>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(CreateGuildReq), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(CreateGuildReq), handler);
	    }
    }
}
