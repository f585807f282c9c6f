/*
 * Response event for guild creation, carrying an error code and a nested Guild record with the id,
 * founding date, texts, level, experience, member figures, nation and battle type. The Guild
 * object is built once with the event and reset in place by Init, so pooled events reuse it.
 * Instance resets the event, and Execute notifies handlers and then resets and releases it.
 */
using UnityEngine;
using System;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    public class CreateGuildRes : IEvent
    {	//Type: 336
        public Int64 type;  
        public Int64 errorcode;
        public Int64 context;
        public Guild guild = new Guild(); // 길드

        

        /// <summary>
        /// Guild is a plain field holder. Its Init zeroes the numbers and empties the strings, and
        /// CreateGuildRes calls it on every reset.
        /// </summary>
        public class Guild
        {
            public  Int64 guildid;	//길드 id
	        public long cdate;	//창설일
	        public string guildname;	//길드명
	        public string introduce;	//길드 소개문
	        public string notice;	//길드 공지문
	        public long level;	//길드 레벨
	        public long exp;	//길드 경험치
	        public long membercount;	//현 맴버수
	        public long avglevel;	//멤버들의 평균 레벨
			public string nation;	// 국적
			public long battletype;	// 길드배틀 선호 타입		

            public void Init()
            { 
		        guildid = 0;	//길드 id
		        cdate = 0;	//창설일
		        guildname = string.Empty;	//길드명
		        introduce = string.Empty;	//길드 소개문
		        notice = string.Empty;	//길드 공지문
		        level = 0;	//길드 레벨
		        exp = 0;	//길드 경험치
		        membercount = 0;	//현 맴버수
		        avglevel = 0;	//멤버들의 평균 레벨
				nation = string.Empty;	// 국적
				battletype = 0;	// 길드배틀 선호 타입			
            }
        }
	
	
	
	    public CreateGuildRes()
	    {
	    }
    	
        public override void Init()
        {
            Singleton<SimplePool<CreateGuildRes>>.Inst.limit = 0;
            type = 336;
            errorcode = 0;
            context = 0;
            // The null check lets Init run even if guild was set to null. In that case the record
            // is not recreated and stays null.
            if (guild != null)
            {
                guild.Init();
            }
        }

	    public override void Dispose()
	    {
            Init();
	    }

	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<CreateGuildRes>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
            CreateGuildRes evt = Instance();
		    evt.Execute();
	    }
    	
	    public static CreateGuildRes Instance()
	    {
            CreateGuildRes evt = Singleton<SimplePool<CreateGuildRes>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(CreateGuildRes), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(CreateGuildRes), handler);
	    }
    }
}
