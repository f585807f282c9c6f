/*
 * Shows the current gacha season's cash and Mito reward lists as pooled grid slots, counts down to
 * the season's end and moves on to the next season. Awake builds the lists from the cached season
 * bag when a cached season is running, or otherwise asks the server; a GachaListRes reply rebuilds
 * the lists and refreshes the bag. Update redraws the countdown each second and switches to a
 * known next season at zero. In the last ten minutes it asks for the list again about once a
 * minute while the next season is unknown. A slot's info button becomes a GachaMachineEvent for
 * GachaInfo.
 */
namespace RALNEZO
{
	using System;
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using System.Xml.XPath;
	
	public class GachaSeasonListRenewal : IGacha, EventManager.IHandler
	{
		public GameObject cashGrid;
		public GameObject mitoGrid;
		public UILabel refreshTimeUI;
		public GameObject gachaPopupInfo;
		public GameObject gacha;
		public GameObject itemPopup;
		public GameObject carPopup;
		public UILabel gachaCash1;
		public UILabel gachaCash10;
		public UILabel eventDesc;		
		private Int32 refreshSec;
		private Int32 tempSec;
		private Int64 gachaEndTime;
		private Boolean isNextSeasonInfo;
		
		private List<GameObject> cashGachaList;
		private List<GameObject> mitoGachaList;
		
		private List<GachaListRes.Listcash> cashPopupList;
		private List<GachaListRes.Listmito> mitoPopupList;
		
		private GachaListRes.Seasons curSeason;
		private GachaListRes.Seasons nextSeason;
		
		void Awake()
		{
			GachaListRes.Register(this);
			GachaMachineEvent.Register(this);
			this.Assert();
			
			this.cashGachaList = new List<GameObject>();
			this.mitoGachaList = new List<GameObject>();
			
			this.cashPopupList = new List<GachaListRes.Listcash>();
			this.mitoPopupList = new List<GachaListRes.Listmito>();

			var season = RALNEZO.Content.Instance.Bag.GachaSeason.Inst;
			{
				// Index 0 of the season bag holds the cached season record; without it Awake stops
				// here, leaving prices, lists and event text unset.
				var seasonData = season.Get(0);

				if (seasonData == null)
				{
					Dev.Log.Error("there is no gacha season info. offline?");
					return;
				}

				var seasonInfo = season.Get(0).stock;
				long nextSeasonId = seasonInfo.nextSeason.seasoninfo.season_id;
				
				this.gachaCash1.text = seasonInfo.priceCash1.ToString();
				this.gachaCash10.text = seasonInfo.priceCash10.ToString();
				
				// First attempt.
				this.CreateGacha(seasonInfo.curSeason);
				
				// Second attempt.
				if (this.curSeason == null
				&&	nextSeasonId != 0)
				{
					// CreateGacha builds only while its season is running, so curSeason stays null
					// when the cached current season has not started or has ended.
					this.CreateGacha(seasonInfo.nextSeason);
				}

				// With no season id known, the server is asked for the list, and its reply arrives
				// in OnEvent. Otherwise the cached next season, if its id is nonzero, is kept for
				// the switch at countdown zero.
				if (IGacha.seasonID.HasValue == false)
				{
					StartCoroutine(SendGachaListRequest());
				}
				else
				{
					this.nextSeason = (nextSeasonId != 0) ? seasonInfo.nextSeason : null;
				}
			}
			
			this.isNextSeasonInfo = false;

			GMSettingListener.GMValues EventRatio = null;
			
			// The ratio shown in the event text defaults to 2 and is replaced by the
			// event_gacha_boost_ratio GM value when that value is present.
			Int32 localizeValue = 2;
			if (MonoSingletonUndyingPassive<GMSettingListener>.INST.Get("event_gacha_boost_ratio", out EventRatio))
			{
				localizeValue = EventRatio.IntValue;
			}
			
			var gacha_event_desc = RALNEZO.Content.Flyweight.Localize.POOL.Create("EVENT_GACHA_BOOST_DESC");
			gacha_event_desc.Set("<Etc>", localizeValue.ToString()); 
			this.eventDesc.text = gacha_event_desc.ToString();
		}
		
		void Assert()
		{
			Evaluation.ASSERT(this.cashGrid);
			Evaluation.ASSERT(this.mitoGrid);
			Evaluation.ASSERT(this.refreshTimeUI);
			Evaluation.ASSERT(this.gachaPopupInfo);
			Evaluation.ASSERT(this.gacha);
			Evaluation.ASSERT(this.itemPopup);
			Evaluation.ASSERT(this.carPopup);
			Evaluation.ASSERT(this.gachaCash1);
			Evaluation.ASSERT(this.gachaCash10);
		}
		
