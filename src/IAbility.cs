/*
 * Base type for abilities, plus the factory that builds them from game content. The static Create
 * overloads walk a vehicle, character or item down to its stat blocks and options. They append
 * concrete abilities to a shared list and stamp each one with its owning content. GetStatus builds
 * such a list only to total the stats. Subclasses override ProcessEvent or the OnMito, OnScore and
 * OnCombo hooks, spend usableCount, lower destroyAt, and call OnExecuted to announce that they
 * fired.
 */
using System.Collections.Generic;
using RALNEZO.Ability;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;
using DC.Game.Control;
using UnityEngine;

using item = RALNEZO.Content.Instance.Item;
using character = RALNEZO.Content.Instance.Character;
using vehicle = RALNEZO.Content.Instance.Vehicle;

namespace RALNEZO
{
    /* 어빌리티
     * 
     * 특정 이벤트시 반응하는 효과를 의미한다.
     */
    public abstract class IAbility
    {
        /// <summary>
        /// The content the ability came from, set by SetRootContent.
        /// </summary>
        public IContent iRootContent;

        //USABLE타입등 토글형 어빌리티에 사용한다.
        public bool passive = false;

        public abstract RALNEZO.Ability.Type type { get; }
        /// <summary>
        /// Defaults to float.MaxValue; timed options set it to Time.time plus their value, and
        /// spent abilities set it to 0.
        /// </summary>
        public float destroyAt = float.MaxValue;
        /// <summary>
        /// Remaining uses for count-based abilities; count options replace the default of 1 with
        /// their value.
        /// </summary>
        public int usableCount = 1;

        protected IAbility()
        {

        }

        /// <summary>
        /// 같은 어빌리티가 속성 합될 수 있는 숫자 제한 (타입과 개수에서 걸린다)
        /// </summary>
        public virtual int maximumCount { get { return int.MaxValue; } }

        public virtual bool ProcessEvent(IEvent iEvent)//true를 리턴시 어빌리티 풀에서 이벤트 전달을 중지시킨다.
        {
            return false;
        }

        public virtual void Open(GameObject owner)
        {

        }
        public virtual void Abort()
        {

        }
        public virtual void Close()
        {

        }

        /// <summary>
        /// GetStat appends to a running Status; the On hooks add a bonus to additinal and leave the
        /// base value unchanged.
        /// </summary>
        public virtual void GetStat(ref Status stat)
        {

        }

        public virtual void OnMito(long mito, ref long additinal)
        {

        }

        public virtual void OnScore(long score, ref long additinal)
        {

        }

        public virtual void OnCombo(long comboPoint, ref long additinal)
        {

        }

        /// <summary>
        /// Raises a PlayerAbilityExecuted event that carries this ability, so listeners know which
        /// one fired.
        /// </summary>
        protected void OnExecuted()
        {
            PlayerAbilityExecuted param = PlayerAbilityExecuted.Instance();
            param.ability = this;
            param.Execute();
        }

        /// <summary>
        /// Totals a vehicle's stats at the given level, which can differ from its stored level. It
        /// builds a temporary list from the upgrade stats and skill, the items fitted to this
        /// vehicle and both parts sets, then lets each entry add to one Status. Among the abilities
        /// shown, only Stat entries add anything; the list is then discarded.
        /// </summary>
        public static Status GetStatus(vehicle vehicleInst, int level)
        {
            if (null == vehicleInst)
            {
                return default(Status);
            }

            List<IAbility> list = new List<IAbility>();

            VehicleUpgrade upgradeFly = vehicleInst.stock.flyweight.UpgradeFly;

            if (null != upgradeFly)
            {
                VehicleUpgrade.Level levelFly = upgradeFly.Get(level);

                IAbility.Create(levelFly.statRaw, ref list);
                IAbility.Create(levelFly.skill, ref list);
            }

            long gid = vehicleInst.stock.GID;

            // A GID of 0 skips the item scan entirely.
            if (0 != gid)
            {
                foreach (item itemInst in RALNEZO.Content.Instance.Bag.Item.Inst)
                {
                    if (gid != itemInst.stock.carGID)
                    {
                        continue;
                    }

                    IAbility.Create(itemInst, ref list);
                }
            }

            if (null != vehicleInst.stock.firstPartsSetFly)
            {
                IAbility.Create(vehicleInst.stock.firstPartsSetFly.Option.Value, ref list);
            }

            if (null != vehicleInst.stock.secondPartsSetFly)
            {
                IAbility.Create(vehicleInst.stock.secondPartsSetFly.Option.Value, ref list);
            }

            RALNEZO.Ability.Status result = new Status();

            for (int i = 0; i < list.Count; ++i)
            {
                list[i].GetStat(ref result);
            }

            list.Clear();
            list = null;

            return result;
        }

