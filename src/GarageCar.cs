/*
 * Garage sub-panel that shows one vehicle at a time: its 3D render in garageRenTex, its info and
 * ability bar, its parts page and the parts inventory. It reacts to garage button events to
 * preview, equip or sell the shown vehicle, and to ContentChanged events to refresh the display.
 * When the full-screen viewer closes, it takes the render back. targetContent holds the vehicle
 * being shown and is what equip, sell and full-screen act on, while isOpenPanel stops re-rendering
 * once the panel is closed.
 */
using System;

using UnityEngine;

using L = DataBinder.LO.Q;

using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;
using Bag = RALNEZO.Content.Instance.Bag;

namespace RALNEZO
{
    public class GarageCar : SubPanel, EventManager.IHandler
    {
    	public UITexture		garageRenTex;
    	public GaragePartsPage	partsPage;
    	public GaragePartsInven partsInventroy;

        private IContent		targetContent;
        private bool			isOpenPanel;

        //-----------------------------------------------------------------------------------------
        protected override void _Awake()
        {
            Evaluation.ASSERT(garageRenTex);
            Evaluation.ASSERT(partsPage);
            Evaluation.ASSERT(partsInventroy);

            // Clicking the rendered vehicle opens targetContent in the full-screen viewer.
            UIEventListener.Get(garageRenTex.gameObject).onClick += OpenVehicleFullScreen;
            
            GarageButtonEvent.Register(this);
            FullScreenEvent.Register(this);
            ContentChanged.Register(this);
            LobbyButtonEvent.Register(this);
        }

        //----------------------------------------------------------------------------------------
        protected override void _Start()
        {
            // Marked open before the first ShowVehicle; only the ClosePanel action clears this
            // flag.
            isOpenPanel = true;

            partsPage.SlotClear();

			// The panel starts on the account's equipped vehicle.
			ShowVehicle(MyAccount.Inst.vehicle);
        }

        //-----------------------------------------------------------------------------------------
        protected override void _OnDestroy()
        {
			UIEventListener.Get(garageRenTex.gameObject).onClick -= OpenVehicleFullScreen;
        	Utility.ReleaseInnerTexture(garageRenTex, name);
			garageRenTex.mainTexture   = null;

            GarageButtonEvent.Unregister(this);
            FullScreenEvent.Unregister(this);
            ContentChanged.Unregister(this);
            LobbyButtonEvent.Unregister(this);

            targetContent = null;
        }

        //-----------------------------------------------------------------------------------------
        protected override void _OnDisable()
        {
        	// The render texture is released whenever the panel is disabled, and the widget is
        	// turned off.
        	Utility.ReleaseInnerTexture(garageRenTex, name);
            if (null != garageRenTex) {
            	garageRenTex.enabled       = false;
				garageRenTex.mainTexture   = null;			
			}
        }

