/*
 * Drives an HSV color picker for car decoration parts. ShopColorCustomEvent messages load a part
 * category and its starting color into three sliders. Update watches the sliders and refreshes the
 * labels, the swatches and a live SetDecorationEvent preview on the viewed car. The OK button
 * stores the color per category and broadcasts all stored colors. Awake must run before any event
 * arrives, because it creates the dictionary that OnEvent and CloseColorSettingPage use.
 */
using UnityEngine;
using System;
using RALNEZO.Content.Instance;
using System.Collections.Generic;

namespace RALNEZO
{
    public class ColorCustomizing : MonoBehaviour, EventManager.IHandler
    {
        public GameObject okButton;
        public GameObject colorSettingPage;
        public UISlider hue;
        public UISlider saturation;
        public UISlider brightness;
        public UIWidget target;
        public UIWidget vBar;
        public UITexture sBar;

        public UILabel hValue;
        public UILabel sValue;
        public UILabel bValue;
        /// <summary>
        /// Slider values seen on the last Update; comparing against them limits refresh work and
        /// preview events to frames where a slider moved.
        /// </summary>
        private float prevH;
        private float prevS;
        private float prevV;

        private RALNEZO.Content.Flyweight.Shop choiceProduct;
        /// <summary>
        /// Confirmed RGB colors keyed by shop type string, so each category such as Paint or Light
        /// holds one color rather than one per product.
        /// </summary>
        private Dictionary<string, Color> productColor;

        void Awake()
        {
            ShopColorCustomEvent.Register( this );
            UIEventListener.Get( okButton ).onClick += CloseColorSettingPage;

            productColor = new Dictionary<string, Color>();
        }

        void OnDestroy()
        {
            ShopColorCustomEvent.Unregister( this );
            UIEventListener.Get( okButton ).onClick -= CloseColorSettingPage;

            this.productColor.Clear();
            this.productColor = null;
        }

