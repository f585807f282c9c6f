/*
 * Lets a garage parts screen show one chosen base part: its icon, its upgrade level, its name with
 * a summed stat figure, and the cost of the next enchant. PartsBase keeps the base, material and
 * enhancement items in static fields, so every PartsBase or PartsBaseSlot instance reads and
 * writes the same three items through its properties. PartsBaseSlot listens for trade events on
 * the parts page and for upgrade responses. Selecting or deselecting the item it already holds
 * refreshes or clears the slot, and a successful upgrade rewrites the labels from the response.
 */
using System;
using UnityEngine;

namespace RALNEZO
{
    public class PartsBase : MonoBehaviour
    {
        /// <summary>
        /// These are static, so setting BaseParts on any instance, or clearing it in Init, changes
        /// it for every instance.
        /// </summary>
        private static RALNEZO.Content.Instance.Item baseParts = null;
        private static RALNEZO.Content.Instance.Item matParts = null;
        private static RALNEZO.Content.Instance.Item enhancement = null;

        public RALNEZO.Content.Instance.Item BaseParts
        {
            get { return baseParts; }
            set { baseParts = value; }
        }

        public RALNEZO.Content.Instance.Item MatParts
        {
            get { return matParts; }
            set { matParts = value; }
        }

        public RALNEZO.Content.Instance.Item Enhancement
        {
            get { return enhancement; }
            set { enhancement = value; }
        }

        /// <summary>
        /// Destroying a PartsBase clears the three shared items for every instance, not just for
        /// its own view.
        /// </summary>
        private void OnDestroy()
        {
            if (baseParts != null)
                baseParts = null;
            if (matParts != null)
                matParts = null;
            if (enhancement != null)
                enhancement = null;
        }

        /// <summary>
        /// Returns 0 for a null flyweight or for any type other than Speed, Accel, Crash and Boost.
        /// Otherwise it adds the four abstract stats to the enchant bonus for the given upgrade
        /// level, so speed 10, accel 5, crash 0, boost 0 and an enchant stat of 3 give 18.
        /// </summary>
        public virtual int ShowPartsDesc(RALNEZO.Content.Flyweight.Item flyweight, int upgrade)
        {
            int desc = 0;
            if (flyweight == null)
                return desc;

            int plusStat = RALNEZO.Content.Flyweight.PartsUpgradeStat.POOL.GetEnchantStat(flyweight.ID, upgrade);
            if (flyweight.type == RALNEZO.Content.Flyweight.Item.Type.Speed ||
                flyweight.type == RALNEZO.Content.Flyweight.Item.Type.Accel ||
                flyweight.type == RALNEZO.Content.Flyweight.Item.Type.Crash ||
                flyweight.type == RALNEZO.Content.Flyweight.Item.Type.Boost)
            {
                RALNEZO.Ability.Status stat = flyweight.Stat;
                int speed = stat.speedAbstract == 0 ? 0 : flyweight.Stat.speedAbstract;
                int accel = stat.accelAbstract == 0 ? 0 : flyweight.Stat.accelAbstract;
                int crash = stat.crashAbstract == 0 ? 0 : flyweight.Stat.crashAbstract;
                int boost = stat.boostAbstract == 0 ? 0 : flyweight.Stat.boostAbstract;
                desc = speed + accel + crash + boost + plusStat;
            }
            return desc;
        }

    }
    public class PartsBaseSlot : PartsBase, EventManager.IHandler
    {
        public UISprite baseIcon = null;
        public UILabel  baseName = null;
        public UILabel  baseUpgrade = null;
        public UILabel  price = null;

        /// <summary>
        /// The four widgets are asserted before Init writes to them, and Init runs before
        /// registration, so the slot is blank with price 0 before any trade or upgrade event can
        /// reach it.
        /// </summary>
        private void Awake()
        {
            Evaluation.ASSERT(baseIcon);
            Evaluation.ASSERT(baseName);
            Evaluation.ASSERT(baseUpgrade);
            Evaluation.ASSERT(price);
            Init();
            TradeEvent.Register(this);
            UpgradeItemRes.Register(this);
        }

