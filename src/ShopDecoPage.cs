/*
 * Runs the decoration shop page for one vehicle, where the player previews and buys paint, decal,
 * light and booster items. Initialize builds one widget per supported shop entry of those four
 * types into a shared grid, grouped by type, and the tab buttons show one group at a time.
 * Selecting a widget arrives as a TradeEvent, toggles that type's chosen product, previews it on
 * the viewed car through SetDecorationEvent and refreshes the summed mito and cash prices.
 * Purchasing sends one BuyShopItemReq per chosen type, and a BuyShopItemRes while the page is open
 * reloads the vehicle's current parts, which are the fallback preview when a choice is cleared.
 * Open must be given the vehicle before selections take effect.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using RALNEZO.Content.Helper;

namespace RALNEZO {
    public class ShopDecoPage : MonoBehaviour, EventManager.IHandler {
        public UIToggle paintButton;
        public UIToggle decalButton;
        public UIToggle lightButton;
        public UIToggle boosterButton;
        public GameObject purchaseButton;
        public GameObject defaultButton;
        public GameObject colorButton;
        public GameObject colorSettingPage;
        public UIGrid grid;
        public UILabel itemName;
        public DCPrice priceMito;
        public DCPrice priceCash;
        public GameObject prefab;
        public UILabel attribute;

        /// <summary>
        /// Widgets keyed by ShopType ("Paint", "Decal", "Light" or "Booster"); ShowByType, Find and
        /// DestroyWidget walk it.
        /// </summary>
        Dictionary<string, List<ItemWidget>> itemDic = new Dictionary<string, List<ItemWidget>>();
        /// <summary>
        /// Shop entries keyed by ShopType, filled alongside itemDic in Initialize and emptied in
        /// OnDestroy.
        /// </summary>
        Dictionary<string, List<IContent>> decoDic = new Dictionary<string, List<IContent>>();
		/// <summary>
		/// Colors chosen in the color customizing panel, keyed by ShopType; when an entry exists
		/// SendPacket sends it instead of the table color. Choosing a new item of a type drops that
		/// type's entry, and PurchaseReset empties the whole map.
		/// </summary>
		private Dictionary<string, Color> customColorList = new Dictionary<string, Color>();

        /// <summary>
        /// The vehicle given to Open; SelectItem ignores selections while it is null, and
        /// SendPacket and SetBaseAttributeItem cast it to Content.Instance.Vehicle.
        /// </summary>
        IContent content;

        /// <summary>
        /// Set by Initialize and cleared by DestroyWidget, so the grid is built once per set of
        /// widgets.
        /// </summary>
        bool isInit;
        /// <summary>
        /// True from Open until OnDisable; BuyShopItemRes refreshes the base attributes only while
        /// it is set.
        /// </summary>
        bool isDecoPageOpen;

        /// <summary>
        /// Highlighted widget per type; null means nothing of that type is chosen, which
        /// PurchaseButton and the close prompt test.
        /// </summary>
        ItemWidget selectPaint;
        ItemWidget selectDecal;
        ItemWidget selectLight;
        ItemWidget selectBoost;

        /// <summary>
        /// Shop entry chosen per type; these, not the widgets, are summed into prices and sent by
        /// OnYes. SetPaint and its siblings keep the old value when given null, so clearing needs
        /// an explicit assignment.
        /// </summary>
        Content.Flyweight.Shop productDecal;
        Content.Flyweight.Shop productLight;
        Content.Flyweight.Shop productBoost;
        Content.Flyweight.Shop productPaint;

        /// <summary>
        /// Attributes of the parts the vehicle owns in slots 9, 8, 10 and 11, rebuilt by
        /// SetBaseAttributeItem; passing null to SetPaint, SetDecal, SetLight or SetBooster
        /// previews these, reverting the car to what it owns. They stay null when the vehicle has
        /// no part in that slot.
        /// </summary>
        Content.Flyweight.ItemAttrib.Decal baseAttriDecal;
        Content.Flyweight.ItemAttrib.Paint baseAttriPaint;
        Content.Flyweight.ItemAttrib.Light baseAttriLight;
        Content.Flyweight.ItemAttrib.Booster baseAttriBoost;
        
        /// <summary>
        /// Registration lasts from Awake to OnDestroy, so events also arrive while the page is
        /// disabled; OnEvent checks isDecoPageOpen only for BuyShopItemRes.
        /// </summary>
        void Awake() {
            TradeEvent.Register(this);
            ShopButtonEvent.Register(this);
            ShopColorCustomEvent.Register(this);
            BuyShopItemRes.Register(this);

            Evaluation.ASSERT(paintButton);
            Evaluation.ASSERT(decalButton);
            Evaluation.ASSERT(lightButton);
            Evaluation.ASSERT(boosterButton);
            Evaluation.ASSERT(purchaseButton);
			Evaluation.ASSERT(colorButton);
            Evaluation.ASSERT(grid);
            Evaluation.ASSERT(prefab);
            Evaluation.ASSERT(itemName);
            Evaluation.ASSERT(priceMito);
            Evaluation.ASSERT(priceCash);
            Evaluation.ASSERT(attribute);
			
            // Clicks on the tabs and the purchase, default and color buttons go through NGUI's
            // UIEventListener; OnDestroy removes the same handlers.
            UIEventListener.Get(paintButton.gameObject).onClick += Paint;
            UIEventListener.Get(decalButton.gameObject).onClick += Decal;
            UIEventListener.Get(lightButton.gameObject).onClick += Light;
            UIEventListener.Get(boosterButton.gameObject).onClick += Booster;
			UIEventListener.Get(purchaseButton).onClick += PurchaseButton;
			UIEventListener.Get(defaultButton).onClick += DefaultButton;
			UIEventListener.Get(colorButton).onClick += ColorCustomizingButton;
			// The color button stays hidden until a cash-priced item is chosen.
			colorButton.SetActive(false);
        }

        void OnDestroy() {
            UIEventListener.Get(paintButton.gameObject).onClick -= Paint;
            UIEventListener.Get(decalButton.gameObject).onClick -= Decal;
            UIEventListener.Get(lightButton.gameObject).onClick -= Light;
            UIEventListener.Get(boosterButton.gameObject).onClick -= Booster;
            UIEventListener.Get(purchaseButton).onClick -= PurchaseButton;
            UIEventListener.Get(defaultButton).onClick -= DefaultButton;
            UIEventListener.Get(colorButton).onClick -= ColorCustomizingButton;

			TradeEvent.Unregister(this);
			ShopButtonEvent.Unregister(this);
			ShopColorCustomEvent.Unregister(this);
            BuyShopItemRes.Unregister(this);
			
            // Each per-type content list is emptied before the dictionaries themselves are
            // dropped.
            foreach(KeyValuePair<string, List<IContent>> data in decoDic) {
                if (data.Value != null) {
                    List<IContent> contens = data.Value;
                    contens.Clear();
                    contens = null;
                }
            }
            decoDic.Clear();
            decoDic = null;

            customColorList.Clear();
            customColorList = null;

            if (null != itemDic) {
                itemDic.Clear();
                itemDic = null;
            }
            grid = null;
            prefab = null;
            content = null;
        }

        /// <summary>
        /// Leaving the page drops every selection and custom color, so reopening starts with
        /// nothing chosen and both prices at 0.
        /// </summary>
        void OnDisable() {
            isDecoPageOpen = false;
            PurchaseReset();
        }

        public void OnEvent(IEvent iEvent) {
            if (iEvent is TradeEvent) {
                BuyDecorationItem(iEvent as TradeEvent);
            } else if (iEvent is ShopButtonEvent) {
				ShopButtonEvent evt = iEvent as ShopButtonEvent;
				// When the shop asks to close, an unbought choice in any of the four types raises
				// a confirmation box whose OK closes the panel; with nothing chosen it closes at
				// once.
				if (evt.action == Define.ShopAction.OnMessageBox) {
                    if (null != selectBoost || null != selectDecal || null != selectLight || null != selectPaint) {
                        Content.Instance.Localize titleText = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
                        Content.Instance.Localize messageText = Content.Flyweight.Localize.POOL.Create("Exit_without_purchasing_selected_items");
                        MessageBox.Open(titleText.ToString(), messageText.ToString(), () => OnCloseShopPanel(), () => { }, MessageBox.Type.Message);
                    } else {
						OnCloseShopPanel();
					}
				}
			} else if (iEvent is ShopColorCustomEvent) {
				ShopColorCustomEvent evt = iEvent as ShopColorCustomEvent;
				if (evt.action == Define.ShopColorCustomAction.CustomizeColorList) {
					// The incoming map replaces the stored one entirely; clearing first keeps Add
					// from throwing on a type already present.
					customColorList.Clear();
					
					foreach (KeyValuePair<string, Color> data in evt.decorationCustomList) {
						customColorList.Add(data.Key, data.Value);
					}
				}
            } else if (iEvent is BuyShopItemRes && isDecoPageOpen) {
                SetBaseAttributeItem();
            }
        }

        void OnCloseShopPanel() {
            ShopButtonEvent evt = ShopButtonEvent.Instance();
            evt.action = Define.ShopAction.ClosePanel;
            evt.Execute();
        }

        /// <summary>
        /// Returns the page to its opening state: no choices, the paint toggle on with only paint
        /// widgets shown, base attributes cleared, and the color panel closed with isCreateCar set.
        /// Open reads the base attributes right after, so a vehicle lacking a part in some slot
        /// does not keep the attribute of the previously opened vehicle.
        /// </summary>
        public void ReSet() {
            PurchaseReset();
            paintButton.value = true;
            Paint(null);

            baseAttriDecal = null;
            baseAttriBoost = null;
            baseAttriLight = null;
            baseAttriPaint = null;

			ShopColorCustomEvent evt = ShopColorCustomEvent.Instance();
			evt.action = Define.ShopColorCustomAction.Close;
			evt.isCreateCar = true;
			evt.Execute();
        }

        /// <summary>
        /// Drops all choices and custom colors, unhighlights widgets and hides the color button;
        /// both prices recompute to 0 because every product field is null by then. The car preview
        /// and the attribute label are left as they are.
        /// </summary>
        void PurchaseReset() {
			customColorList.Clear();
			
            ReSet(ref selectPaint, ref productPaint);
            ReSet(ref selectDecal, ref productDecal);
            ReSet(ref selectLight, ref productLight);
            ReSet(ref selectBoost, ref productBoost);

            itemName.text = string.Empty;
            priceMito.SetPrice(GetMitoPrice());
            priceCash.SetPrice(GetCashPrice());
			colorButton.SetActive(false);
        }

        /// <summary>
        /// Taken by ref so the caller's own fields are nulled, not copies.
        /// </summary>
        void ReSet(ref ItemWidget selectItem, ref Content.Flyweight.Shop product) {
            product = null;
            if (null != selectItem) {
                selectItem.Selected = false;
                selectItem = null;
            }
        }

        /// <summary>
        /// Only Select actions are handled; the widget's page, set in Create from its ShopType,
        /// picks which selection field is passed by ref.
        /// </summary>
        void BuyDecorationItem(TradeEvent evt) {
            if (evt.action == Define.TradeAction.Select) {
                switch (evt.page) {
                    case Define.AbilityPage.ShopDecorationDecal:
                        SelectItem(evt, ref selectDecal);
                        break;
                    case Define.AbilityPage.ShopDecorationLight:
                        SelectItem(evt, ref selectLight);
                        break;
                    case Define.AbilityPage.ShopDecorationBoost:
                        SelectItem(evt, ref selectBoost);
                        break;
                    case Define.AbilityPage.ShopDecorationPaint:
                        SelectItem(evt, ref selectPaint);
                        break;
                }
			}
		}
		
        /// <summary>
        /// Opens the color setting panel; the colors chosen there come back through
        /// ShopColorCustomEvent with CustomizeColorList.
        /// </summary>
        public void ColorCustomizingButton(GameObject go) {
			colorSettingPage.SetActive(true);
        }

        /// <summary>
        /// Passing null makes each setter preview the base attribute, reverting all four types to
        /// the vehicle's own parts; then choices are cleared, the paint tab is shown and the color
        /// panel is closed.
        /// </summary>
        public void DefaultButton(GameObject go) {
			SetPaint(null);
			SetLight(null);
			SetBooster(null);
			SetDecal(null);
			
            PurchaseReset();
            paintButton.value = true;
            Paint(null);

			ShopColorCustomEvent evt = ShopColorCustomEvent.Instance();
			evt.action = Define.ShopColorCustomAction.Close;
			evt.isCreateCar = true;
			evt.Execute();
		}

        /// <summary>
        /// Toggles the choice for one type, selectProduct being that type's field. Tapping the item
        /// already chosen unselects it and reverts the preview; tapping another replaces the
        /// previous choice. Example: with paint A chosen, tapping paint B unhighlights A,
        /// highlights B, sets productPaint to B, and the prices then include B's prices instead of
        /// A's.
        /// </summary>
        void SelectItem(TradeEvent evt, ref ItemWidget selectProduct) {
			if (content == null) {
				return;
			}

			Content.Flyweight.Shop product = evt.iContent as Content.Flyweight.Shop;
            if (null == product) {
				return;
			}

            // The previous widget of this type is unhighlighted before the field is overwritten by
            // the widget found for the new ID; if none is found the field ends null and the method
            // stops.
            if (null != selectProduct) {
                selectProduct.Selected = false;
            }

            selectProduct = Find(product.ID);
            if (null == selectProduct) {
                return;
            }
			
			colorButton.SetActive(false);

            // Matching one of the four current products means the tap repeats a choice: SetX(null)
            // previews the base attribute, and the product and selection fields are then cleared
            // by hand because SetX keeps the old product when given null. The widget was already
            // unhighlighted above.
            if (productBoost == product || productDecal == product || productLight == product || productPaint == product) {
				switch(product.ShopType) {
                    case "Paint":
                        SetPaint(null);
                        productPaint = null;
                        selectPaint = null;
                        break;

                    case "Light":
                        SetLight(null);
                        productLight = null;
                        selectLight = null;
                        break;

                    case "Decal":
                        SetDecal(null);
                        productDecal = null;
                        selectDecal = null;
                        break;

                    case "Booster":
                        SetBooster(null);
                        productBoost = null;
                        selectBoost = null;
                        break;
                }
				
                itemName.text = string.Empty;
				attribute.text = string.Empty;			
                priceMito.SetPrice(GetMitoPrice());
                priceCash.SetPrice(GetCashPrice());
				
				return;
            }

            // A newly chosen item starts from its table color, so any custom color set earlier for
            // this type is dropped.
            if (customColorList.ContainsKey(product.ShopType)) {
                customColorList.Remove(product.ShopType);
            }

            itemName.text = product.ShopName;
            selectProduct.Selected = true;
            attribute.text = string.Empty;
            // Items with a cash price get the color customizing button and a stat line; mito-only
            // items show neither.
            if (product.PriceCash != 0) {
                colorButton.SetActive(true);
                GetDecoAttribute(product);
            }
        
			// Announces the item's table color to the color panel before the preview is applied.
			SetColorCustomizing(product, Define.ShopColorCustomAction.DefaultColor);
			
            switch(product.ShopType) {
                case "Paint":
                    SetPaint(product);
                    break;

                case "Light":
                    SetLight(product);
                    break;

                case "Decal":
                    SetDecal(product);
                    break;

                case "Booster":
                    SetBooster(product);
                    break;
            }

			priceMito.SetPrice(GetMitoPrice());
            priceCash.SetPrice(GetCashPrice());
		}

		/// <summary>
		/// Sums the mito prices of the chosen products, an unchosen type counting 0. Example: paint
		/// at 100 and decal at 50 give 150.
		/// </summary>
		int GetMitoPrice() {
            int mito = 0;
            mito += productDecal != null ? productDecal.PriceMito : 0;
            mito += productPaint != null ? productPaint.PriceMito : 0;
            mito += productLight != null ? productLight.PriceMito : 0;
            mito += productBoost != null ? productBoost.PriceMito : 0;
			
			return mito;
		}

        /// <summary>
        /// Cash counterpart of GetMitoPrice, with the same rule.
        /// </summary>
        int GetCashPrice() {
            int cash = 0;
            cash += productDecal != null ? productDecal.PriceCash : 0;
            cash += productPaint != null ? productPaint.PriceCash : 0;
            cash += productLight != null ? productLight.PriceCash : 0;
            cash += productBoost != null ? productBoost.PriceCash : 0;
            return cash;
        }

		/// <summary>
		/// Looks up the attribute row for the shop ID in the table of its ShopType and broadcasts
		/// its color with the given action and the product; DefaultColor is sent on a new choice
		/// and SavedColor when a tab is revisited. A ShopType outside the four keeps Color.red.
		/// </summary>
		void SetColorCustomizing(Content.Flyweight.Shop product, Define.ShopColorCustomAction action) {
			Color decorationColor = Color.red;
			
            switch(product.ShopType) {
				case "Paint": {
					Content.Flyweight.ItemAttrib.Paint paint = Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.PaintPool>.Inst.Get(product.ID);
					decorationColor = paint.color;
					}
					break;
				
				case "Light": {
					Content.Flyweight.ItemAttrib.Light light = Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.LightPool>.Inst.Get(product.ID);
					decorationColor = light.color;
					}
					break;

				case "Booster": {
					Content.Flyweight.ItemAttrib.Booster booster = Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.BoosterPool>.Inst.Get(product.ID);
					decorationColor = booster.color;
					}
					break;
				
				case "Decal": {
					Content.Flyweight.ItemAttrib.Decal decal = Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.DecalPool>.Inst.Get(product.ID);
					decorationColor = decal.color;
					}
					break;
			}
			
			ShopColorCustomEvent evt = ShopColorCustomEvent.Instance();
			evt.action = action;
			evt.color = decorationColor;
			evt.shop = product;
			evt.Execute();
		}

		/// <summary>
		/// Shows one stat bonus of the item sharing the shop's ID: the first nonzero of accel,
		/// speed, boost and crash, in that order, as "NAME : +value". If all are 0 the label keeps
		/// its prior text, which callers have just emptied.
		/// </summary>
		void GetDecoAttribute(Content.Flyweight.Shop shop) {
            if (shop == null) {
                return;
            }

			Content.Flyweight.Item item = Content.Flyweight.Item.POOL.Get(shop.ID);
            if (item.Stat.accelAbstract != 0) {
                string occasion = Content.Flyweight.Localize.POOL.Create("ACCEL").ToString();
                attribute.text = string.Format("{0} : +{1}", occasion, item.Stat.accelAbstract);
            } else if (item.Stat.speedAbstract != 0) {
                string occasion = Content.Flyweight.Localize.POOL.Create("SPEED").ToString();
                attribute.text = string.Format("{0} : +{1}", occasion, item.Stat.speedAbstract);
            } else if (item.Stat.boostAbstract != 0) {
                string occasion = Content.Flyweight.Localize.POOL.Create("BOOST").ToString();
                attribute.text = string.Format("{0} : +{1}", occasion, item.Stat.boostAbstract);
            } else if (item.Stat.crashAbstract != 0) {
                string occasion = Content.Flyweight.Localize.POOL.Create("CRASH").ToString();
                attribute.text = string.Format("{0} : +{1}", occasion, item.Stat.crashAbstract);
            }
		}
		
        /// <summary>
        /// Previews a paint on the viewed car and records it as productPaint; with null,
        /// productPaint is kept and the vehicle's own paint, baseAttriPaint, is previewed instead.
        /// SetDecal, SetLight and SetBooster follow the same rule.
        /// </summary>
        void SetPaint(Content.Flyweight.Shop product) {
            productPaint = product != null ? product : productPaint;

            SetDecorationEvent evt = SetDecorationEvent.Instance();
            evt.action = Define.SetDecorationAction.CarPaint;
            evt.attribPaint = product != null ? Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.PaintPool>.Inst.Get(product.ID) : baseAttriPaint;
            evt.iContent = ViewCar.Inst.viewingFly;
            evt.Execute();
        }

        void SetDecal(Content.Flyweight.Shop product) {
            productDecal = product != null ? product : productDecal;

            SetDecorationEvent evt = SetDecorationEvent.Instance();
            evt.action = Define.SetDecorationAction.CarDecal;
            // The same attribute feeds two events, one for the decal itself and then one for its
            // color, both sent on the one event object.
            Content.Flyweight.ItemAttrib.Decal attrib = product != null ? Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.DecalPool>.Inst.Get(product.ID) : baseAttriDecal;
            evt.attribDecal = attrib;
            evt.iContent = ViewCar.Inst.viewingFly;
            evt.Execute();

            evt.action = Define.SetDecorationAction.CarDecalColor;
            evt.attribDecal = attrib;
            evt.iContent = ViewCar.Inst.viewingFly;
            evt.Execute();
        }

        void SetLight(Content.Flyweight.Shop product) {
            productLight = product != null ? product : productLight;

            SetDecorationEvent evt = SetDecorationEvent.Instance();
            // The vehicle GID is filled only when a vehicle instance is being viewed.
            if ((null != ViewCar.Inst) && (null != ViewCar.Inst.viewingInst)) {
                evt.vehicleGID = ViewCar.Inst.viewingInst.stock.GID;
            }
            evt.action = Define.SetDecorationAction.CarLight;
            
            evt.attribLight = product != null ? Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.LightPool>.Inst.Get(product.ID) : baseAttriLight;
            evt.iContent = ViewCar.Inst.viewingFly;
            evt.Execute();
        }

        void SetBooster(Content.Flyweight.Shop product) {
            productBoost = product != null ? product : productBoost;

            SetDecorationEvent evt = SetDecorationEvent.Instance();
            // Booster items are applied through the CarMuffler action.
            evt.action = Define.SetDecorationAction.CarMuffler;
            evt.attribBoost = product != null ? Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.BoosterPool>.Inst.Get(product.ID) : baseAttriBoost;
            evt.iContent = ViewCar.Inst.viewingFly;
            evt.Execute();
        }

		/// <summary>
		/// Does nothing with no choice. Only the mito total is compared with the account's mito;
		/// when short, a box offers to open the mito shop. Otherwise a confirmation box calls OnYes
		/// on OK.
		/// </summary>
		public void PurchaseButton(GameObject go) {
            if ((null == selectDecal) && (null == selectLight) && (null == selectPaint) && (null == selectBoost)) {
			    return;
            }

            Content.Instance.MyAccount.Stock stock = Content.Instance.MyAccount.Inst.stock;
            Content.Instance.Localize titleText = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
		    if (stock.mito < GetMitoPrice()) {
                Content.Instance.Localize contentText = Content.Flyweight.Localize.POOL.Create("not_enough_mito");
                Content.Instance.Localize okText = Content.Flyweight.Localize.POOL.Create("Shop");
                Content.Instance.Localize cancelText = Content.Flyweight.Localize.POOL.Create("Cancel");
                MessageBox.Open(titleText.ToString(), contentText.ToString(), okText.ToString(), cancelText.ToString(), 
					() => PageHelper.OpenMitoShop(),
					() => { }, MessageBox.Type.Message);
                return;
            }
            Content.Instance.Localize text = Content.Flyweight.Localize.POOL.Create("do_you_want_to_buy_a_decoration_item");
            MessageBox.Open(titleText.ToString(), text.ToString(), OnYes, () => { }, MessageBox.Type.Message);
        }

        /// <summary>
        /// Sends one request per chosen type with its car slot, 8 paint, 10 light, 11 booster and 9
        /// decal, the same slots SetBaseAttributeItem reads, then clears the choices; SendPacket
        /// skips null products. The preview stays until BuyShopItemRes refreshes the base
        /// attributes.
        /// </summary>
        void OnYes() {
            SendPacket(productPaint, 8);
            SendPacket(productLight, 10);
            SendPacket(productBoost, 11);
            SendPacket(productDecal, 9);
            PurchaseReset();
        }
		
        /// <summary>
        /// Uses the custom color stored for the product's ShopType when there is one; otherwise the
        /// flag makes the next overload take the table color.
        /// </summary>
        void SendPacket(Content.Flyweight.Shop product, int carSlot) {
			if (product != null) {
				if (customColorList.ContainsKey(product.ShopType)) {
					SendPacket(product, carSlot, true, customColorList[product.ShopType]);
				}
				else {
					SendPacket(product, carSlot, false, Color.white);
				}
			}
		}

		/// <summary>
		/// Packs the color into optionval as 1,000,000,000 plus red×1,000,000, green×1,000 and
		/// blue, each channel scaled to 0..255 and truncated, so for components in 0..1 each
		/// channel takes three decimal digits. Example: color (1, 0.5, 0) gives 255, 127 and 0, so
		/// optionval is 1,255,127,000. content must be a Vehicle, as its stock GID names the target
		/// car.
		/// </summary>
		void SendPacket(Content.Flyweight.Shop product, int carSlot, bool isCustom, Color color) {
            Content.Instance.Vehicle vehicle = content as Content.Instance.Vehicle;
            BuyShopItemReq packet = BuyShopItemReq.Instance();
            packet.shopid = product.ID;
            packet.cargid = vehicle.stock.GID;
            packet.carslot = carSlot;
			
			color = isCustom ? color : GetDecorationColor(product);
			int red = (int)(color.r*255.0f)*1000000;
			int green = (int)(color.g*255.0f)*1000;
			int blue = (int)(color.b*255.0f);
			packet.optionval = 1000000000+red+green+blue;
            Network.Proxy.Send(packet, false);
        }

		/// <summary>
		/// Reads the table color from the current product field of the given ShopType
		/// (productPaint, productLight, productBoost or productDecal); OnYes passes that same field
		/// as product, so the IDs agree.
		/// </summary>
		Color GetDecorationColor(Content.Flyweight.Shop product) {
			Color color = new Color();
			
            switch(product.ShopType) {
				case "Paint":
					Content.Flyweight.ItemAttrib.Paint paint = Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.PaintPool>.Inst.Get(productPaint.ID);
					color = paint.color;
					break;
				
				case "Light":{
					Content.Flyweight.ItemAttrib.Light light = Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.LightPool>.Inst.Get(productLight.ID);
					color = light.color;
					}
					break;

				case "Booster": {
					Content.Flyweight.ItemAttrib.Booster booster = Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.BoosterPool>.Inst.Get(productBoost.ID);
					color = booster.color;
					}
					break;
				
				case "Decal": {
					Content.Flyweight.ItemAttrib.Decal decal = Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.DecalPool>.Inst.Get(productDecal.ID);
                    color = decal.color;
					}
					break;
			}
			
			return color;
		}

        /// <summary>
        /// Builds the widgets once: each supported shop entry of the four types gets a widget in
        /// the grid and is filed under its ShopType in itemDic and decoDic. Paint(null) then shows
        /// only the paint group before the grid is repositioned. A second call does nothing until
        /// DestroyWidget resets isInit.
        /// </summary>
        public void Initialize() {
            if (isInit) {
                return;
            }			
			
            foreach (Content.Flyweight.Shop productFlyWeight in Content.Flyweight.Shop.POOL) {
                if (!productFlyWeight.Support) {
                    continue;
                }
                if (!string.Equals(productFlyWeight.ShopType, "Decal") &&
                    !string.Equals(productFlyWeight.ShopType, "Light") &&
                    !string.Equals(productFlyWeight.ShopType, "Booster") &&
                    !string.Equals(productFlyWeight.ShopType, "Paint")) {
                    continue;
                }
				
                ItemWidget gobj = Create(productFlyWeight);
				
                List<ItemWidget> items = null;
                if (!itemDic.TryGetValue(productFlyWeight.ShopType, out items)) {
                    items = new List<ItemWidget>();
                    itemDic.Add(productFlyWeight.ShopType, items);
                }
				
                items.Add(gobj);

                List<IContent> contents = null;
                if (!decoDic.TryGetValue(productFlyWeight.ShopType, out contents)) {
                    contents = new List<IContent>();
                    contents.Add(productFlyWeight);
                    decoDic.Add(productFlyWeight.ShopType, contents);
                }
                else {
                    contents.Add(productFlyWeight);
                }
            }
			
            Paint(null);
            grid.repositionNow = true;
            isInit = true;
        }

        /// <summary>
        /// Destroys every widget GameObject and empties itemDic, so the next Initialize builds the
        /// grid anew.
        /// </summary>
        public void DestroyWidget() {
            foreach(KeyValuePair<string, List<ItemWidget>> itemDoc in itemDic) {
                List<ItemWidget> items = itemDoc.Value;
                foreach (ItemWidget item in items) {
                    UnityEngine.Object.Destroy(item.gameObject);
                }
                items.Clear();
                items = null;
            }
            itemDic.Clear();

            isInit = false;
        }

        /// <summary>
        /// Instantiates the prefab under the grid, sizes its BoxCollider to one grid cell, opens it
        /// on the product and sets its page from the ShopType, which BuyDecorationItem uses to
        /// route the TradeEvent.
        /// </summary>
        ItemWidget Create(Content.Flyweight.Shop product) {
            GameObject go = NGUITools.AddChild(grid.gameObject, prefab);
            Evaluation.ASSERT(go);//소스 생성 에러
            go.SetActive(true);

            BoxCollider size = go.GetComponent<BoxCollider>();
            Evaluation.ASSERT(size);
            Vector3 gridSize = new Vector3(grid.cellWidth, grid.cellHeight, 0);
            size.size = gridSize;

            ItemWidget widget = go.GetComponent<ItemWidget>();
            Evaluation.ASSERT(widget);

            widget.Open(product);

            switch (product.ShopType) {
                case "Decal":   widget.page = Define.AbilityPage.ShopDecorationDecal; break;
                case "Light":   widget.page = Define.AbilityPage.ShopDecorationLight; break;
                case "Booster": widget.page = Define.AbilityPage.ShopDecorationBoost; break;
                case "Paint":   widget.page = Define.AbilityPage.ShopDecorationPaint; break;
            }
            return widget;
        }

        /// <summary>
        /// Returns the first widget of any type whose shop ID equals id, or null when none matches.
        /// </summary>
        ItemWidget Find(string id) {
            ItemWidget widget = null;

            foreach (KeyValuePair<string, List<ItemWidget>> itemDoc in itemDic) {
                List<ItemWidget> items = itemDoc.Value;
                widget = items.Find(w => {
                    Content.Flyweight.Shop product = w.IContent as Content.Flyweight.Shop;
                    return 0 == product.ID.CompareTo(id);
                });

                if (null != widget) {
                    break;
                }
            }

            return widget;
        }
		
        /// <summary>
        /// isDecoPageOpen is set even for a null content, which then leaves the previous vehicle
        /// and choices in place. With a vehicle, the page is reset before the base attributes are
        /// read from it.
        /// </summary>
        public void Open(IContent icontent) {
            isDecoPageOpen = true;

            if (icontent == null) {
                return;
            }

            content = icontent;
            ReSet();
            SetBaseAttributeItem();
        }

        /// <summary>
        /// Rebuilds each type's base attribute from the part in its slot (9 decal, 8 paint, 11
        /// booster, 10 light), decoding the part's option value into a color; the decal also takes
        /// its texture from the decal table. A missing part leaves that field as it was.
        /// </summary>
        void SetBaseAttributeItem() {
            Content.Instance.Vehicle vehicle = content as Content.Instance.Vehicle;
            Content.Instance.Item parts = vehicle.GetParts(9);
            if (parts != null) {
                baseAttriDecal = new Content.Flyweight.ItemAttrib.Decal();
                baseAttriDecal.texture = Content.Flyweight.ItemAttrib.Decal.POOL.Get(parts.stock.ID).ItemTexture;
                baseAttriDecal.color = Utility.StringColorToColor(parts.stock.optionVal, "Decal", parts.stock.ID);
            }
            parts = vehicle.GetParts(8);
            if (parts != null) {
                baseAttriPaint = new Content.Flyweight.ItemAttrib.Paint();
                baseAttriPaint.color = Utility.StringColorToColor(parts.stock.optionVal, "Paint", parts.stock.ID);
            }
            parts = vehicle.GetParts(11);
            if (parts != null) {
                baseAttriBoost = new Content.Flyweight.ItemAttrib.Booster();
                baseAttriBoost.color = Utility.StringColorToColor(parts.stock.optionVal, "Booster", parts.stock.ID);
            }
            parts = vehicle.GetParts(10);
            if (parts != null) {
                baseAttriLight = new Content.Flyweight.ItemAttrib.Light();
                baseAttriLight.color = Utility.StringColorToColor(parts.stock.optionVal, "Light", parts.stock.ID);
            }
        }

        /// <summary>
        /// Tab handlers: each passes its type's current widget and product to OnShopButton; they
        /// ignore the GameObject argument, so ReSet and Initialize can pass null.
        /// </summary>
        public void Paint(GameObject go) {
            OnShopButton("Paint", selectPaint, productPaint);
        }
        public void Light(GameObject go) {
            OnShopButton("Light", selectLight, productLight);
        }
        public void Booster(GameObject go) {
            OnShopButton("Booster", selectBoost, productBoost);
        }
        public void Decal(GameObject go) {
            OnShopButton("Decal", selectDecal, productDecal);
        }

        /// <summary>
        /// Clears the info area, then, if this type has a chosen item, re-sends its color as
        /// SavedColor and restores its name, plus the stat line and color button for cash-priced
        /// items. Finally only this type's widgets are shown.
        /// </summary>
        void OnShopButton(string itemType, ItemWidget selectItem, Content.Flyweight.Shop productItem) {
            colorButton.SetActive(false);
            itemName.text = string.Empty;
            attribute.text = string.Empty;

            if (null != selectItem) {
            	SetColorCustomizing(productItem, Define.ShopColorCustomAction.SavedColor);
            	
                if (productItem.PriceCash != 0) {
                    colorButton.SetActive(selectItem.Selected);
                    GetDecoAttribute(productItem);
                }

                itemName.text = productItem.ShopName;
			}
            ShowByType(itemType);
        }

        /// <summary>
        /// Activates the widgets whose key equals type and deactivates all others, then flags the
        /// grid to reposition its children.
        /// </summary>
        void ShowByType(string type) {
            foreach(KeyValuePair<string, List<ItemWidget>> itemDoc in itemDic) {
                List<ItemWidget> items = itemDoc.Value;

                if (string.Compare(type, itemDoc.Key) == 0) {
                    foreach (ItemWidget item in items) {
                        item.SetActive(true);
                    }
                }
                else {
                    foreach (ItemWidget item in items) {
                        item.SetActive(false);
                    }
                }
            }

            grid.repositionNow = true;
        }
    }
}
