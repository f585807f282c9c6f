/*
 * Shows one mailbox message as a UI row. Open first resets the row with Init, then fills the
 * sender, date, text and gift widgets from a Message's stock; any other content leaves the row
 * hidden. The take button is hooked up in Awake and unhooked in OnDestroy, and sends a request to
 * take the gift and delete the message. Sorter orders messages by state, then newest first, then
 * GID.
 */
using UnityEngine;
using System;
using RALNEZO.Content.Flyweight;

namespace RALNEZO
{
    public class MessageNode : MonoBehaviour
    {
        /// <summary>
        /// Set by Open and read by GID and TakeItem; it is null after Init until Open runs.
        /// </summary>
        private IContent iContent;
        private DateTime receivedTime;
        private bool isRead;
        // Inspector

        public GameObject takeItButton;
        public UILabel senderName;
        public UISprite senderIcon;

        public UILabel messageLabel;
        public UILabel dateLabel;
        
        public GameObject itemRoot;
        public UILabel itemName;
        public UISprite itemIcon;
        public GameObject vehicleRoot;
        public UILabel vehicleName;
        public UITexture vehicleIcon;
        public UISprite vehicleGradeIcon;

        // Property
        public long GID                 { get { return iContent is RALNEZO.Content.Instance.Message ? (iContent as RALNEZO.Content.Instance.Message).stock.GID : 0;} }
        public DateTime ReciveTime      { get { return receivedTime; } }
        public bool IsRead              { get { return isRead; } }

        void Awake()
        {
            Evaluation.ASSERT(null != senderName);
            Evaluation.ASSERT(null != senderIcon);
            Evaluation.ASSERT(null != takeItButton);
            Evaluation.ASSERT(null != messageLabel);
            Evaluation.ASSERT(null != dateLabel);
            Evaluation.ASSERT(null != itemName);
            Evaluation.ASSERT(null != itemIcon);
            
            // Paired with the removal in OnDestroy so the listener does not keep calling TakeItem
            // on a destroyed node.
            UIEventListener.Get(takeItButton).onClick += TakeItem;
        }

        void OnDestroy()
        {
            UIEventListener.Get(takeItButton).onClick -= TakeItem;
        }

        /// <summary>
        /// Clears only the labels and icons listed here, then hides the row; isRead, receivedTime
        /// and the vehicle widgets keep their old values until Open overwrites them.
        /// </summary>
        public void Init()
        {
            iContent = null;

            senderName.text = string.Empty;
            senderIcon.spriteName = string.Empty;

            itemName.text = string.Empty;
            itemIcon.spriteName = string.Empty;

            dateLabel.text = string.Empty;
            messageLabel.text = string.Empty;

            SetActive(false);
        }
        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }

        public void Open(IContent _iContent)
        {
            Init();

            iContent = _iContent;
            RALNEZO.Content.Instance.Message message = iContent as RALNEZO.Content.Instance.Message;

            // Content that is not a Message stays stored in iContent, so GID then returns 0, and
            // the row stays hidden.
            if(null == message)
                return;

            RALNEZO.Content.Instance.Message.Stock stock = message.stock;

            SetActive(true);

            // stock.receivedTime holds server milliseconds; it is converted to local time before
            // display and sorting by ReciveTime.
            receivedTime = Singleton<DCTime>.Inst.ServerMilisec2Local(stock.receivedTime);

            dateLabel.text = receivedTime.ToShortDateString();

            messageLabel.text = stock.msgText;

            // The fallback sprite is used when the sender GID is not positive, when there is no
            // sender character key, or when the pool has no such character.
            if (0 < stock.senderGID && false == string.IsNullOrEmpty(stock.senderChar))
            {
                Character character = Character.POOL.Get(stock.senderChar);
                if (null == character)
                    senderIcon.spriteName = "00List_GM";
                else
                    senderIcon.spriteName = character.Image;
            }
            else
            {
                senderIcon.spriteName = "00List_GM";
            }

            senderName.text = stock.senderName;

            SetGiftInfo(stock.gift);
            // Only msgState 3 counts as read, and read messages hide the take button.
            isRead = (stock.msgState == 3 ? true : false);
            takeItButton.SetActive(!isRead);
        }