        //-----------------------------------------------------------------------------------------
        public void OnEvent(IEvent iEvent)
        {
            Type type = iEvent.GetType();
            if (typeof(FullScreenEvent) == type) {
                FullScreenEvent castEvent = iEvent as FullScreenEvent;
            	switch (castEvent.action) {
                	// When the full-screen viewer closes, the render target is switched back to
                	// garageRenTex, but only while this panel is open.
                	case Define.FullScreenAction.CarPanelClose:
						if (isOpenPanel) {
    						Update3DView _action    = Update3DView.Instance();
    						_action.page      = Define.AbilityPage.GarageVehicle;
    						_action.uiTexture = garageRenTex;
    						_action.once      = false;
    						_action.user      = GetType().ToString();
    						_action.Execute();
						}
            			break;
            	}
				return;
			} else if (typeof(GarageButtonEvent) == type) {
                GarageButtonEvent castEvent = iEvent as GarageButtonEvent;

            	switch (castEvent.action) {
                	case Define.GarageAction.PreviewVehicle:
						// A preview shows the content without equipping it.
						ShowVehicle(castEvent.iConent);
						break;
                	case Define.GarageAction.ClosePanel:
                		// Marks the panel closed, so later VehicleSelected and viewer-close events
                		// no longer render into the texture.
                		isOpenPanel = false;
                    	Utility.ReleaseInnerTexture(garageRenTex, name);
						garageRenTex.mainTexture   = null;
						
						partsInventroy.SetActive(false);
						break;

					case Define.GarageAction.PartsInventroyOpen:
						partsInventroy.SetActive(true);
                    	break;
					case Define.GarageAction.PartsInventroyClose:
						partsInventroy.SetActive(false);
                    	break;

					case Define.GarageAction.EquipVehicle:
						// Equipping is refused when the stock GID matches the equipped vehicle's.
						// Otherwise a confirm box calls QueryEquip, and cancelling does nothing.
						if (null != targetContent) {
							if (null != MyAccount.Inst.vehicle) {
								Content.Instance.Vehicle fly = targetContent as Content.Instance.Vehicle;
								if (fly.stock.GID == MyAccount.Inst.vehicle.stock.GID) { 
									Dev.Log.Warning("equipped same vehicle.......");
									return;
								}
							}

							Content.Instance.Localize localize1 = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
							Content.Instance.Localize localize2 = Content.Flyweight.Localize.POOL.Create("are_you_sure_you_want_to_get_in");
							MessageBox.Open(localize1.ToString(), localize2.ToString(), QueryEquip, delegate() {return;});
						}
                    	break;
					
					case Define.GarageAction.SellVehicle:
					    if (null != targetContent) {
							// Selling first opens a vehicle popup with useCssh off, whose callback
							// is QuerySellVehicle.
							DCPopup.Optionable optionable	= new DCPopup.Optionable();
							optionable.iContent				= targetContent;
							optionable.useCssh              = false;
							DCPopup.Create(Define.Contents.Vehicle, QuerySellVehicle, optionable);
						}
						break;
						
					case Define.GarageAction.VehicleSelected:
						if (isOpenPanel) {
							ShowVehicle(castEvent.iConent);
						}
						break;
                	case Define.GarageAction.PartsSelectOn:
                	case Define.GarageAction.PartsSelectOff:
                	case Define.GarageAction.EquipParts:
						break;
            	}
            	return;

            } else if (typeof(ContentChanged) == type) {
                ContentChanged castEvent = iEvent as ContentChanged;
				// A MainVehicle change refreshes the lobby main-vehicle ability bar.
				if (Define.Contents.MainVehicle == castEvent.contents) {
					EquipVehicle(castEvent.iContent);
				} else if (Define.Contents.VehicleList == castEvent.contents) {
					// After a resell response, the garage falls back to showing the equipped
					// vehicle.
					if (castEvent.triggerPacket is ResellCarRes) {
						if (null == MyAccount.Inst.vehicle) {
							Evaluation.ASSERT(MyAccount.Inst.vehicle, "VehicleBag is Empty....");
							return;
						}
						
						ShowVehicle(MyAccount.Inst.vehicle);
					}
				} else if (Define.Contents.Item == castEvent.contents) {
					// After an item equip response, the current vehicle is shown again so its
					// parts refresh.
					if (castEvent.triggerPacket is EquipItemRes) {
						ShowVehicle(targetContent);
					}
				}
				return;
            } else if (iEvent is LobbyButtonEvent) {
                LobbyButtonEvent castEvent = iEvent as LobbyButtonEvent;
                
                // Any lobby action other than opening the garage hides the parts inventory.
                if (Define.LobbyAction.GarageOpen != castEvent.action) {
						partsInventroy.SetActive(false);
				}
			}
		}
		
		private void ShowVehicle(IContent iContent)
		{
        	// This is the only place targetContent changes. Every view below is then pointed at
        	// the same content in order: info, ability bar, render, inventory and parts page.
        	targetContent                       = iContent;

            // update Vehicle Ability Bar
    		GarageInfoEvent msg = GarageInfoEvent.Instance();
    		msg.page   = Define.AbilityPage.GarageVehicle;
    		msg.action = Define.GarageInfoEvent.CreateVehicle;
    		msg.content= iContent;
    		msg.Execute();

    		UpdateAbilityBar event1 = UpdateAbilityBar.Instance();
    		event1.page             = Define.AbilityPage.GarageVehicle;
    		event1.contents         = Define.Contents.Vehicle;
    		event1.iContent         = iContent;
    		event1.Execute();
    							
            // update Vehicle Renderer
    		Update3DView event2 = Update3DView.Instance();
    		event2.page         = Define.AbilityPage.GarageVehicle;
    		event2.uiTexture    = garageRenTex;
    		event2.once         = false;
    		event2.user         = GetType().ToString();
    		event2.Execute();

			// The inventory receives null when the content is not a vehicle instance.
			partsInventroy.Vehicle = (targetContent) as Content.Instance.Vehicle;

    		// update Vehicle Parts
    		partsPage.Open(targetContent);
		}
		
