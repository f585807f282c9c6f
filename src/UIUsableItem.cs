/*
 * Shows one selectable shop item. Open looks up a Shop entry by ID and shows its name and an icon
 * whose sprite is named by the item ID. It then shows either the owned stack count or the Mito
 * price. The selected flag and goSelectedMark are changed together by Selected and UnSelected, and
 * Open resets them to unselected.
 */
using RALNEZO;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Verification;
using UnityEngine;

namespace RALNEZO
{
    public class UIUsableItem : MonoBehaviour
    {
        #region Public
        public Shop shopFly;
        public bool  selected;
        #endregion

        #region Editable
        public GameObject goSelectedMark;
        public UISprite   spItemIcon;
        public UILabel    lbName;
        public UILabel    lbStack;
        public UILabel    lbMito;
        public UISprite   spMitoIcon;
        #endregion

        private void Start()
        {
            Evaluation.ASSERT(this.goSelectedMark);
            Evaluation.ASSERT(this.lbMito);
            Evaluation.ASSERT(this.spMitoIcon);
            Evaluation.ASSERT(this.lbName);
            Evaluation.ASSERT(this.spItemIcon);
        }

        public void Open(string ID)
        {
            Shop _item = null;

            // If the ID is not in the pool, the method returns early and the previous shopFly and
            // display stay as they were.
            if (Shop.POOL.Get(ID, out _item) == false)
                return;

            this.shopFly = _item;
            this.selected = false;
            
            // The object is active only when the lookup returned a non-null entry.
            gameObject.SetActive(null != this.shopFly);

            if (_item == null)
                return;

            this.lbName.text = _item.ShopName;
            this.spItemIcon.spriteName = _item.ID;
           
            this.UnSelected();

            var eItem = Content.Instance.Bag.Item.Inst.GetExtraItem(_item.ID);
            // With no extra item owned, the Mito price and its icon are shown. Otherwise the stack
            // is shown instead: for example, a stack of 5 shows "1/5" and the price is hidden.
            if (eItem == null)
            {
                this.lbStack.gameObject.SetActive(false);
                this.lbMito.gameObject.SetActive(true);
                this.spMitoIcon.gameObject.SetActive(true);
                this.lbMito.text = _item.PriceMito.Thousand();
            }
            else
            {
                this.lbStack.gameObject.SetActive(true);
                this.lbStack.text = string.Format("1/{0}", eItem.stock.stack.ToString());
                this.lbMito.gameObject.SetActive(false);
                this.spMitoIcon.gameObject.SetActive(false);
            }
        }

        public void Selected()
        {
            this.selected = true;
            this.goSelectedMark.SetActive(true);
        }

        public void UnSelected()
        {
            this.selected = false;
            this.goSelectedMark.SetActive(false);
        }
    }
}
