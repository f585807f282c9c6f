/*
 * Scrollable list of the player's parts. Two toggles choose the filter: parts fitted to the
 * vehicle picked by a VehicleSelected GarageButtonEvent, or parts fitted to no vehicle. Either
 * filter refills sortedList from Bag.Item.Inst and sizes the CircularScrollView, which calls
 * OnChangedContent to bind each row. GarageParts Select events re-mark rows matching BaseParts,
 * MatParts or Enhancement and show the chosen part's name and set bonus. An ItemList
 * ContentChanged reloads the base part, drops the other selections and rebuilds the list.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using RALNEZO.Builder;
using RALNEZO.Content.Instance;
using Bag = RALNEZO.Content.Instance.Bag;
using Flyweight = RALNEZO.Content.Flyweight;

namespace RALNEZO
{
	public class PartsItemList : PartsBase, EventManager.IHandler
	{
		public UIScrollView scroll;   // 스크롤뷰
		public UIToggle sortInUse;    // 사용중인 아이템 토글
		public UIToggle sortPossession; // 소유한 아이템 토글
		public UILabel  setItem;      // 해당 세트 파츠 효과
		public UILabel  itemName;     // 선택 한 파츠 이름
		public UILabel  capacity;     // 수량
		
		/// <summary>
		/// GID of the vehicle from the last VehicleSelected event, compared against each item's
		/// carGID by the in-use filter.
		/// </summary>
		private long selectVehicleGID;

		private CircularScrollView circular;
		/// <summary>
		/// Filtered, ID-ordered parts behind the circular view; row index i shows sortedList[i].
		/// The same list object is refilled on every sort.
		/// </summary>
		private List<Item> sortedList;

		private void Awake()
		{
			circular = GetComponent<CircularScrollView>();

			Evaluation.ASSERT( setItem );
			Evaluation.ASSERT( itemName );
			Evaluation.ASSERT( capacity );
			Evaluation.ASSERT( circular );
			Evaluation.ASSERT( scroll );
			Evaluation.ASSERT( sortInUse );
			Evaluation.ASSERT( sortPossession );

			// The circular view reports each row object and its index here so the row can be bound
			// to sortedList.
			circular.onChangeItemPos = OnChangedContent;
			UIEventListener.Get( sortInUse.gameObject ).onClick += SortByInUse;
			UIEventListener.Get( sortPossession.gameObject ).onClick += SortByPossession;

			TradeEvent.Register( this );
			ContentChanged.Register( this );
			GarageButtonEvent.Register( this );
		}

		private void OnDestroy()
		{
			UIEventListener.Get( sortInUse.gameObject ).onClick -= SortByInUse;
			UIEventListener.Get( sortPossession.gameObject ).onClick -= SortByPossession;

			setItem = null;
			itemName = null;
			capacity = null;
			circular = null;
			scroll = null;
			sortInUse = null;
			sortPossession = null;
            
			TradeEvent.Unregister( this );
			ContentChanged.Unregister( this );
			GarageButtonEvent.Unregister( this );
		}

		/// <summary>
		/// 가진 아이템 리스트
		/// </summary>
		private void Init()
		{
			// The active toggle decides which filter rebuilds the list before the selection marks
			// are reapplied.
			if( sortInUse.value )
				SortByInUse( null );
			else
				SortByPossession( null );

			// Every row's marks are cleared first and set again only where the row's item GID
			// equals a selected part's GID.
			foreach( GameObject widget in circular )
			{
				PartsWidget partsWidget = widget.GetComponent<PartsWidget>();

				if( null == partsWidget )
					continue;

				Item parts = partsWidget.IContent as Item;

				partsWidget.BaseSelect = false;
				partsWidget.MatSelect  = false;

				if( null == parts )
					continue;

				if( null != BaseParts )
				{
					partsWidget.BaseSelect = ( parts.stock.GID == BaseParts.stock.GID ) ? true : false;

				}

				if( null != MatParts )
				{
					partsWidget.MatSelect = ( parts.stock.GID == MatParts.stock.GID ) ? true : false;
				}

				if( null != Enhancement )
				{
					partsWidget.MatSelect = ( parts.stock.GID == Enhancement.stock.GID ) ? true : false;
				}
			}
		}

		public void OnEvent( IEvent iEvent )
		{
			if( iEvent is TradeEvent )
			{
				TradeEvent evt = iEvent as TradeEvent;
				if( Define.AbilityPage.GarageParts != evt.page )
					return;

				TradeEventAction( evt );
			}
			else if( iEvent is GarageButtonEvent ) // Garage 버튼이벤트
			{
				GarageButtonEvent evt = iEvent as GarageButtonEvent;

				if( Define.GarageAction.VehicleSelected != evt.action )
					return;

				// The content is cast to Vehicle and dereferenced without a check, so a
				// VehicleSelected event must carry a Vehicle.
				Vehicle vehicle = evt.iConent as Vehicle;
				selectVehicleGID = vehicle.stock.GID;
				SortByInUse( null );
			}
			else if( iEvent is ContentChanged )
			{
				ContentChanged evt = iEvent as ContentChanged;

				if( Define.Contents.ItemList != evt.contents )
					return;

				// After a bag change the base part is fetched again by GID so it refers to the
				// bag's current Item, while material and enhancement choices are cleared.
				var bag = Bag.Item.Inst;

				if( null != BaseParts )
					BaseParts = bag.Get( BaseParts.stock.GID );

				if( null != MatParts )
					MatParts = null;
				
				if( null != Enhancement )
					Enhancement = null;

				Init();
			}
		}

		/// <summary>
		/// 타입에 따른 동작
		/// </summary>
		/// <param name="evt">TradeEvent</param>
		private void TradeEventAction( TradeEvent evt )
		{
			// Only Select is handled; other GarageParts actions are ignored here.
			if( Define.TradeAction.Select == evt.action )
			{
				Item parts = evt.iContent as Item;
				if( null == parts )
					return;

				// One pass refreshes every row's marks and, on the row holding the selected part,
				// fills the name and set labels. If that part is not in the current list, the
				// labels keep their previous text.
				foreach( GameObject widget in circular )
				{
					PartsWidget partsWidget = widget.GetComponent<PartsWidget>();
					
					if( null == partsWidget )
						continue;

					Item item = partsWidget.IContent as Item;
					partsWidget.BaseSelect = false;
					partsWidget.MatSelect  = false;
					
					if( null == item )
						continue;

					if( null != BaseParts )
					{
						if( item.stock.GID == BaseParts.stock.GID )
							partsWidget.BaseSelect = true;
					}
					
					if( null != MatParts )
					{
						if( item.stock.GID == MatParts.stock.GID )
							partsWidget.MatSelect = true;
					}

					if( null != Enhancement )
					{
						if( item.stock.GID == Enhancement.stock.GID )
							partsWidget.MatSelect = true;
					}

					if( parts.stock.GID == item.stock.GID )
					{
						// Additive parts show only their name; other parts show their name plus
						// ShowPartsDesc for their upgrade level.
						if( Flyweight.Item.Type.Additive != parts.stock.flyweight.type )
						{
							itemName.text = string.Format( "{0} + {1}", item.stock.flyweight.Name, ShowPartsDesc( item.stock.flyweight, item.stock.upgrade ) );
						}
						else
						{
							itemName.text  = item.stock.flyweight.Name;
						}

						// Cleared before the set lookup, so a part outside any set leaves the
						// label empty instead of showing the previous part's set bonus.
						setItem.text = string.Empty;
						// flyweight
						Flyweight.Item item_flyweight           = Flyweight.Item.POOL.Get( item.stock.ID );
						// 셋트 파츠로 등록 되어있으면
						if( item_flyweight.ItemSetFly != null )
						{
							// 셋트 파츠 POOL 에서 ID로 조회해서 ItemSet 객체를 가져옴
							Flyweight.ItemSet item_set_fly = Flyweight.ItemSet.POOL.Get( item_flyweight.ItemSetFly.ID );
							// 지역화 
							Localize local       = Flyweight.Localize.POOL.Create( "Set_option" );
							
							// 표현
							setItem.text = string.Format( "{0} : {1}", local.ToString(), item_set_fly.Option.ToString() );
						}
					}
				}
			}
		}

		/// <summary>
		/// Item List 리스트 초기화
		/// </summary>
		private void InitSelectedItem()
		{
			itemName.text = string.Empty;
			setItem.text  = string.Empty;
		}
		
		/// <summary>
		/// 선택한 차량에 장착된 파츠 리스트
		/// </summary>
		private void SortByInUse(GameObject go)
		{
			// List 초기화
			InitSelectedItem();

			// In-use filter: parts fitted to the selected vehicle, of type Accel, Boost, Crash,
			// Speed or Handling, sorted by ID.
			var items = from item in Bag.Item.Inst.ItemList
				where( selectVehicleGID == item.stock.carGID&&
				    ( item.stock.flyweight.type == Flyweight.Item.Type.Accel || 
				      item.stock.flyweight.type == Flyweight.Item.Type.Boost ||
				      item.stock.flyweight.type == Flyweight.Item.Type.Crash ||
				      item.stock.flyweight.type == Flyweight.Item.Type.Speed ||
				      item.stock.flyweight.type == Flyweight.Item.Type.Handling ))
				orderby item.stock.ID
				select item;

			// The list is created on first use and later cleared and refilled in place.
			if( sortedList == null )
				sortedList = items.ToList();
			else 
			{
				sortedList.Clear();
				sortedList.AddRange( items );
			}
			
			// The scroll view is sized to the filtered count and then scrolled back with
			// ResetPosition.
			circular.ItemCount = sortedList.Count;
			circular.ResetPosition();
			
			UpdateCapacityCount();
			
			// Setting the toggle keeps the UI in step when the sort runs from code, as from Init
			// or a vehicle selection, rather than from a click.
			if( null != sortInUse )
				sortInUse.value = true;
		}
		
		/// <summary>
		/// 장착되지 않은 소지 파츠를 종류순으로 정렬
		/// </summary>
		private void SortByPossession(GameObject go)
		{
			// List 초기화
			InitSelectedItem();

			// Same as the in-use filter but for parts whose carGID is 0, that is, parts fitted to
			// no vehicle. It is limited to the same five types and ordered by ID.
			var items = from item in Bag.Item.Inst.ItemList
				where( 0 == item.stock.carGID &&
				    ( item.stock.flyweight.type == Flyweight.Item.Type.Accel  ||
					  item.stock.flyweight.type == Flyweight.Item.Type.Boost  ||
				      item.stock.flyweight.type == Flyweight.Item.Type.Crash  ||
				      item.stock.flyweight.type == Flyweight.Item.Type.Speed  ||
				      item.stock.flyweight.type == Flyweight.Item.Type.Handling ))
				orderby item.stock.ID
				select item;
			
			if( sortedList == null )
				sortedList = items.ToList();
			else
			{
				sortedList.Clear();
				sortedList.AddRange( items );
			}
			
			circular.ItemCount = sortedList.Count;
			circular.ResetPosition();
			
			UpdateCapacityCount();
			
			if( null != sortPossession )
				sortPossession.value = true;
		}

		/// <summary>
		/// 아이템 에디트 수량 업데이트 
		/// </summary>
		private void UpdateCapacityCount()
		{
			// Shows the filtered count against the bag capacity, for example 12 / 50 when twelve
			// parts pass the filter.
			int count = ( null == sortedList ) ? 0 : sortedList.Count;
			
			capacity.text = string.Format( "{0} / {1}", count, Bag.Item.Inst.Capacity );
		}

		/// <summary>
		/// 아이템 리스트에 변화가 생겼을 경우
		/// </summary>
		private void OnChangedContent( GameObject go, int index )
		{
			PartsWidget widget = go.GetComponent<PartsWidget>();
			Evaluation.ASSERT( widget );

			if( null == sortedList )
			{
				widget.Init();
				return;
			}
			// Indexes past the end blank the row with Init; with 3 items, rows at index 3 and
			// above are cleared.
			if( sortedList.Count == 0 || sortedList.Count <= index )
			{
				widget.Init();
				return;
			}

			widget.OnChangedContent( sortedList[ index ] );
		}
	}
}
