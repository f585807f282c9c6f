using UnityEngine;
using System;
using System.Collections.Generic;
using RALNEZO;
using MiniJSON;

namespace RALNEZO
{
    /// <summary>
    /// Reply of type 358. It carries the final state of the slot and the box rewards given for it.
    /// </summary>
    public class EndGuildBattleSlotRes : IEvent
    {	//Type: 358
        public Int64 type;  
        public Int64 errorcode;
        public Int64 context;
        public Slotstate slotstate = new Slotstate();	// 슬롯 결과
        public List<Boxreward> boxreward = new List<Boxreward>();	// 상자 아이템
        

        public class Slotstate
        {
	        public Int64 dayid;
	        public Int64 guildid;	//길드 아이디
	        public Int64 slot;	//슬롯번호
	        /// <summary>
	        /// The slot modes are 1 for start, 2 for stop and 3 for result. The value 0 is only the
	        /// reset default.
	        /// </summary>
	        public Int64 mode;	//슬롯 상태(1:start, 2:stop, 3:result)
	        public Int64 UserNo;	//점수 획득자
	        public Int64 startdate;	//슬롯 시작 시간
	        public Int64 resultpoint;	//획득 점수
	        public Int64 winner;	// 슬롯 승자
	        public Int64 getpoint;	// 획득 길드포인트
	        public string nickname;	//슬롯 참가자 닉네임
	        public string charid;	//슬롯 참가자 캐릭터
	        public Int64 charlevel;	//슬롯 참가자 캐릭터 레벨

            public void Init()
            { 
		        dayid = 0;
		        guildid = 0;	//길드 아이디
		        slot = 0;	//슬롯번호
		        mode = 0;	//슬롯 상태(1:start, 2:stop, 3:result)
		        UserNo = 0;	//점수 획득자
		        startdate = 0;	//슬롯 시작 시간
		        resultpoint = 0;	//획득 점수
		        winner = 0;	// 슬롯 승자
		        getpoint = 0;	// 획득 길드포인트
		        nickname = string.Empty;	//슬롯 참가자 닉네임
		        charid = string.Empty;	//슬롯 참가자 캐릭터
		        charlevel = 0;	//슬롯 참가자 캐릭터 레벨
            }
        }
        
        /// <summary>
        /// When reward processing fails, result_id and count describe the fallback item that was
        /// given in place of id and type.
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
	
	
	
	    public EndGuildBattleSlotRes()
	    {
	    }
    	
	    /// <summary>
	    /// slotstate is reset in place and boxreward is cleared, so both objects live as long as
	    /// the pooled instance.
	    /// </summary>
	    public override void Init()
	    {
            Singleton<SimplePool<EndGuildBattleSlotRes>>.Inst.limit = 0;
		    type = 358;
		    errorcode = 0;
		    context = 0;
            if (slotstate != null)
            {
                slotstate.Init();
            }
            boxreward.Clear();
	    }

	    public override void Dispose()
	    {
            Init();
	    }

	    /// <summary>
	    /// Slot state and rewards must be copied during Notify, because both are wiped straight
	    /// after it.
	    /// </summary>
	    public override void Execute()
	    {
		    Singleton<EventManager>.Inst.Notify(this);
    		
		    Dispose();
            Singleton<SimplePool<EndGuildBattleSlotRes>>.Inst.Release(this);
	    }

	    public static void EXECUTE()
	    {
            EndGuildBattleSlotRes evt = Instance();
		    evt.Execute();
	    }
    	
	    public static EndGuildBattleSlotRes Instance()
	    {
            EndGuildBattleSlotRes evt = Singleton<SimplePool<EndGuildBattleSlotRes>>.Inst.Create();
		    evt.Init();
		    
		    return evt;
	    }
    	
	    public static void Register(EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Register(typeof(EndGuildBattleSlotRes), handler);
	    }
    	
	    public static void Unregister( EventManager.IHandler handler)
	    {
		    Singleton<EventManager>.Inst.Unregister(typeof(EndGuildBattleSlotRes), handler);
	    }
    }
}
