/*
 * Shows one reward (Gift) in either the item layout or the vehicle layout. Open hides both roots,
 * then fills the name, icon and grade or amount for the gift's content type. The data comes from
 * the Vehicle and Item pools or from fixed sprite names. Every widget reference is null-checked,
 * so a prefab may leave any of them unassigned.
 */
using UnityEngine;

namespace RALNEZO {
    using Content.Flyweight;
    using Content.Helper;

    /// <summary>
    /// 아이템 당첨 FlyingText 오브젝트
    /// </summary>
    public class UIItemWidget : MonoBehaviour {
        public GameObject itemRoot;
        public UILabel itemName;
        public UISprite itemIcon;

        public GameObject vehicleRoot;
        public UILabel vehicleName;
        public UITexture vehicleIcon;
        public UISprite vehicleLevel;

        void Awake() {
            
        }

        /// <summary>
        /// 획득된 아이템을 유저에게 보여줍니다.
        /// </summary>
        /// <param name="item">획득된 아이템 인스턴스</param>
        public void Open(Gift item) {
            // Both roots are hidden first, so an early return or the default case leaves neither
            // layout showing.
            if (null != itemRoot) itemRoot.gameObject.SetActive(false);
            if (null != vehicleRoot) vehicleRoot.gameObject.SetActive(false);

            switch (item.content) {
            case Define.Contents.Vehicle: {
                    Vehicle vehicle;
                    // An id missing from the pool returns with both layouts hidden.
                    if (false == Vehicle.POOL.Get(item.id, out vehicle)) return;

                    if (null != vehicleRoot) vehicleRoot.gameObject.SetActive(true);
                    if (null != vehicleName) vehicleName.text = vehicle.Name;
                    // The texture is filled by an asynchronous load keyed by the vehicle ID, so it
                    // may appear after Open returns.
                    if (null != vehicleIcon) { Utility.VehicleIconAssetLoadAsync(vehicle.ID, vehicleIcon); }
                    // For vehicles, item.value is used as the grade passed to the grade icon
                    // lookup, not as a count.
                    if (null != vehicleLevel) vehicleLevel.spriteName = VehicleHelper.GetGradeIconName(item.value, true);
                }
                break;

            case Define.Contents.Item: {
                    Item itemt;
                    if (false == Item.POOL.Get(item.id, out itemt)) return;

                    if (null != itemRoot) itemRoot.gameObject.SetActive(true);
                    // Example: an item named Coin with value 1500 is shown as Coin x followed by
                    // 1500 formatted through Thousand().
                    if (null != itemName) itemName.text = itemt.Name + " x" + item.value.Thousand();
                    // The item's ID is also its sprite name in the atlas.
                    if (null != itemIcon) itemIcon.spriteName = itemt.ID;
                }
                break;

            // Stamina, Cash and Mito show only the formatted amount, each with its own fixed icon.
            case Define.Contents.Stamina:
                if (null != itemRoot) itemRoot.gameObject.SetActive(true);
                if (null != itemName) itemName.text = item.value.Thousand();
                if (null != itemIcon) itemIcon.spriteName = "03BigIcon_Life";
                break;

            case Define.Contents.Cash:
                if (null != itemRoot) itemRoot.gameObject.SetActive(true);
                if (null != itemName) itemName.text = item.value.Thousand();
                if (null != itemIcon) itemIcon.spriteName = "01BigIcon_Cash";
                break;

            case Define.Contents.Mito:
                if (null != itemRoot) itemRoot.gameObject.SetActive(true);
                if (null != itemName) itemName.text = item.value.Thousand();
                if (null != itemIcon) itemIcon.spriteName = "02BigIcon_Mito";
                break;

            default:
                // Unknown content writes the raw id into itemName while itemRoot stays hidden.
                if (null != itemName) itemName.text = item.id;
                break;
            }
        }
    }
}
