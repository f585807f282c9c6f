using UnityEngine;
using System;
using System.Collections.Generic;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    /// <summary>
    /// Reply of type 216. It returns the verified stage result and the rewards gained, with both
    /// held in nested objects that are reused.
    /// </summary>
    public class EndStageRes : IEvent
    {	//Type: 216
        public Int64 type;  
        public Int64 errorcode;
        public Int64 context;
        public string id;	//스테이지 아이디
        public Result result = new Result();	//결과
        public Reward reward = new Reward();	//획득 결과

        

        public class Result
        {
	        /// <summary>
	        /// point is the A+B score and does not include bonuspoint, which is sent separately.
	        /// </summary>
	        public Int64 point;	//A+B 점수
	        public Int64 bonuspoint;	//Bonus 점수
	        public Int64 bestpoint;	//닉네임 최고점
	        public Int64 distance;	//거리
	        public Int64 huvtrycnt;	//헙실패횟수
	        public Int64 huvkillcnt;	//헙성공횟수
	        public Int64 crashcnt;	//충돌횟수
	        public Int64 driftcntperfect;	//Perfect 드리프트 횟수
	        public Int64 driftcntgood;	//Good 드리프트 횟수
	        public Int64 driftcntbad;	//Bad 드리프트 횟수
	        public Int64 mito;	//미토끌수
	        public Int64 maxcombo;	//Max Combo 수
	        public Int64 questsuccess;	//퀘스트 클리어 여부(1: Clear)
	        public Int64 totalcombo;	//Total Combo 수
	        public Int64 evasion;	//트럭 떨쿠기 횟수

            public void Init()
            { 
		        point = 0;	//A+B 점수
		        bonuspoint = 0;	//Bonus 점수
		        bestpoint = 0;	//닉네임 최고점
		        distance = 0;	//거리
		        huvtrycnt = 0;	//헙실패횟수
		        huvkillcnt = 0;	//헙성공횟수
		        crashcnt = 0;	//충돌횟수
		        driftcntperfect = 0;	//Perfect 드리프트 횟수
		        driftcntgood = 0;	//Good 드리프트 횟수
		        driftcntbad = 0;	//Bad 드리프트 횟수
		        mito = 0;	//미토끌수
		        maxcombo = 0;	//Max Combo 수
		        questsuccess = 0;	//퀘스트 클리어 여부(1: Clear)
		        totalcombo = 0;	//Total Combo 수
		        evasion = 0;	//트럭 떨쿠기 횟수
            }
        }
        
        /// <summary>
        /// These are the values after the change, not amounts to add. levelup is 1 only when the
        /// character's level went up.
        /// </summary>
        public class Reward
        {
	        public Int64 levelup;	//0: levelup 없음 1: levelup 발생
	        public Int64 level;	//변경된 캐릭터 레벨
	        public Int64 exp;	//변경된 캐릭터 경험치
	        public Int64 mito;	//변경된 미토 개수
	        public Int64 cash;	//변경된 루비 개수
	        public List<Boxreward> boxreward = new List<Boxreward>();	// 상자 아이템

            /// <summary>
            /// Clearing boxreward here means that resetting the reply also empties the nested
            /// reward list.
            /// </summary>
            public void Init()
            { 
		        levelup = 0;	//0: levelup 없음 1: levelup 발생
		        level = 0;	//변경된 캐릭터 레벨
		        exp = 0;	//변경된 캐릭터 경험치
		        mito = 0;	//변경된 미토 개수
		        cash = 0;	//변경된 루비 개수
                boxreward.Clear();
            }
        }
        
        /// <summary>
        /// As in the guild battle reply, result_id and count describe the fallback item given when
        /// the real reward failed.
        /// </summary>
        public class Boxreward
        {
	        public string id;	//실제 지급된 보상
	        public string type;	//실제 지급된 보상 타입
	        public string result_id;	//에러 발생시 기본 지급 아이템 타입
	        public Int64 count;	//에러 발생시 기본 지급 아이템 카운트
	        public string prop_etc;	//기타 정보

            public void Init()
            { 
		        id = string.Empty;	//실제 지급된 보상
		        type = string.Empty;	//실제 지급된 보상 타입
		        result_id = string.Empty;	//에러 발생시 기본 지급 아이템 타입
		        count = 0;	//에러 발생시 기본 지급 아이템 카운트
		        prop_etc = string.Empty;	//기타 정보
            }
        }
	
	
	
	    public EndStageRes()
	    {
	    }
    	
        /// <summary>
        /// Both nested objects are reset in place. Reward.Init also empties its boxreward list.
        /// </summary>
        public override void Init()
        {
            Singleton<SimplePool<EndStageRes>>.Inst.limit = 0;
            type = 216;
            errorcode = 0;
            context = 0;
            id = string.Empty;
            if (result != null)
            {
                result.Init();
            }
            if (reward != null)
            {
                reward.Init();
            }
        }

	    public override void Dispose()
	    {
            Init();
	    }

	    /// <summary>
	    /// Notify must come before Dispose, because Dispose clears the result, the reward and the
	    /// box list together.
	    /// </summary>
	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<EndStageRes>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
            EndStageRes evt = Instance();
		    evt.Execute();
	    }
    	
	    public static EndStageRes Instance()
	    {
            EndStageRes evt = Singleton<SimplePool<EndStageRes>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(EndStageRes), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(EndStageRes), handler);
	    }
    }
}
