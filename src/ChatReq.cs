/*
 * Request event for a chat action. Its chattype selects the kind of message, as listed on that
 * field, alongside the peer nickname, the text and the whisper target. Each dispatch goes
 * Instance, fill the fields, then Execute; Execute notifies handlers, resets every field and
 * returns the object to the pool.
 */
using UnityEngine;
using System;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    public class ChatReq : IEvent
    {	//Type:403
	    public Int64 type;
	    public String userid;	//http api header
	    public Int64 sessionid;	//http api header
	    public Int64 context;
	    public Int64 chattype;	//0: 메시지 수신  1: 일반채팅(자유채팅(누구나접속), 가입, 거절,탈퇴,강퇴,위임,)  2: 귓말(개인표시) 3: 시스템 표시(입장)  9: 유저 정보변경
	    public string nickname;	//채팅 상대
	    public string chattext;	//전달 메시지 내용
	    public string whispernick;	//전달 닉		
	
	    public ChatReq()
	    {
	    }
    	
	    public override void Init()
	    {
            Singleton<SimplePool<ChatReq>>.Inst.limit = 0;
            type = 403;
		    userid = string.Empty;
		    sessionid = 0;
		    context = 0;
		    // chattype resets to 0, the first value listed on the field, so a request sent without
		    // setting it carries that kind.
		    chattype = 0;
		    nickname = string.Empty;
		    chattext = string.Empty;
		    whispernick = string.Empty;		
	    }

	    public override void Dispose()
	    {
            Init();
	    }

	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<ChatReq>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
		    ChatReq evt = Instance();
		    evt.Execute();
	    }
    	
	    public static ChatReq Instance()
	    {
            ChatReq evt = Singleton<SimplePool<ChatReq>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(ChatReq), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(ChatReq), handler);
	    }
    }
}
