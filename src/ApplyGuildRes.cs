using UnityEngine;
using System;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    /// <summary>
    /// Reply of type 338 to ApplyGuildReq. The nested guild and member objects are created once per
    /// instance and reset in place, so a reference taken from a handler goes stale once the message
    /// goes back to the pool.
    /// </summary>
    public class ApplyGuildRes : IEvent
    {	//Type: 338
        public Int64 type;  
        public Int64 errorcode;
        public Int64 context;
        public Guild guild = new Guild(); // 길드
        public Guildmember guildmember = new Guildmember(); // 길드멤버
        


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

        public class Guildmember
        {
	        public long UserNo;	//유저번호
	        public long guildid;	//길드 id
	        /// <summary>
	        /// The state value decides which date cdate holds: the apply date for 2 and the join
	        /// date for 0 or 1.
	        /// </summary>
	        public long state;	//길드 멤버 상태 (0: Done, 1:Accept, 2: Apply
	        public long cdate;	//가입 신청일(state=2), 가입일(state=0, 1)
	        public long lastdate;	//최근 접속일
	        public string nickname;	//캐릭터명
	        public string charid;	//캐릭터 타입
	        public long charlevel;	//캐릭터 레벨

            public void Init()
            { 
		        UserNo = 0;	//유저번호
		        guildid = 0;	//길드 id
		        state = 0;	//길드 멤버 상태 (0: Done, 1:Accept, 2: Apply
		        cdate = 0;	//가입 신청일(state=2), 가입일(state=0, 1)
		        lastdate = 0;	//최근 접속일
		        nickname = string.Empty;	//캐릭터명
		        charid = string.Empty;	//캐릭터 타입
		        charlevel = 0;	//캐릭터 레벨
            }
        }
	
	
	
	    public ApplyGuildRes()
	    {
	    }
    	
        /// <summary>
        /// The nested objects are reset rather than replaced, so the same instances are reused each
        /// time the message comes back from the pool. The null checks keep Init from failing if a
        /// handler set either of them to null.
        /// </summary>
        public override void Init()
        {
            Singleton<SimplePool<ApplyGuildRes>>.Inst.limit = 0;
            type = 338;
            errorcode = 0;
            context = 0;
            if (guild != null)
            {
                guild.Init();
            }
            if (guildmember != null)
            {
                guildmember.Init();
            }
        }

	    public override void Dispose()
	    {
            Init();
	    }

	    /// <summary>
	    /// Notify has to run before Dispose, because Dispose clears the guild and member data the
	    /// handlers read.
	    /// </summary>
	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<ApplyGuildRes>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
            ApplyGuildRes evt = Instance();
		    evt.Execute();
	    }
    	
	    public static ApplyGuildRes Instance()
	    {
            ApplyGuildRes evt = Singleton<SimplePool<ApplyGuildRes>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(ApplyGuildRes), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(ApplyGuildRes), handler);
	    }
    }
}
