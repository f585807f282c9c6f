using UnityEngine;
using System;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    /// <summary>
    /// Request of type 215. It reports one stage run, and result holds the stats the server is to
    /// verify.
    /// </summary>
    public class EndStageReq : IEvent
    {	//Type:215
	    public Int64 type;
	    public String userid;	//http api header
	    public Int64 sessionid;	//http api header
	    public Int64 context;
	    public string id;	//스테이지 아이디
	    public Result result = new Result();
        

        /// <summary>
        /// The per-run counters of drifts, combos and crashes sent for verification. questsuccess
        /// is 1 when the quest was cleared.
        /// </summary>
        public class Result
        {
	        public Int64 point;	//점수
	        public Int64 distance;	//거리
	        public Int64 huvtrycnt;	//헙실패횟수
	        public Int64 huvkillcnt;	//헙성공횟수
	        public Int64 crashcnt;	//충돌횟수
	        public Int64 driftcntperfect;	//Perfect 드리프트 인증 횟수
	        public Int64 driftcntgood;	//Good 드리프트 인증 횟수
	        public Int64 driftcntbad;	//Bad 드리프트 인증 횟수
	        public Int64 mito;	//미토끌수
	        public Int64 maxcombo;	//Max Combo 수
	        public Int64 questsuccess;	//퀘스트 클리어 인증 여부(1: Clear)
	        public Int64 totalcombo;	//Total Combo 수
	        public Int64 evasion;	//트럭 떨쿠기 횟수

            public void Init()
            { 
		        point = 0;	//점수
		        distance = 0;	//거리
		        huvtrycnt = 0;	//헙실패횟수
		        huvkillcnt = 0;	//헙성공횟수
		        crashcnt = 0;	//충돌횟수
		        driftcntperfect = 0;	//Perfect 드리프트 인증 횟수
		        driftcntgood = 0;	//Good 드리프트 인증 횟수
		        driftcntbad = 0;	//Bad 드리프트 인증 횟수
		        mito = 0;	//미토끌수
		        maxcombo = 0;	//Max Combo 수
		        questsuccess = 0;	//퀘스트 클리어 인증 여부(1: Clear)
		        totalcombo = 0;	//Total Combo 수
		        evasion = 0;	//트럭 떨쿠기 횟수
            }
        }
	
	
	
	    public EndStageReq()
	    {
	    }
    	
        /// <summary>
        /// The nested result object is reset rather than replaced, so every request from this
        /// pooled instance reuses the same Result. The null check guards against a handler clearing
        /// it.
        /// </summary>
        public override void Init()
        {
            Singleton<SimplePool<EndStageReq>>.Inst.limit = 0;
            type = 215;
            userid = string.Empty;
            sessionid = 0;
            context = 0;
            id = string.Empty;
            if (result != null)
            {
                result.Init();
            }
        }

	    public override void Dispose()
	    {
            Init();
	    }

	    /// <summary>
	    /// Result data is valid only during Notify. Dispose zeroes every counter before the object
	    /// returns to the pool.
	    /// </summary>
	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<EndStageReq>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
            EndStageReq evt = Instance();
		    evt.Execute();
	    }
    	
	    public static EndStageReq Instance()
	    {
            EndStageReq evt = Singleton<SimplePool<EndStageReq>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(EndStageReq), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(EndStageReq), handler);
	    }
    }
}