        /// <summary>
        /// Uses the same sources as GetStatus but at the vehicle's stored level, and keeps the
        /// abilities instead of totalling them.
        /// </summary>
        public static void Create(vehicle vehicleInst, ref List<IAbility> list)
        {
            if (null == vehicleInst)
            {
                return;
            }

            VehicleUpgrade upgradeFly = vehicleInst.stock.flyweight.UpgradeFly;

            if (null != upgradeFly)
            {
                VehicleUpgrade.Level levelFly = upgradeFly.Get(vehicleInst.stock.level);

                IAbility.Create(levelFly.statRaw, ref list);
                IAbility.Create(levelFly.skill, ref list);
            }

            long gid = vehicleInst.stock.GID;

            foreach (item itemInst in RALNEZO.Content.Instance.Bag.Item.Inst)
            {
                if (0 == gid || gid != itemInst.stock.carGID)
                {
                    continue;
                }

                IAbility.Create(itemInst, ref list);
            }

            if (null != vehicleInst.stock.firstPartsSetFly)
            {
                IAbility.Create(vehicleInst.stock.firstPartsSetFly.Option.Value, ref list);
            }

            if (null != vehicleInst.stock.secondPartsSetFly)
            {
                IAbility.Create(vehicleInst.stock.secondPartsSetFly.Option.Value, ref list);
            }

            // SetRootContent goes through the whole list, so the last stamp wins: entries from the
            // nested item calls, and any entries already in the list, all end up pointing at the
            // vehicle.
            SetRootContent(vehicleInst, ref list);
        }

        public static void Create(character characterInst, ref List<IAbility> list)
        {
            if (null == characterInst)
            {
                return;
            }

            CharacterUpgrade upgradeFly = characterInst.stock.flyweight.UpgradeFly;

            // Without an upgrade table nothing is added and no root is set.
            if (null == upgradeFly)
            {
                return;
            }

            CharacterUpgrade.Level levelFly = upgradeFly.Get(characterInst.stock.level);

            IAbility.Create(levelFly.statRaw, ref list);
            IAbility.Create(levelFly.skill1, ref list);
            IAbility.Create(levelFly.skill2, ref list);

            SetRootContent(characterInst, ref list);
        }

        public static void Create(item itemInst, ref List<IAbility> list)
        {
            if (null == itemInst)
            {
                return;
            }

            if (null == itemInst.stock.flyweight)
            {
                return;
            }

            // The enchant bonus, looked up from the item's ID and upgrade step, becomes a Stat in
            // the slot that matches the item's type.
            int statByEnchant = RALNEZO.Content.Flyweight.PartsUpgradeStat.POOL.GetEnchantStat(itemInst.stock.flyweight.ID, itemInst.stock.upgrade);
            IAbility.Create(itemInst.stock.flyweight.type, statByEnchant, ref list);

            // Order matters for roots: the flyweight call stamps the list with the flyweight, then
            // the next line restamps it with the item instance.
            IAbility.Create(itemInst.stock.flyweight, ref list);

            SetRootContent(itemInst, ref list);
        }

        /// <summary>
        /// Always adds one Stat, even when partsStat is 0 or the type is not Speed, Crash, Boost or
        /// Accel; in that case all four values stay 0.
        /// </summary>
        public static void Create(RALNEZO.Content.Flyweight.Item.Type type, int partsStat, ref List<IAbility> list)
        {
            RALNEZO.Ability.Stat result = new Ability.Stat();

            switch (type)
            {
                case RALNEZO.Content.Flyweight.Item.Type.Speed:
                    result.stat.speedAbstract = partsStat;
                    break;
                case RALNEZO.Content.Flyweight.Item.Type.Crash:
                    result.stat.crashAbstract = partsStat;
                    break;
                case RALNEZO.Content.Flyweight.Item.Type.Boost:
                    result.stat.boostAbstract = partsStat;
                    break;
                case RALNEZO.Content.Flyweight.Item.Type.Accel:
                    result.stat.accelAbstract = partsStat;
                    break;
            }

            list.Add(result);
        }

        public static void Create(RALNEZO.Content.Flyweight.Item itemFly, ref List<IAbility> list)
        {
            if (null == itemFly)
            {
                return;
            }

            IAbility.Create(itemFly.Stat, ref list);

            // Items without an option add only their base stat and leave roots unchanged.
            if (false == itemFly.Option.HasValue || null == itemFly.Option.Value.optionFly)
            {
                return;
            }

            IAbility.Create(itemFly.Option.Value, ref list);

            SetRootContent(itemFly, ref list);
        }