		private void QueryEquip()
		{
			Content.Instance.Vehicle fly = targetContent as Content.Instance.Vehicle;
			
			if (null == targetContent) {
				Dev.Log.Warning("ViewCar QueryEquip return");
				return;
			}
			
			// Offline, the vehicle is equipped locally and a MainVehicle change is raised
			// directly, which reaches EquipVehicle through OnEvent. Online, a SelectCarReq
			// carrying the stock GID is sent instead.
			if (false == BinaryProperty.isOnline)
			{
				MyAccount.Inst.vehicle = fly;
				Network.Proxy.NotifyContentChanged(Define.Contents.MainVehicle, fly, null);
			}
			else
			{
				SelectCarReq req = SelectCarReq.Instance();
				req.gid          = fly.stock.GID;
				Network.Proxy.Send(req);
			}
		}
		
		private void EquipVehicle(IContent iContent)
		{
    		UpdateAbilityBar event1 = UpdateAbilityBar.Instance();
    		event1.page             = Define.AbilityPage.LobbyMainVehicle;
    		event1.contents         = Define.Contents.Vehicle;
    		// The bar is filled from MyAccount.Inst.vehicle.
    		event1.iContent         = MyAccount.Inst.vehicle;
    		event1.Execute();
		}
		
		private void QuerySellVehicle()
		{
			Content.Instance.Vehicle fly = targetContent as Content.Instance.Vehicle;
			Content.Instance.Localize localize1 = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
			if (null == targetContent) {
				Content.Instance.Localize localize2 = Content.Flyweight.Localize.POOL.Create("select_a_vehicle_to_start");
				MessageBox.Open(localize1.ToString(), localize2.ToString());
				return;
			}
			
			// Checks run in order: no selection, the vehicle currently equipped, not enough item
			// space for its physical parts, then a warning if it has decoration parts. Any failing
			// check shows a message and stops.
			if (fly == MyAccount.Inst.vehicle) {
				Content.Instance.Vehicle.Stock item        = fly.stock;
				Content.Instance.Localize localize2 = Content.Flyweight.Localize.POOL.Create("you_are_getting_on_the_vehicle");
				localize2.Set("<CarName>", item.flyweight.ID);
				MessageBox.Open(localize1.ToString(), localize2.ToString());
				return;
			}
			
			// For example, with 3 empty slots and 4 physical parts, the sale is refused.
			if (Bag.Item.Inst.CalcEmptySpace < fly.PhysicalPartsCount()) {
				Content.Instance.Localize localize2 = Content.Flyweight.Localize.POOL.Create("not_enough_space_in_inventory");
				MessageBox.Open(localize1.ToString(), localize2.ToString());
				return;
			}

			// When decoration parts exist, the sale waits on an OK/Cancel box, and OK runs
			// Execute.
			if (0 < fly.DecorationPartsCount()) {
				Dev.Log.Warning("[todo] use LocalizeFly");
				// 장식 파츠 파괴됨
				Content.Instance.Localize localize2 = Content.Flyweight.Localize.POOL.Create("All_decoration_parts_will_be_destroyed");
				Content.Instance.Localize localize3 = Content.Flyweight.Localize.POOL.Create("OK");
				Content.Instance.Localize localize4 = Content.Flyweight.Localize.POOL.Create("Cancel");
				MessageBox.Open(localize1.ToString(), localize2.ToString(), localize3.ToString(), localize4.ToString(), Execute, delegate() {return;});
				return;
			}
			Execute();
		}

		private void Execute()
		{
			Content.Instance.Vehicle fly = targetContent as Content.Instance.Vehicle;

			// The sale itself is a ResellCarReq carrying the stock GID. The VehicleList change
			// raised for a ResellCarRes is handled in OnEvent.
			ResellCarReq req = ResellCarReq.Instance();
			req.gid = fly.stock.GID;
			Network.Proxy.Send(req);
		}
		public void OpenVehicleFullScreen(GameObject go)
		{
			// The viewer decides from the content itself whether a vehicle or character view
			// opens.
			FullScreenViewer.Create(targetContent);
		}
	}
}