		void Start()
		{
			this.gachaPopupInfo.SetActive(false);
		}
		
		void OnDestroy()
		{
			GachaListRes.Unregister(this);
			GachaMachineEvent.Unregister(this);
			
			if (this.cashGachaList != null)
			{
				this.cashGachaList.Clear();
				this.cashGachaList = null;
			}
			
			if (this.mitoGachaList != null)
			{
				this.mitoGachaList.Clear();
				this.mitoGachaList = null;
			}
			
			if (this.cashPopupList != null)
			{
				this.cashPopupList.Clear();
				this.cashPopupList = null;
			}
			
			if (this.mitoPopupList != null)
			{
				this.mitoPopupList.Clear();
				this.mitoPopupList = null;
			}
			
			// Clearing the shared id means a new instance's Awake asks the server unless the cache
			// holds a running season.
			IGacha.seasonID = null;
		}
		
		public void OnEvent(IEvent iEvent)
		{
			if (iEvent as GachaListRes != null)
			{
				this.CreateGachaList(iEvent as GachaListRes);
			}
			else if (iEvent as GachaMachineEvent != null)
			{
				this.CreateGachaTouchPopupInfo(iEvent as GachaMachineEvent);
			}
		}
		
		/// <summary>
		/// Server times are milliseconds since the Unix epoch; 60000 becomes one minute past the
		/// epoch before DCTime converts it to local time.
		/// </summary>
		private DateTime Server2LocalTime(Int64 time)
		{
			var local = new DateTime(1970, 1, 1).AddMilliseconds(time);
			return Singleton<DCTime>.Inst.Server2Local(local);
		}
		
		private void CreateGacha(GachaListRes.Seasons season)
		{
			GachaListRes.Seasoninfo seasoninfo = season.seasoninfo;
			
			// Both bounds are strict, so a season at exactly its start or end instant is not
			// built.
			if (this.Server2LocalTime(seasoninfo.starttime) < DateTime.Now &&
				DateTime.Now < this.Server2LocalTime(seasoninfo.endtime))
			{
				this.CreateGachaList(season);
			}
		}
		
		private void CreateGachaTouchPopupInfo(GachaMachineEvent evt)
		{
			switch (evt.action)
			{
			case Define.GachaMachineAction.CashGachaInfoButton:
				// gachaName is parsed as an index into the entry list, which is kept in slot
				// order; a name that is not an integer makes Convert throw.
				Int32 cashGachaIndex = System.Convert.ToInt32(evt.gachaName);
				CreateGachaTouchPopupInfo(this.cashPopupList[cashGachaIndex].car_id, 
										  (Int32)this.cashPopupList[cashGachaIndex].level);
				break;	
			case Define.GachaMachineAction.MitoGachaInfoButton:
				Int32 mitoGachaIndex = System.Convert.ToInt32(evt.gachaName);
				CreateGachaTouchPopupInfo(this.mitoPopupList[mitoGachaIndex].car_id, 
										  (Int32)this.mitoPopupList[mitoGachaIndex].level);
				break;
			}
		}
		
		private void CreateGachaTouchPopupInfo(String id, Int32 level)
		{
			this.gachaPopupInfo.SetActive(true);
			
			// A positive level marks a car, and zero or below marks an item, the same test the
			// list builders use.
			Boolean isGacha = 0 < level ? true : false;
			itemPopup.SetActive(false == isGacha);
			carPopup.SetActive(isGacha);
			if (0 < level)
			{
				// These events also reach this object's OnEvent, but its switch has no case for
				// them, so only GachaInfo acts on them.
				var carInfoEvent = GachaMachineEvent.Instance();
				{
					carInfoEvent.action = Define.GachaMachineAction.GachaCarInfo;
					carInfoEvent.id = id;
					carInfoEvent.level = level;
				}
				
				carInfoEvent.Execute();
			}
			else
			{
				var itemInfoEvent = GachaMachineEvent.Instance();
				{
					itemInfoEvent.action = Define.GachaMachineAction.GachaItemInfo;
					itemInfoEvent.id = id;
				}
				
				itemInfoEvent.Execute();
			}	
		}
		
