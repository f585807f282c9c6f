/*
 * Shows one equip slot of a vehicle in the garage and reacts to GarageButtonEvent and
 * ContentChanged broadcasts. Part selection events highlight the slot when the part's type matches
 * slotType. A drop or click with a selected part sends an EquipItemReq for the bound vehicle, and
 * the display only changes when an EquipItemRes naming this slot arrives. Reselling the bound
 * vehicle unbinds and clears it. Clicks on deco slots offer the deco shop, and clicks on other
 * slots open the parts inventory when it is closed.
 */
using UnityEngine;

using Dev;
using EventManager;
using static RALNEZO.Define;
using Content = RALNEZO.Content.Instance;
using Vehicle = RALNEZO.Content.Instance.Vehicle;
using Flyweight = RALNEZO.Content.Flyweight.Item;
using Item = RALNEZO.Content.Instance.Item;
using Localize = RALNEZO.Content.Flyweight.Localize;
using RALNEZO.Network;
using Packet = RALNEZO.Network.Packet;
using RALNEZO.Content.Helper;

namespace RALNEZO
{
	public class GaragePartsSlot : DragContainer, IHandler
	{
		/// <summary>
		/// The integer value is sent as carslot and compared back with item.stock.carSlot, so
		/// renumbering changes which slot a response updates; Paint, Decal, Light and Booster are
		/// treated as deco slots.
		/// </summary>
		public enum EquipSlot : int
		{
			Speed1 = 0,
			Accel1,
			Crash1,
			Boost1,
			Speed2,
			Accel2,
			Crash2,
			Boost2,
			Paint,
			Decal,
			Light,
			Booster
		}

		/// <summary>
		/// Only parts whose flyweight type equals slotType can highlight this slot or be requested
		/// into it.
		/// </summary>
		public Flyweight.Type slotType = Flyweight.Type.Normal;
		
		public UILabel descLabel;
		public GameObject partsInven;
		public EquipSlot slot;

		public UILabel upgrade;
				
		Vehicle vehicle;
		public Vehicle Vehicle 
		{
			get 
			{
				return vehicle;
			}
			set 
			{
				vehicle = value;
			}
		}


		/// <summary>
		/// The part named by the latest PartsSelectOn, used by click-to-equip and cleared after the
		/// request.
		/// </summary>
		IContent selectingPart;

		protected override void Awake()
		{
			base.Awake();
			// ClickActions and DragWidget read partsInven.activeSelf with no null check.
			Evaluation.ASSERT(partsInven);
			
			// Event
			UIEventListener.Get(draggableWidget.gameObject).onPress += DragWidget;
			UIEventListener.Get(draggableWidget.gameObject).onClick += DraggableClicked;
			
			// garageButtonEvent - open/close parts inven (
			// GarageButtonEvent.Pram
			// packetEvent - open/close
			
			// Open 결과인 evnet는 Open(Content)를 통해서 직접 입력
			// Init 결과인 evnet는 Init()를 상속할 때 event를 통해서 리턴
			
			// description
			// initial value
			if (null != descLabel)
			{
				descLabel.text = string.Empty;
			}
			
			// Both registrations are undone in OnDestroy so a destroyed slot gets no broadcasts.
			GarageButtonEvent.Register(this);
			ContentChanged.Register(this);
		}
		
		protected override void OnDestroy()
		{
			UIEventListener.Get(draggableWidget.gameObject).onPress -= DragWidget;
			
			UIEventListener.Get(draggableWidget.gameObject).onClick -= DraggableClicked;
			
			GarageButtonEvent.Unregister(this);
			ContentChanged.Unregister(this);
			
			descLabel		= null;
			partsInven 	= null;
			upgrade 		= null;
			
			base.OnDestroy();
		}

		public override void Init()
		{	
			base.Init();
			
			if (null != descLabel)
			{
				descLabel.text = string.Empty;
			}
			if (null != upgrade)
			{
				upgrade.text = string.Empty;
			}
		}
		public override void Init(IContent _iContent)
		{
			Init();
			// Calls base.Open rather than this class's Open, so a part is displayed without
			// sending an EquipItemReq.
			base.Open(_iContent);
			
			draggableWidget.Init();
			draggableWidget.Open(_iContent);
			
			// descripition part
			SetUpgradeLabel(_iContent);
			SetDescLabel(_iContent);
		}

