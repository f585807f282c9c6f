/*
 * Shows the player's vehicles in a circular scroll view, keeps them sorted, and marks which car is
 * picked as base and which as material. GarageVehicleList is reachable through the static Inst and
 * re-sorts whenever vehicle content changes. It re-fills each scroll widget through
 * OnChangeContents when the view places it at a new index. Panel-load events switch the list on or
 * off and clear both selections; for actions 2 and 20 they also announce the account's main
 * vehicle as the base pick. Start and the sort button both feed Sort, which rebuilds the list from
 * the bag and orders it with SortToType.
 */
using Glow11.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
	public class GarageVehicleList : MonoBehaviour, EventManager.IHandler
	{
		public static GarageVehicleList Inst = null;

		public UILabel       countLabel   = null;
		public GarageCarSortButton  sortButton   = null;
		/// <summary>
		/// These hold the GIDs of the cars marked as base and as material; 0 means nothing is
		/// marked.
		/// </summary>
		private long baseSelected = 0, materialSelected = 0;
		private List<RALNEZO.Content.Instance.Vehicle> sortedList;
		private CircularScrollView   circular     = null;
		/// <summary>
		/// False means descending level order in GradeFirst; only the ascending and descending
		/// labels change it.
		/// </summary>
		private bool isAsc = false;
		/// <summary>
		/// Maps each panel to its depth as first recorded, so SetDepth always offsets from the
		/// original depth rather than from an already shifted one.
		/// </summary>
		private Dictionary<UIPanel, int> panels = new Dictionary<UIPanel, int>( 3 );

		private bool isSynthPanel = false;
		public bool IsSynthPanel { get { return isSynthPanel; } }
		/// <summary>
		/// Holds the last type label passed to Sort; it stays empty until Start sorts by the
		/// localized grade label.
		/// </summary>
		private string sortType = string.Empty;
		public CircularScrollView CircularView { get { return circular; } }

		private void Awake()
		{
			Inst = this;
			Evaluation.ASSERT( countLabel );
			Evaluation.ASSERT( sortButton );
			circular = GetComponent<CircularScrollView>();
			Evaluation.ASSERT( circular );
			// The scroll view calls OnChangeContents whenever it places a widget at a list index,
			// and the sort button calls Sort with the label it chose.
			circular.onChangeItemPos = new CircularScrollView.OnChangeItemPos( OnChangeContents );
			sortButton.sort = Sort;
			ContentChanged.Register( this );
			GarageButtonEvent.Register( this );
			OnCompleteLoadPanel.Register( this );
		}

		/// <summary>
		/// Records the depths of the root panel and of the panels under Panel.Scrollview and
		/// Panel.SortButton. It must run only once, since Dictionary.Add throws on a panel that is
		/// already present.
		/// </summary>
		private void SettingPanels()
		{
			UIPanel panel = GetComponent<UIPanel>();
			panels.Add( panel, panel.depth );
			Transform scrollTrans = base.transform.FindDownward( "Panel.Scrollview" );
			Evaluation.ASSERT( scrollTrans );
			panel = scrollTrans.GetComponent<UIPanel>();
			Evaluation.ASSERT( panel );
			panels.Add( panel, panel.depth );
			scrollTrans = base.transform.FindDownward( "Panel.SortButton" );
			Evaluation.ASSERT( scrollTrans );
			panel = scrollTrans.GetComponent<UIPanel>();
			Evaluation.ASSERT( panel );
			panels.Add( panel, panel.depth );
		}

		private void Start()
		{
			sortButton.Init();
			Sort( Content.Flyweight.Localize.POOL.Create( "GRADE" ).ToString() );
		}

		private void OnDestroy()
		{
			ContentChanged.Unregister( this );
			GarageButtonEvent.Unregister( this );
			OnCompleteLoadPanel.Unregister( this );
			Inst = null;
			countLabel = null;
			sortButton = null;
			isAsc = false;
		}

		public void OnEvent( IEvent iEvent )
		{
			if ( iEvent is GarageButtonEvent )
			{
				GarageButtonEvent refEvent = iEvent as GarageButtonEvent;

				if ( refEvent.action == Define.GarageAction.VehicleSelected )
				{
					// A negative extraData marks a base pick and any other value a material pick;
					// the main-vehicle events below send -1.
					bool isBase = refEvent.extraData < 0;
					RALNEZO.Content.Instance.Vehicle vehicle = refEvent.iConent as RALNEZO.Content.Instance.Vehicle;
					if ( vehicle == null )
						return;

					if ( isBase )
					{
						baseSelected = vehicle.stock.GID;
					}
					else
					{
						materialSelected = vehicle.stock.GID;
					}
				}
			}
			else if ( iEvent is ContentChanged )
			{
				ContentChanged refEvent = iEvent as ContentChanged;

				// Re-sorting uses the stored sortType, so the current ordering survives changes to
				// the bag.
				if ( refEvent.contents == Define.Contents.VehicleList || refEvent.contents == Define.Contents.Vehicle )
				{
					Sort( sortType );
				}
			}
			else if ( iEvent is OnCompleteLoadPanel )
			{
				if ( null == SubPanel.Current )
					return;

				if ( SubPanel.Current.UIKey.Action == 2 )
				{
					// Main Garage
					isSynthPanel = false;

					if ( false == this.gameObject.activeSelf )
					{
						this.gameObject.SetActive( true );
					}

					// Clearing comes first, so stale base or material marks do not remain when the
					// main vehicle is announced.
					ResetSelected();

					// My Vehicle Selected
					if ( RALNEZO.Content.Instance.MyAccount.Inst.vehicle != null )
					{
						GarageButtonEvent garageEvent = GarageButtonEvent.Instance();
						garageEvent.action = Define.GarageAction.VehicleSelected;
						garageEvent.extraData = -1;
						garageEvent.iConent = RALNEZO.Content.Instance.MyAccount.Inst.vehicle;
						garageEvent.Execute();
					}
				}
				else if ( SubPanel.Current.UIKey.Action == 16 )
				{
					// Synthetic system open
					isSynthPanel = true;

					if ( false == this.gameObject.activeSelf )
					{
						this.gameObject.SetActive( true );
					}

					ResetSelected();
				}
				else if(SubPanel.Current.UIKey.Action == 3)
				{
					//Deactivate vehicle list
					this.gameObject.SetActive(false);
				}
				else if(SubPanel.Current.UIKey.Action == 20)
				{
					//Activate vehicle list and select main vehicle
					isSynthPanel = false;

					if ( false == this.gameObject.activeSelf )
					{
						this.gameObject.SetActive( true );
					}

					ResetSelected();

					// My Vehicle Selected
					if ( RALNEZO.Content.Instance.MyAccount.Inst.vehicle != null )
					{
						GarageButtonEvent garageEvent = GarageButtonEvent.Instance();
						garageEvent.action = Define.GarageAction.VehicleSelected;
						garageEvent.extraData = -1;
						garageEvent.iConent = RALNEZO.Content.Instance.MyAccount.Inst.vehicle;
						garageEvent.Execute();
					}
				}
			}
		}

		/// <summary>
		/// Widgets past the end of the list are blanked with Init. Otherwise the widget shows the
		/// car at that index and is highlighted when its GID matches a stored selection, with true
		/// as the second SelectOnOff argument for the base mark and false for the material mark.
		/// </summary>
		private void OnChangeContents( GameObject go, int index )
		{
			SynthVehicleKey skey = go.GetComponent<SynthVehicleKey>();

			Evaluation.ASSERT( skey );

			if ( sortedList == null || sortedList.Count == 0 || sortedList.Count <= index )
			{
				skey.Init();
				return;
			}

			skey.Open( sortedList[index] );

			if ( baseSelected != 0 )
			{
				if ( baseSelected == sortedList[index].stock.GID )
				{
					skey.SelectOnOff( true, true );
				}
			}

			if ( materialSelected != 0 )
			{
				if ( materialSelected == sortedList[index].stock.GID )
				{
					skey.SelectOnOff( true, false );
				}
			}
		}

		/// <summary>
		/// Adds a widget at the source's index, row and column, then copies the source key's state
		/// into it.
		/// </summary>
		public void Clone( SynthVehicleKey sourceKey )
		{
			CircularWidget cw = sourceKey.gameObject.GetComponent<CircularWidget>();
			CircularWidget clone = circular.Add( cw.Index, cw.RowIndex, cw.ColIndex );
			SynthVehicleKey skey = clone.gameObject.GetComponent<SynthVehicleKey>();
			Evaluation.ASSERT( skey );
			skey.Clone( sourceKey );
		}

		public void DestroyClone( GameObject go )
		{
			circular.Remove( go );
			circular.RepositionNotUpdate();
		}

		/// <summary>
		/// Shows "(count / capacity)" from the vehicle bag, for example "(12 / 30)"; without a bag
		/// instance it shows the fixed "(99 / 99)".
		/// </summary>
		private void UpdateCount()
		{
			if ( RALNEZO.Content.Instance.Bag.Vehicle.Inst != null )
			{
				countLabel.text = string.Format( "({0} / {1})",
					RALNEZO.Content.Instance.Bag.Vehicle.Inst.Count,
					RALNEZO.Content.Instance.Bag.Vehicle.Inst.Capacity );
			}
			else
			{
				countLabel.text = "(99 / 99)";
			}
		}

		/// <summary>
		/// Turns off both marks on every widget, then zeroes the stored GIDs. With no scroll view
		/// it returns early, and the GIDs keep their values.
		/// </summary>
		private void ResetSelected()
		{
			if ( null == circular )
				return;

			foreach ( GameObject go in circular )
			{
				SynthVehicleKey skey = go.GetComponent<SynthVehicleKey>();
				if ( null != skey )
				{
					skey.SelectOnOff( false, true );
					skey.SelectOnOff( false, false );
				}
			}

			baseSelected = 0;
			materialSelected = 0;
		}

		/// <summary>
		/// Apart from -5, the argument's value is not used: each panel goes to its recorded depth
		/// plus 2, so an original 10 becomes 12 however often this is called. With -5, every panel
		/// is set to -5.
		/// </summary>
		public void SetDepth( int depth )
		{
			if ( panels.Count == 0 )
			{
				SettingPanels();
			}

			if ( depth == -5 )
			{
				foreach ( KeyValuePair<UIPanel, int> p in panels )
				{
					p.Key.depth = depth;
				}
			}
			else
			{
				foreach ( KeyValuePair<UIPanel, int> p in panels )
				{
					p.Key.depth = p.Value + 2;
				}
			}
		}

		/// <summary>
		/// A label other than the ascending and descending ones becomes the new sortType. Those two
		/// only set isAsc and keep the previous sortType, so choosing ascending after sports keeps
		/// the sports priority with levels reversed. The scroll view is then resized to the list,
		/// reset, and the count label refreshed.
		/// </summary>
		private void Sort( string sort )
		{
			// VehicleList is a fresh copy of the bag's cars, so a later Clear leaves the bag as it is
			// before AddRange refills the sorted list from it.
			if ( null == sortedList )
			{
				sortedList = RALNEZO.Content.Instance.Bag.Vehicle.Inst.VehicleList;
			}
			else
			{
				sortedList.Clear();
				sortedList.AddRange( RALNEZO.Content.Instance.Bag.Vehicle.Inst.VehicleList );
			}

			string ascending = Content.Flyweight.Localize.POOL.Create( "ASCENDING" ).ToString();
			string descending = Content.Flyweight.Localize.POOL.Create( "DESCENDING" ).ToString();
			if ( string.Compare( sort, ascending ) != 0 && string.Compare( sort, descending ) != 0 )
			{
				sortType = sort;
			}
			else
			{
				isAsc = 0 == string.Compare( sort, ascending );
			}


			
			// 등급에 따른 정렬( + 이름순)
			sortedList.Sort( SortToType );
			circular.ItemCount = sortedList.Count;
			circular.ResetPosition();
			UpdateCount();
		}

		/// <summary>
		/// When a main vehicle is set, it sorts ahead of every other car. Under a type label, cars
		/// are then grouped by that label's type order; under the sedan label, for example, a Sedan
		/// precedes an RV, which precedes a Hatchback. The grade label, an unknown label, or two
		/// cars of the same type fall through to GradeFirst.
		/// </summary>
		private int SortToType( RALNEZO.Content.Instance.Vehicle l, RALNEZO.Content.Instance.Vehicle r )
		{
			int typeIndex = 0;
			// 대표 선택 차량일 경우 맨 위에 위치 시킨다.
			if ( RALNEZO.Content.Instance.MyAccount.Inst.vehicle != null )
			{
				Int64 myMainGID = RALNEZO.Content.Instance.MyAccount.Inst.vehicle.stock.GID;
				if ( l.stock.GID == myMainGID )
				{
					if ( r.stock.GID != myMainGID ) return -1;
				}

				if ( l.stock.GID != myMainGID )
				{
					if ( r.stock.GID == myMainGID ) return 1;
				}
			}

			// Type Sort, Hatchback, Sports, Sedan, RV
			string lType = l.stock.flyweight.Type;
			string rType = r.stock.flyweight.Type;

			// These localized labels are compared with sortType, whereas the literal type names
			// passed to TypeSort are compared with the flyweight's raw Type text.
			string grade = Content.Flyweight.Localize.POOL.Create( "GRADE" ).ToString();
			string hatchback = Content.Flyweight.Localize.POOL.Create( "HATCHBACK" ).ToString();
			string sports = Content.Flyweight.Localize.POOL.Create( "SPORTS" ).ToString();
			string sedan = Content.Flyweight.Localize.POOL.Create( "SEDAN" ).ToString();
			string rv = Content.Flyweight.Localize.POOL.Create( "RV" ).ToString();
			if ( sortType == grade )
			{
			}
			else if ( sortType == hatchback ) // 해치백 우선순위
			{
				typeIndex = TypeSort( lType, rType, "Hatchback" );
				if ( typeIndex != 0 ) return typeIndex;
				typeIndex = TypeSort( lType, rType, "Sport" );
				if ( typeIndex != 0 ) return typeIndex;
				typeIndex = TypeSort( lType, rType, "Sedan" );
				if ( typeIndex != 0 ) return typeIndex;
				typeIndex = TypeSort( lType, rType, "RV" );
				if ( typeIndex != 0 ) return typeIndex;
			}
			else if ( sortType == sports ) // 스포츠 우선순위
			{
				typeIndex = TypeSort( lType, rType, "Sport" );
				if ( typeIndex != 0 ) return typeIndex;
				typeIndex = TypeSort( lType, rType, "Sedan" );
				if ( typeIndex != 0 ) return typeIndex;
				typeIndex = TypeSort( lType, rType, "RV" );
				if ( typeIndex != 0 ) return typeIndex;
				typeIndex = TypeSort( lType, rType, "Hatchback" );
				if ( typeIndex != 0 ) return typeIndex;
			}
			else if ( sortType == sedan ) // 세단 우선순위
			{
				typeIndex = TypeSort( lType, rType, "Sedan" );
				if ( typeIndex != 0 ) return typeIndex;
				typeIndex = TypeSort( lType, rType, "RV" );
				if ( typeIndex != 0 ) return typeIndex;
				typeIndex = TypeSort( lType, rType, "Hatchback" );
				if ( typeIndex != 0 ) return typeIndex;
				typeIndex = TypeSort( lType, rType, "Sport" );
				if ( typeIndex != 0 ) return typeIndex;
			}
			else if ( sortType == rv ) // RV 우선순위
			{
				typeIndex = TypeSort( lType, rType, "RV" );
				if ( typeIndex != 0 ) return typeIndex;
				typeIndex = TypeSort( lType, rType, "Hatchback" );
				if ( typeIndex != 0 ) return typeIndex;
				typeIndex = TypeSort( lType, rType, "Sport" );
				if ( typeIndex != 0 ) return typeIndex;
				typeIndex = TypeSort( lType, rType, "Sedan" );
				if ( typeIndex != 0 ) return typeIndex;
			}
			return GradeFirst( l.stock, r.stock );
		}

		/// <summary>
		/// With isAsc false, pritority is 1, so a lower level returns 1 and higher-level cars come
		/// first; ascending flips the sign. Equal levels are ordered by name with string.Compare.
		/// </summary>
		private int GradeFirst(Content.Instance.Vehicle.Stock lStock, Content.Instance.Vehicle.Stock rStock )
		{
			int pritority = isAsc ? -1 : 1;
			if ( lStock.level < rStock.level ) return pritority;
			if ( lStock.level > rStock.level )
				return -pritority;

			return string.Compare( lStock.flyweight.Name, rStock.flyweight.Name );
		}

		/// <summary>
		/// Returns -1 when only the left type equals the given type, 1 when only the right one
		/// does, and 0 when both or neither do, which sends the caller on to the next type.
		/// </summary>
		private int TypeSort( string lType, string rType, string type )
		{
			if ( lType.CompareTo( type ) == 0 && rType.CompareTo( type ) != 0 )
				return -1;

			if ( lType.CompareTo( type ) != 0 && rType.CompareTo( type ) == 0 )
				return 1;

			return 0;
		}
	}
}