		private void CreateGachaList(GachaListRes evt)
		{
			var curSeason  = evt.seasons[0];
			var nextSeason = evt.seasons[1];

			// When the reply names a next season (nonzero id), it is kept for the countdown
			// switch, and the cached bag entry is replaced by one that carries both seasons.
			if (nextSeason.seasoninfo.season_id != 0)
			{
				this.nextSeason = nextSeason;

				var gachaSeason = RALNEZO.Content.Instance.Bag.GachaSeason.Inst;
				
				RALNEZO.Content.Instance.GachaSeason.Stock stock = 
					gachaSeason.Get(0).stock;
				
				stock.curSeason = curSeason;
				stock.nextSeason = this.nextSeason;
				
				gachaSeason.Clear();
				gachaSeason.Add(new Content.Instance.GachaSeason(ref stock));
			}
			
			// Already updated.
			if (IGacha.seasonID == curSeason.seasoninfo.season_id &&
				IGacha.seasonID.HasValue == true)
			{
				return;
			}
			
			this.CreateGachaList(curSeason);
		}
		
		private void CreateGachaList(GachaListRes.Seasons season)
		{
			// Resetting these makes Update look up the following season afresh during this
			// season's last ten minutes.
			this.nextSeason = null;
			this.isNextSeasonInfo = false;
			
			this.curSeason = season;
			IGacha.seasonID = season.seasoninfo.season_id;
			this.gachaEndTime = season.seasoninfo.endtime;

			var gachaSeason = RALNEZO.Content.Instance.Bag.GachaSeason.Inst;
			RALNEZO.Content.Instance.GachaSeason.Stock stock = gachaSeason.Get(0).stock;
			stock.curSeason = season;

			this.CreateCashGachaList(season.listcash);
			this.CreateMitoGachaList(season.listmito);
		}
		
		private void CreateCashGachaList(List<GachaListRes.Listcash> GachaList)
		{
			if (this.cashPopupList.Count != 0)
			{
				this.cashPopupList.Clear();
			}
			
			// The slot pool only grows: with 5 slots and 7 entries, 2 are added, and a later list
			// of 3 reuses slots 0-2 while slots 3 and 4 stay hidden.
			if (this.cashGachaList.Count < GachaList.Count)
			{
				var packCount = GachaList.Count - this.cashGachaList.Count;
				for (Int32 i = 0; i < packCount; ++i)
				{
					this.cashGachaList.Add(NGUITools.AddChild(this.cashGrid, this.gacha));
				}		
			}
			
			// Every slot is hidden first; CreateGacha shows only the ones it fills.
			NGUITools.SetActiveChildren(this.cashGrid, false);

			for (Int32 i = 0; i < GachaList.Count; ++i)
			{
				this.cashPopupList.Add(GachaList[i]);	
			}

			// The counter is passed by ref, so each CreateGacha call fills the next slot in turn.
			Int32 cashPoolCount = 0;
			foreach (GachaListRes.Listcash gacha in GachaList)
			{
				var isCarGacha = 0 < gacha.level ? true : false;
				this.CreateGacha (gacha.car_id, (Int32)gacha.level, this.cashGrid, ref cashPoolCount, this.cashGachaList, isCarGacha);				
			}
			this.cashGrid.GetComponent<UIGrid>().Reposition();
		}
		
		private void CreateMitoGachaList(List<GachaListRes.Listmito> GachaList)
		{
			if (this.mitoPopupList.Count != 0)
			{
				this.mitoPopupList.Clear();
			}
			
			// Same pooling as the cash list, applied to the Mito grid and its own slot and entry
			// lists.
			if (mitoGachaList.Count < GachaList.Count)
			{
				var packCount = GachaList.Count - this.mitoGachaList.Count;
				for (Int32 i = 0; i < packCount; ++i)
				{
					this.mitoGachaList.Add(NGUITools.AddChild(this.mitoGrid, this.gacha));
				}
			}
			
			NGUITools.SetActiveChildren(this.mitoGrid, false);

			for (Int32 i = 0; i < GachaList.Count; ++i)
			{
				this.mitoPopupList.Add(GachaList[i]);
			}
			
			Int32 mitoPoolCount = 0;
			foreach (GachaListRes.Listmito gacha in GachaList)
			{
				var isCarGacha = 0 < gacha.level ? true : false;
				this.CreateGacha (gacha.car_id, (Int32)gacha.level, this.mitoGrid, ref mitoPoolCount, this.mitoGachaList, isCarGacha);				
			}
			this.mitoGrid.GetComponent<UIGrid>().Reposition();
		}
		