        public static void Create(RALNEZO.Ability.Status stat, ref List<IAbility> list)
        {
            // A stat block whose four values sum to zero, such as all zeros, adds nothing.
            if (0 == stat.accelAbstract + stat.boostAbstract + stat.crashAbstract + stat.speedAbstract)
            {
                return;
            }

            Stat result = new Stat();
            result.stat = stat;
            list.Add(result);
        }

        /// <summary>
        /// Turns one option into an ability according to its type. Stat types set stat fields, amp
        /// types set an amplify percent, count types set usableCount, BoosterCharge sets
        /// chargePercent, and timed types set destroyAt. Types not listed add nothing.
        /// </summary>
        public static void Create(RALNEZO.Content.Flyweight.Option.Value info, ref List<IAbility> list)
        {
            if (null == info.optionFly)
            {
                return;
            }

            RALNEZO.Ability.Type type = info.optionFly.Type;

            switch (type)
            {
                case RALNEZO.Ability.Type.Speed:
                    {
                        Stat result = new Stat();
                        result.stat.speedAbstract = info.value;
                        list.Add(result);
                        break;
                    }
                case RALNEZO.Ability.Type.Accel:
                    {
                        Stat result = new Stat();
                        result.stat.accelAbstract = info.value;
                        list.Add(result);
                        break;
                    }
                case RALNEZO.Ability.Type.Crash:
                    {
                        Stat result = new Stat();
                        result.stat.crashAbstract = info.value;
                        list.Add(result);
                        break;
                    }
                case RALNEZO.Ability.Type.Boost:
                    {
                        Stat result = new Stat();
                        result.stat.boostAbstract = info.value;
                        list.Add(result);
                        break;
                    }
                // AllStat puts the same value in all four fields: value 3 gives +3 to speed,
                // accel, crash and boost.
                case RALNEZO.Ability.Type.AllStat:
                    {
                        Stat result = new Stat();
                        result.stat.speedAbstract = info.value;
                        result.stat.accelAbstract = info.value;
                        result.stat.crashAbstract = info.value;
                        result.stat.boostAbstract = info.value;
                        list.Add(result);
                        break;
                    }
                case RALNEZO.Ability.Type.MitoAmp:
                    {
                        MitoUp result = new MitoUp();
                        result.amplify = info.value;
                        list.Add(result);
                        break;
                    }
                case RALNEZO.Ability.Type.ExpAmp:
                    {
                        ExpUp result = new ExpUp();
                        result.amplify = info.value;
                        list.Add(result);
                        break;
                    }
                case RALNEZO.Ability.Type.ScoreAmp:
                    {
                        ScoreUp result = new ScoreUp();
                        result.amplify = info.value;
                        list.Add(result);
                        break;
                    }
                case RALNEZO.Ability.Type.ComboAmp:
                    {
                        CombopointUp result = new CombopointUp();
                        result.amplify = info.value;
                        list.Add(result);
                        break;
                    }
                case RALNEZO.Ability.Type.BoosterFull:
                    {
                        BoosterFull result = new BoosterFull();
                        result.usableCount = info.value;
                        list.Add(result);
                        break;
                    }

                case RALNEZO.Ability.Type.EmergencyFuel:
                    {
                        EmergencyFuel result = new EmergencyFuel();
                        result.usableCount = info.value;
                        list.Add(result);
                        break;
                    }

                case RALNEZO.Ability.Type.TurboOnImpact:
                    {
                        TurboOnImpact result = new TurboOnImpact();
                        result.usableCount = info.value;
                        list.Add(result);
                        break;
                    }

                case RALNEZO.Ability.Type.QualityFuel:
                    {
                        QualityFuel result = new QualityFuel();
                        result.usableCount = info.value;
                        list.Add(result);
                        break;
                    }

                case RALNEZO.Ability.Type.BoosterCharge:
                    {
                        BoosterCharge result = new BoosterCharge();
                        result.chargePercent = (int)info.value;
                        list.Add(result);
                        break;
                    }

                case RALNEZO.Ability.Type.SkidRush:
                    {
                        SkidRush result = new SkidRush();
                        // The duration counts from creation: created at Time.time 30 with value 5,
                        // destroyAt becomes 35.
                        result.destroyAt = Time.time + info.value;
                        list.Add(result);
                        break;
                    }
                case RALNEZO.Ability.Type.Magnetic:
                    {
                        Magnetic result = new Magnetic();
                        result.destroyAt = Time.time + info.value;
                        list.Add(result);
                        break;
                    }
                case RALNEZO.Ability.Type.Shield:
                    {
                        Shield result = new Shield();
                        result.usableCount = info.value;
                        list.Add(result);
                        break;
                    }
            }
        }

        /// <summary>
        /// Overwrites iRootContent on every entry in the list, not only on the entries just added.
        /// </summary>
        private static void SetRootContent(IContent iRoot, ref List<IAbility> list)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].iRootContent = iRoot;
            }
        }
    }

}