		public override IContent Open(IContent content)
		{
			// A sent request makes Open return null so the caller drops its copy; the equipped
			// state arrives later through EquipItemRes in OnEvent.
			if (ReqEquipParts(content))
			{
				return null;
			}
				
			if (BinaryProperty.Has("EquipPartsLog"))
			{
				var item = content as Item;
				if (item == null)
				{
					Dev.Log.Warning("Check parts Item");
				}
				else
				{
					Dev.Log.Warning("Failed Equip Parts\n" + 
					"Parts ID : " + item.stock.ID + " Parts Type : " + item.stock.flyweight.type.ToString() + 
					" car GID : "+ item.stock.carGID + " Slot number : " + item.stock.carSlot);
				}
			}
			return content;
		}

		#region IHandler 
		public void OnEvent(IEvent iEvent)
		{
			//ignoreLUA
			if (typeof(GarageButtonEvent) == iEvent.GetType())
			{
				var action = iEvent as GarageButtonEvent;
				
				switch (action.action)
				{
					case GarageAction.PartsInventroyClose :
					case GarageAction.ClosePanel :
						IsSelect = false;
						break;
					case GarageAction.PartsSelectOn :
						// The part is stored even when its type does not match; a null flyweight
						// leaves IsSelect unchanged.
						selectingPart = action.iConent;
						
						var flyweight = Item.GetFlyweight(action.iConent);
						if (flyweight != null)
						{
							if (slotType == flyweight.type)
							{
								IsSelect = true;
							}
							else
							{
								IsSelect = false;
							}
						}
					break;
					case GarageAction.PartsSelectOff :
						IsSelect = false;
						break;
				}
				
			}
			else if (iEvent is ContentChanged && (iEvent as ContentChanged).triggerPacket is ResellCarRes)
			{
				ContentChanged contentChanged = iEvent as ContentChanged;
				if (contentChanged.triggerPacket is ResellCarRes && contentChanged.contents == Contents.VehicleList)
				{
					var resell = contentChanged.triggerPacket as ResellCarRes;
					if (vehicle != null && resell.cardel.gid == vehicle.stock.GID) {
						Vehicle = null;
						Init();
					}
				}
			}
			else if (typeof(ContentChanged) == iEvent.GetType())
			{
				ContentChanged changed = iEvent as ContentChanged;
				
				if (changed.contents != Contents.Item)
				{
					return;
				}
				
				if (changed.triggerPacket is EquipItemRes)
				{
					var item = changed.iContent as Item;
					
					// All Slot Init
					if (item.stock.carGID == 0 || (slotType != item.stock.flyweight.type ||
						slot != ((EquipSlot)item.stock.carSlot)))
					{
						return;
					}
					
					// Drag clear
					draggableWidget.Init();
					draggableWidget.Open(item);
					
					// descripition part
					SetUpgradeLabel(item);
					SetDescLabel(item);
					
					// After an equip the ability bar is redrawn for the bound vehicle.
					var updateAbility = UpdateAbilityBar.Instance();
					updateAbility.page = Define.AbilityPage.GarageVehicle;
					updateAbility.contents = Contents.Vehicle;
					updateAbility.iContent = vehicle;
					updateAbility.Execute();
				}
			}
		}
		#endregion 
		
		void SetUpgradeLabel(IContent iContent)
		{
			if (null == upgrade)
			{
				return;
			}
			
			var item = iContent as Item;
			
			// description
			upgrade.text = string.Format("+{0}", item.stock.upgrade.ToString());
		}
		
		// set description label
		void SetDescLabel(IContent iContent)
		{
			if (null == descLabel)
			{
				return;
			}
			
			// descripition part
			var descText = string.Empty;
			
			var flyweight = Item.GetFlyweight(iContent);
			
			var item = iContent as Item;
			// The enchant bonus comes from the flyweight ID and upgrade level, and is 0 for
			// content that is not an Item.
			int enchantAbillity = item != null ? 
					RALNEZO.Content.Flyweight.PartsUpgradeStat.POOL.GetEnchantStat(flyweight.ID, item.stock.upgrade) : 0;
			
			if (flyweight != null)
			{
				// An accel part with accelAbstract 10 and enchant 2 gives the localized ACCEL text
				// followed by +12; other types leave the label empty.
				switch (flyweight.type)
				{
					case Flyweight.Type.Accel :
						var accel = Localize.POOL.Create("ACCEL");
						descText = string.Format("{0} +{1}", accel.ToString(), flyweight.Stat.accelAbstract + enchantAbillity);
						break;
					case Flyweight.Type.Boost :
						var boost = Localize.POOL.Create("BOOST");
						descText = string.Format("{0} +{1}", boost.ToString(), flyweight.Stat.boostAbstract + enchantAbillity);
						break;
					case Flyweight.Type.Crash :
						var crash = Localize.POOL.Create("CRASH");
						descText = string.Format("{0} +{1}", crash.ToString(), flyweight.Stat.crashAbstract + enchantAbillity);
						break;
					case Flyweight.Type.Speed :
						var speed = Localize.POOL.Create("SPEED");
						descText = string.Format("{0} +{1}", speed.ToString(), flyweight.Stat.speedAbstract + enchantAbillity);
						break;
				}
			}
			descLabel.text = descText;
		}