        /// <summary>
        /// Both roots are hidden first so at most one shows; if the pool lookup for a vehicle or
        /// item fails, the method returns with both hidden.
        /// </summary>
        void SetGiftInfo(Gift gift)
        {
            itemRoot.gameObject.SetActive(false);
            vehicleRoot.gameObject.SetActive(false);

            switch (gift.content)
            {
                case Define.Contents.Vehicle:
                {
                    Vehicle vehicle;
                    if (false == Vehicle.POOL.Get(gift.id, out vehicle))
                        return;
                    vehicleRoot.gameObject.SetActive(true);
                    vehicleName.text = vehicle.Name;
                    // The texture loads asynchronously, so the icon may appear after Open returns.
                    RALNEZO.Utility.VehicleIconAssetLoadAsync(vehicle.ID, vehicleIcon, Color.white, null);
                    // The grade sprite is optional here because Awake does not assert it.
                    if (null != vehicleGradeIcon)
                        vehicleGradeIcon.spriteName = Content.Helper.VehicleHelper.GetGradeIconName(gift.value, true);
                }
                break;

                case Define.Contents.Item:
                {
                    Item item;
                    if (false == Item.POOL.Get(gift.id, out item))
                        return;
                    itemRoot.gameObject.SetActive(true);
                    // Shows the item name, then " x", then the count formatted by intEx.Thousand.
                    itemName.text = item.Name + " x" + intEx.Thousand(gift.value);
                    itemIcon.spriteName = item.ID;
                }
                break;

                case Define.Contents.Stamina:
                {
                    itemRoot.gameObject.SetActive(true);
                    itemName.text = intEx.Thousand(gift.value);
                    itemIcon.spriteName = "03BigIcon_Life";
                }
                break;

                case Define.Contents.Cash:
                {
                    itemRoot.gameObject.SetActive(true);
                    itemName.text = intEx.Thousand(gift.value);
                    itemIcon.spriteName = "01BigIcon_Cash";
                }
                break;

                case Define.Contents.Mito:
                {
                    itemRoot.gameObject.SetActive(true);
                    itemName.text = intEx.Thousand(gift.value);
                    itemIcon.spriteName = "02BigIcon_Mito";
                }
                break;

                // For other content types both roots stay hidden, so the id only goes into the
                // hidden item label.
                default:
                    itemName.text = gift.id;
                break;
            }
        }

        /// <summary>
        /// Only sends the request with this message's GID; the row itself is not changed here.
        /// </summary>
        public void TakeItem(GameObject go)
        {
            RALNEZO.Content.Instance.Message message = (iContent as RALNEZO.Content.Instance.Message);

            ModifyMessageboxReq req		= ModifyMessageboxReq.Instance();
            req.gid			= message.stock.GID;
            req.msgstate	= Consts.MessageState.TookItemAndDelete;
            RALNEZO.Network.Proxy.Send(req, false);
        }

        /// <summary>
        /// Comparison for sorting lists. Lower msgState comes first, then later receivedTime, then
        /// smaller GID. For example, with equal states and receivedTime 500 for A and 300 for B, it
        /// returns -1 and A sorts first.
        /// </summary>
        public static int Sorter(RALNEZO.Content.Instance.Message A, RALNEZO.Content.Instance.Message B)
        {
            if (A.stock.msgState < B.stock.msgState)
                return -1;
            else if (A.stock.msgState > B.stock.msgState)
                return 1;

            if (A.stock.receivedTime < B.stock.receivedTime)
                return 1;
            else if (A.stock.receivedTime > B.stock.receivedTime)
                return -1;

            if (A.stock.GID < B.stock.GID)
                return -1;
            else if (A.stock.GID > B.stock.GID)
                return 1;

            return 0;
        }

    }
    //! class MessageNode
}
//! namespace RALNEZO
