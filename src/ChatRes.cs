/*
 * Response event delivering a chat message: error code, chat type, sender nickname, text and
 * whisper nickname. Instance takes a pooled object and resets it; the object is filled and passed
 * to handlers by Execute, which then clears its fields and returns it to the pool.
 */
using UnityEngine;
using System;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    public class ChatRes : IEvent
    {	//Type: 404
        public Int64 type;  
        public Int64 errorcode;
        public Int64 context;
        public Int64 chattype;	//0: 메시지 수신  1: 일반채팅 2: 귓말(개인표시) 3: 시스템 표시(입장)  9: 유저 정보변경
        public string nickname;	//채팅 상대
        public string chattext;	//전달 메시지 내용
        public string whispernick;	//전달 닉
        
	
	
	    public ChatRes()
	    {
	    }
    	
        public override void Init()
        {
            Singleton<SimplePool<ChatRes>>.Inst.limit = 0;
            type = 404;
            errorcode = 0;
            context = 0;
            chattype = 0;
            nickname = string.Empty;
            chattext = string.Empty;
            whispernick = string.Empty;
        }

	    public override void Dispose()
	    {
            Init();
	    }

	    /// <summary>
	    /// Strings such as chattext are reset to empty, not null, after notification. A handler
	    /// holding this object afterwards therefore reads empty text instead of the message.
	    /// </summary>
	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<ChatRes>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
            ChatRes evt = Instance();
		    evt.Execute();
	    }
    	
	    public static ChatRes Instance()
	    {
            ChatRes evt = Singleton<SimplePool<ChatRes>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(ChatRes), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(ChatRes), handler);
	    }
    }
}