		void OnClick()
		{
			ClickActions();
		}
		public void DraggableClicked(GameObject go )
		{
			ClickActions();
		}
		void ClickActions()
		{
			// deco type일 경우 click시 대화창이 뜸
			if (EquipSlot.Booster == slot ||
				EquipSlot.Decal == slot ||
				EquipSlot.Light == slot ||
				EquipSlot.Paint == slot)
			{
				var dc = Localize.POOL.Create("DC_Mobile");
				var msg = Localize.POOL.Create("do_you_want_to_go_to_item_shop");
				
				MessageBox.Open(dc.ToString(), msg.ToString(), 
					()=>{PageHelper.OpenDecoShop();}, ()=>{;}, MessageBox.Type.Message );
			}		
			else
			{ 
				if (partsInven.activeSelf)	// 인벤토리가 오픈되어있을 경우 파츠 장착
				{				
					// Nothing is equipped when no vehicle is bound, since ReqEquipParts would
					// refuse anyway.
					if (vehicle == null)
						return;
					
					if (IsSelect  && selectingPart != null)
					{
						// Open returns null once a request is sent, so EquipParts carries null
						// then and the unchanged part otherwise.
						selectingPart = Open(selectingPart);
						
						// drag에 의해서 넣어진 parts는 null이된다.
						// 그 외에 올려진 parts는 layering되어 남겨진다.
						
						var action = GarageButtonEvent.Instance();
						action.action = GarageAction.EquipParts;
						action.iConent = selectingPart;
						action.Execute();
						selectingPart = null;
						
						// selectingPart is already null here, and PartsSelectOff clears the
						// highlight on every registered slot.
						var selectOff = GarageButtonEvent.Instance();
						selectOff.action = GarageAction.PartsSelectOff;
						selectOff.iConent = selectingPart;
						selectOff.Execute();
					}
				} 
				else // 인벤토리가 오픈 되어있지 않을 경우 파츠 인벤토리 열기
				{
					// With the inventory closed, the first click only opens it.
					var action = GarageButtonEvent.Instance();
					action.action = GarageAction.PartsInventroyOpen;
					action.Execute();
				}
			}
		}
		
		public void DragWidget(GameObject go, bool isPress)
		{
			// Dragging is allowed only on non-deco slots while the parts inventory is open.
			if (EquipSlot.Booster == slot ||
				EquipSlot.Decal == slot ||
				EquipSlot.Light == slot ||
				EquipSlot.Paint == slot)
			{
				draggableWidget.DragStop = true;
			} 
			else if (partsInven.activeSelf)
			{
				draggableWidget.DragStop = false;
			} 
			else // 인벤토리가 오픈 되어있지 않을 경우 드래그 중지
			{
				draggableWidget.DragStop = true;
			}
		
		}

		bool ReqEquipParts(IContent iContent)
		{
			var item = iContent as Item;
			
			// A false result makes Open log the failure and return the content unchanged.
			if (item == null || 	// 컨텐츠가 아이템이 아니거나
				vehicle == null ||	// 연결된 차량이 없거나
				slotType != item.stock.flyweight.type)	//슬롯과 장비 타입이 맞지 않을 경우 false
				return false;
			
			EquipItemReq req = EquipItemReq.Instance();
			req.gid = item.stock.GID;
			req.cargid = vehicle.stock.GID;
			// The EquipSlot value doubles as the server slot number.
			req.carslot = (int)slot;
			
			Proxy.Send(req, false);
			
			// 패킷 전송 후 true를 리턴하여 Open에서 null이 될 수 있도록 유도한다.
			if (BinaryProperty.Has("EquipPartsLog"))
			{
				// carGID and carSlot are logged before any response, so they show the item's
				// placement at the time of the request.
				Dev.Log.Warning("Success Equip Parts\n" + 
					"Parts ID : " + item.stock.ID + " Parts Type : " + item.stock.flyweight.type.ToString() + 
					" car GID : "+ item.stock.carGID + " Slot number : " + item.stock.carSlot);
			}
			return true;
		}
	}
}
