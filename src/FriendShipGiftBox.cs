using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// The box that the friendship gift opens into: it shows what came out (stamina, an item, a
    /// car, mito or cash) and how much, until the player closes it.
    /// </summary>
    public class FriendShipGiftBox : MonoBehaviour
    {
        public static FriendShipGiftBox Inst = null;

        public UISprite icon;
        public UITexture vehicleTex;
        public UILabel amountLabel;
        public GameObject closeButton;

        void Awake()
        {
            Inst = this;
            Evaluation.ASSERT(icon);
            Evaluation.ASSERT(vehicleTex);
            Evaluation.ASSERT(amountLabel);
            Evaluation.ASSERT(closeButton);

            UIEventListener.Get(closeButton).onClick += OnClickClose;
            gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            Inst = null;
        }

        /// <summary>
        /// rewardType 1 names an item by its ID and 2 a car by its ID (amount is then its level);
        /// the other types name their icon.
        /// </summary>
        public void Open(int rewardType, string iconName, int amount)
        {
            bool vehicle = (2 == rewardType);
            icon.enabled = !vehicle;
            vehicleTex.enabled = vehicle;
            if (vehicle)
            {
                Utility.VehicleIconAssetLoadAsync(iconName, vehicleTex, Color.white, vehicleTex.material);
            }
            else
            {
                icon.spriteName = (1 == rewardType) ? Content.Flyweight.Item.POOL.Get(iconName).IconImage : iconName;
            }
            amountLabel.text = vehicle ? "Lv. " + amount : amount.Thousand();
            gameObject.SetActive(true);
        }

        private void OnClickClose(GameObject go)
        {
            gameObject.SetActive(false);
        }
    }
}