        /// <summary>
        /// Unregisters from both event sources, matching the registrations made in Awake.
        /// </summary>
        private void OnDestroy()
        {
            baseIcon = null;
            baseName = null;
            baseUpgrade = null;
            price = null;
            TradeEvent.Unregister(this);
            UpgradeItemRes.Unregister(this);
        }

        /// <summary>
        /// Besides blanking the labels, this drops the shared BaseParts, which empties it for every
        /// PartsBase instance.
        /// </summary>
        public void Init()
        {
            baseIcon.spriteName   = string.Empty;
            baseName.text         = string.Empty;
            baseUpgrade.text      = string.Empty;
            price.text            = "0";

            if(BaseParts != null)
                BaseParts = null;
        }
        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is TradeEvent)
            {
                TradeEvent refEvent = iEvent as TradeEvent;

                if (refEvent.page != Define.AbilityPage.GarageParts) // Main Garage
                    return;

                // A Select only refreshes a slot that already holds an item with the same GID; an
                // empty slot ignores it.
                if (refEvent.action == Define.TradeAction.Select)
                {
                    RALNEZO.Content.Instance.Item parts = refEvent.iContent as RALNEZO.Content.Instance.Item;

                    if (BaseParts == null)
                        return;

                    if (BaseParts.stock.GID == parts.stock.GID)
                        OnBasePartsSlot(parts);
                }
                else if (refEvent.action == Define.TradeAction.SelectOff)
                {
                    // SelectOff clears the slot only when the deselected item is the one currently
                    // held.
                    RALNEZO.Content.Instance.Item parts = refEvent.iContent as RALNEZO.Content.Instance.Item;

                    if (BaseParts == null)
                        return;

                    if (parts != null && parts.stock.GID == BaseParts.stock.GID)
                        Init();
                }
            }
            else if (iEvent is UpgradeItemRes)
            {
                UpgradeItemRes refEvent = iEvent as UpgradeItemRes;
                // On success, the labels are updated from the response's upgrade value rather than
                // from the stored item. Nothing is updated when BaseParts is no longer set.
                if (refEvent.success == 1 && BaseParts != null)
                {
                    baseUpgrade.text = string.Format("+{0}", refEvent.upgrade);
                    price.text = RALNEZO.Content.Flyweight.PartsUpgradeStat.POOL.GetEnchantCost(refEvent.id, (int)refEvent.upgrade).ToString();
                    baseName.text = string.Format("{0} + {1}", BaseParts.stock.flyweight.Name, ShowPartsDesc(BaseParts.stock.flyweight, (int)refEvent.upgrade));
                }
                else if (refEvent.success == 0)
                {
                    // A success value of 0 shows a localized failure message; a value other than 0
                    // or 1 changes nothing.
                    RALNEZO.Content.Instance.Localize title = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
                    RALNEZO.Content.Instance.Localize desc = RALNEZO.Content.Flyweight.Localize.POOL.Create("sorry_failed_to_upgrade");
                    MessageBox.Open(title.ToString(), desc.ToString(), MessageBox.Type.Message);
                }
            }
        }

        /// <summary>
        /// Null and Additive items are rejected before anything changes; otherwise the item becomes
        /// the shared BaseParts and all four widgets are filled from it. For example, a part at
        /// upgrade 3 shows "+3", and its name is followed by " + " and the ShowPartsDesc sum for
        /// level 3.
        /// </summary>
        public void OnBasePartsSlot(RALNEZO.Content.Instance.Item parts)
        {
            if (parts == null)
                return;

            if (parts.stock.flyweight.type == RALNEZO.Content.Flyweight.Item.Type.Additive)
                return;

            BaseParts = parts;
            baseIcon.spriteName = parts.stock.flyweight.IconImage;
            baseUpgrade.text = string.Format("+{0}", parts.stock.upgrade.ToString());
            baseName.text = string.Format("{0} + {1}", parts.stock.flyweight.Name, ShowPartsDesc(parts.stock.flyweight, parts.stock.upgrade));
            price.text = RALNEZO.Content.Flyweight.PartsUpgradeStat.POOL.GetEnchantCost(parts.stock.flyweight.ID, parts.stock.upgrade).ToString();
        }
    }
}
