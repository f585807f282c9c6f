/*
 * Lists daily missions in an NGUI scroll grid. Init walks the mission bag, skips missions whose
 * dayID is 0, and creates one widget per mission ID. A widget is created the first time its ID is
 * seen and reused from missionDic after that; every pass reopens each widget with fresh data. Init
 * runs at start and again whenever a ListDailyMissionRes changes daily mission contents.
 * Reposition follows each time; it sorts the grid with Sorter and resets the scroll view.
 */
using System.Collections.Generic;
using UnityEngine;
using RALNEZO;

namespace RALNEZO {
	public class DailyMissionPanel : RALNEZO.SubPanel, EventManager.IHandler {

		public UIScrollView scroll;
		public UIGrid grid;

		public GameObject prefab;
		/// <summary>
		/// Keyed by mission stock ID, so repeated Init calls refresh existing widgets instead of
		/// adding duplicate grid children.
		/// </summary>
		private Dictionary<string, MissionWidget> missionDic = new Dictionary<string, MissionWidget>();
		
		protected override void _Awake ()
		{
			Evaluation.ASSERT(scroll);
			Evaluation.ASSERT(grid);
			Evaluation.ASSERT(prefab);
			
			// The template is hidden so it never shows as a row itself. Init activates each clone
			// after reopening it.
			prefab.SetActive(false);
			
			ContentChanged.Register(this);
			
		}

		protected override void _Start ()
		{
			Init ();
		}
		
		protected override void _OnDestroy ()
		{
			ContentChanged.Unregister(this);
			missionDic.Clear();
			missionDic = null;
			
			scroll = null;
			grid = null;
			
			prefab = null;
		}
		
		protected override void _Show ()
		{
			Reposition ();
		}

		public void OnEvent(IEvent iEvent)
		{
			if( iEvent is ContentChanged )
			{
				var evt = iEvent as ContentChanged;
				
				if( evt.triggerPacket is ListDailyMissionRes )
				{
					
					if( evt.contents == Define.Contents.DailyMissionList || evt.contents == Define.Contents.DailyMission )
					{
					
						Init();
						Reposition ();
					}
				}
			}
		}
		
		private void Init()
		{
			var missionBag = RALNEZO.Content.Instance.Bag.Mission.Inst;
			int index = 1;
			
			foreach( var mission in missionBag )
			{
				//일일 미션이 아닐 경우 스킵..
				if( mission.stock.dayID == 0 )	continue;

				MissionWidget missionWidget = null;
				
				// index restarts at 1 on every Init call and only advances when a new widget is
				// created. The first new daily mission in bag order gets order 1, the next gets 2.
				if( false == missionDic.TryGetValue(mission.stock.ID, out missionWidget ) )
				{
					missionWidget = Create(mission, index++);
					missionDic.Add(mission.stock.ID, missionWidget);
				}
				
				missionWidget.Open(mission);
				missionWidget.gameObject.SetActive (true);
				
			}
		}
		
		private MissionWidget Create(RALNEZO.Content.Instance.Mission mission, int order)
		{
			var flyMission = mission.stock.flyweight;
			// Clears the mission's gift list and refills it with at most one gift built from the
			// random box for this order. For example, order 3 looks up rb_dailymission_3. If the
			// box or the gift is missing, the list stays empty.
			flyMission.Gifts.Clear ();

			var bID = "rb_dailymission_" + order;

			RALNEZO.Content.Flyweight.RandomBox rb;
			if (RALNEZO.Content.Flyweight.RandomBox.POOL.Get ( bID , out rb)) {
				Gift gift = Gift.Create( rb );
				if (gift != null) {
					flyMission.Gifts.Add( gift ); 
				}

			}
			
			var obj = NGUITools.AddChild(grid.gameObject, prefab);
			Evaluation.ASSERT(obj);
			
			// Created inactive and opened once here. Init opens it again and activates it.
			obj.SetActive(false);
			
			var missionWidget = obj.GetComponent<MissionWidget>();
			Evaluation.ASSERT(missionWidget);
			missionWidget.Open(mission);
			
			var dragScroll = obj.GetComponent<UIDragScrollView>();
			Evaluation.ASSERT(dragScroll);
			dragScroll.scrollView = scroll;

			var trigger = obj.GetComponent<BoxCollider>();

			Evaluation.ASSERT (trigger);
			// The collider is sized to one grid cell, so touches anywhere in the cell reach the
			// row and its drag-scroll.
			trigger.size = new Vector3 (grid.cellWidth, grid.cellHeight, 0);
			obj.name = "DaliyMission";
			return missionWidget;
		}
		
		private void Reposition()
		{
			// Sorting is switched on and Sorter assigned before Reposition so the grid orders rows
			// with it.
			grid.repositionNow = true;
			grid.sorted = true;
			grid.sortFun = Sorter;
			grid.Reposition();
			
			
			scroll.ResetPosition();
		}

		//NGUI Sorter Function
		public static int Sorter(Transform a, Transform b)
		{
			// Ordering works in three steps. Missions whose reward is already taken go after those
			// not taken. Next, the mission with the daily complete ID goes after the others. Then
			// higher ValueRate comes first, and ties fall back to comparing IDs.
			var left = a.GetComponent<MissionWidget>();
			var right = b.GetComponent<MissionWidget>();

			//받은 미션 미션은 상위로..
			if (left.CurMission.stock.isGetReward) {
				if (!right.CurMission.stock.isGetReward) {
					return 1;
				}
			}
			if (!left.CurMission.stock.isGetReward) {
				if (right.CurMission.stock.isGetReward) {
					return -1;
				}
			}


			//completbox
			if(left.CurMission.stock.ID.CompareTo("mis_daily_complete_001") == 0 )
				return 1;
			if(right.CurMission.stock.ID.CompareTo("mis_daily_complete_001") == 0 )
			    return -1;

			if (left.CurMission.ValueRate > right.CurMission.ValueRate) return -1;
			else if (left.CurMission.ValueRate < right.CurMission.ValueRate) return 1;
            else return left.CurMission.stock.ID.CompareTo(right.CurMission.stock.ID);

		}
		
	}
}