        #region HANDLER
        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is ShopColorCustomEvent)
            {
                var evt = iEvent as ShopColorCustomEvent;

                // Utility.RGBtoHSV returns hue, saturation and value in the r, g and b channels,
                // which is why those channels feed the three sliders.
                switch (evt.action)
                {
                    //By choice decoration
                    case Define.ShopColorCustomAction.SavedColor:
                        {
                            choiceProduct = evt.shop;
                            // A category with no confirmed color starts from the color carried by
                            // the event; one confirmed earlier reopens with that saved color
                            // instead.
                            if (false == productColor.ContainsKey(evt.shop.ShopType))
                            {
                                //default color
                                Color color = Utility.RGBtoHSV(evt.color);
                                hue.value = color.r;
                                saturation.value = color.g;
                                brightness.value = color.b;
                            }
                            else
                            {
                                //saved color
                                Color color = Utility.RGBtoHSV(productColor[choiceProduct.ShopType]);
                                hue.value = color.r;
                                saturation.value = color.g;
                                brightness.value = color.b;
                            }
                        }
                        break;
                    //if press default color
                    case Define.ShopColorCustomAction.DefaultColor:
                        {
                            choiceProduct = evt.shop;
                            Color defaultColor = Utility.RGBtoHSV(evt.color);
                            hue.value = defaultColor.r;
                            saturation.value = defaultColor.g;
                            brightness.value = defaultColor.b;

                            string key = evt.shop.ShopType;
                            // Only an already confirmed entry is overwritten with the default; an
                            // unconfirmed category is stored later, when OK is pressed.
                            if (productColor.ContainsKey(key))
                                productColor[key] = Utility.HSVtoRGB(hue.value, saturation.value, brightness.value);
                        }
                        break;
                    
                    case Define.ShopColorCustomAction.Close:
                        Reset(evt.isCreateCar);
                        break;
                }
            }
        }
        #endregion

        void Update()
        {
            if (prevH.Equals(hue.value) && prevS.Equals(saturation.value) && prevV.Equals(brightness.value))
                return;

            prevH = hue.value;
            prevS = saturation.value;
            prevV = brightness.value;
            // Sliders run 0..1, so hue is shown in whole degrees and the others in truncated
            // percent, e.g. hue 0.5 shows 180 and saturation 0.255 shows 25%.
            hValue.text = string.Format("{0}", (int)(prevH * 360));
            sValue.text = string.Format("{0}%", (int)(prevS * 100));
            bValue.text = string.Format("{0}%", (int)(prevV * 100));

            target.color = Utility.HSVtoRGB(prevH, prevS, prevV);
            // The value bar shows the current hue and saturation at full brightness, while
            // SetSaturation tints the saturation bar with full saturation at the current hue and
            // brightness.
            vBar.color = Utility.HSVtoRGB(prevH, prevS, 1.0f);
            SetSaturation(prevH, prevV);

            // Every slider change also pushes a preview to the viewed car, so dragging a slider
            // emits one event per changed frame.
            SetView();
        }

        void SetView()
        {
            // Nothing is previewed before an event has chosen a product, or after Reset(true)
            // clears it.
            if (null == choiceProduct)
                return;
            var evt = SetDecorationEvent.Instance();
            if ((null != ViewCar.Inst) && (null != ViewCar.Inst.viewingInst))
                evt.vehicleGID = ViewCar.Inst.viewingInst.stock.GID;

            // The shop type string picks which decoration action and attribute object carry the
            // color; each branch copies target.color, the color last built by Update.
            switch (choiceProduct.ShopType)
            {
                case "Paint":
                    evt.action = Define.SetDecorationAction.CarPaint;
                    var paintAttrib = new RALNEZO.Content.Flyweight.ItemAttrib.Paint();
                    paintAttrib.color = target.color;
                    evt.attribPaint = paintAttrib;
                    break;
                case "Light":
                    evt.action = Define.SetDecorationAction.CarLight;
                    var lightAttrib = new RALNEZO.Content.Flyweight.ItemAttrib.Light();
                    lightAttrib.color = target.color;
                    evt.attribLight = lightAttrib;
                    break;
                case "Booster":
                    evt.action = Define.SetDecorationAction.CarMuffler;
                    var boostAttrib = new RALNEZO.Content.Flyweight.ItemAttrib.Booster();
                    boostAttrib.color = target.color;
                    evt.attribBoost = boostAttrib;
                    break;
                case "Decal":
                    evt.action = Define.SetDecorationAction.CarDecalColor;
                    var decalAttrib = new RALNEZO.Content.Flyweight.ItemAttrib.Decal();
                    decalAttrib.color = target.color;
                    evt.attribDecal = decalAttrib;
                    break;
            }
            evt.iContent = ViewCar.Inst.viewingFly;
            evt.Execute();
        }

        private void CloseColorSettingPage(GameObject go)
        {
            // A product must already have been chosen by an event, since the key comes from its
            // shop type.
            string key = choiceProduct.ShopType;
            if (false == productColor.ContainsKey(key))
            {
                productColor.Add(key, target.color);
            }
            else
            {
                //이전에 색상 변경한 부품이면 마지막에 작업한 부품 갱신
                productColor[key] = target.color;
            }
            
            //전체적으로 저장한 디자인을 다른 차량들 변경
            var evt = ShopColorCustomEvent.Instance();
            // The event carries every stored category, not only the one just edited, so receivers
            // get the full set of confirmed colors.
            evt.action = Define.ShopColorCustomAction.CustomizeColorList;
            foreach (KeyValuePair<string, Color> decoPart in productColor)
            {
                evt.decorationCustomList.Add(decoPart.Key, decoPart.Value);
            }
            evt.Execute();

            // Reset(false) only hides the page, keeping stored colors and the chosen product for
            // the next opening.
            Reset(false);
        }

        private void SetSaturation(float h, float v)
        {
            // The tint is applied only once the texture has both a material and a draw call;
            // otherwise this change does not reach the bar.
            if ((null != sBar.material) && (null != sBar.drawCall))
            {
                Material material = sBar.drawCall.dynamicMaterial;
                material.SetColor("_Color", Utility.HSVtoRGB(h, 1.0f, v));
            }
        }

        private void Reset(bool isCreatCar)
        {
            // Only a Close event with isCreateCar drops all stored colors and the chosen product
            // and sets hue, saturation and brightness to 1.0; closing through OK never does.
            if (isCreatCar)
            {
                productColor.Clear();
                choiceProduct = null;
                hue.value = prevH = 1.0f;
                saturation.value = prevS = 1.0f;
                brightness.value = prevV = 1.0f;
            }
            colorSettingPage.SetActive(false);   
        }
    }
}