		private void CreateGacha(String gachaId, Int32 level, GameObject grid, ref Int32 poolCount, List<GameObject> gachaList, Boolean isGacha)
		{
			GachaChild gachaChild = gachaList[poolCount].transform.GetComponent<GachaChild>();

			gachaChild.gacha.SetActive(isGacha);
			gachaChild.item.SetActive(false == isGacha);
			gachaChild.level.SetActive(isGacha);
			gachaList[poolCount].name = poolCount.ToString();
				
			gachaList[poolCount].SetActive(true);
			++poolCount;
			
			if (isGacha)
			{
				Utility.VehicleIconAssetLoadAsync(gachaId, gachaChild.imgGacha, Color.white);
				gachaChild.mark.spriteName = RALNEZO.Content.Helper.VehicleHelper.GetGradeIconName(level);
				
				RALNEZO.Content.Flyweight.Vehicle vehicle;
				if (RALNEZO.Content.Flyweight.Vehicle.POOL.Get(gachaId, out vehicle))
				{					
					gachaChild.uiName.text = vehicle.Name;
				}
			}
			else
			{
				// Clearing the mark's atlas leaves item slots without a grade mark.
				gachaChild.mark.atlas = null;
				gachaChild.imgItem.spriteName = gachaId;
				
				RALNEZO.Content.Flyweight.Item item;
				if (RALNEZO.Content.Flyweight.Item.POOL.Get(gachaId, out item))
				{
					gachaChild.uiName.text = item.Name;
				}
			}
		}
		
		/// <summary>
		/// Also stores the result in refreshSec, which Update reads after the call.
		/// </summary>
		private Int32 GetRefreshTime()
		{
			var endTime = new DateTime(1970, 1, 1).AddMilliseconds(this.gachaEndTime);
			var timeSpan = Singleton<DCTime>.Inst.DeltaServerTimeSpan(endTime);
		
			// The whole time left in seconds, hours and days included: 1h05m30s is 3930 (65:30).
			this.refreshSec = (Int32)timeSpan.TotalSeconds;

			return refreshSec;
		}	
		
		void Update()
		{
			// The label is redrawn only when the whole-second count differs from the last one
			// drawn, so about once a second, and never for a negative count.
			if (this.tempSec == this.GetRefreshTime() ||
				this.GetRefreshTime() < 0)
			{
				return;
			}
			
			this.tempSec = this.GetRefreshTime();

			var min = refreshSec / 60;
			var sec = refreshSec % 60;
			
			// D2 pads to two digits but never truncates, so 6000 seconds reads 100:00.
			this.refreshTimeUI.text = string.Format("{0:D2}:{1:D2}", min, sec);
			
			// At zero the next season, once received, replaces the current one.
			if (refreshSec == 0 && this.nextSeason != null)
			{
				this.CreateGachaList(this.nextSeason);
			}
			
			// Below 600 seconds, the flag lets one next-season lookup through; NextSeasonCheck
			// reopens it 60 seconds later, so lookups repeat about once a minute.
			if (min < 10 && !this.isNextSeasonInfo)
			{
				StopCoroutine(NextSeasonCheck());
				StartCoroutine(NextSeasonCheck());
				this.GetNextSeasonInfo();
			}
		}
		
		IEnumerator NextSeasonCheck()
		{
			yield return new WaitForSeconds(60);
			this.isNextSeasonInfo = false;
		}
		
		void GetNextSeasonInfo()
		{
			this.isNextSeasonInfo = true;
			
			// Requests only while no next season is known and the local clock is within ten
			// minutes of the current end; for an end at 12:00 local time, the request goes out
			// after 11:50.
			if (this.nextSeason == null)
			{
				var local = new DateTime(1970, 1, 1).AddMilliseconds(curSeason.seasoninfo.endtime);
				local = Singleton<DCTime>.Inst.Server2Local(local);
				
				if (local.AddMinutes(-10) < DateTime.Now)
				{
					StartCoroutine(SendGachaListRequest());
				}
			}
		}
		
		IEnumerator SendGachaListRequest()
		{
			// Polls once per frame until the state machine's current state is the idle state, then
			// sends; the reply comes back through OnEvent as a GachaListRes.
			while (IFSM.current != RALNEZO.FSM.IdleState.Inst)
			{
				yield return null;
			}
			
			Network.Proxy.Send(GachaListReq.Instance(), false);
		}
	}
}
