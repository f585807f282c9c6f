using System.Collections.Generic;

namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A car of the car table (Table/Server/UserCarList). name is a localize key.
    /// </summary>
    public class Vehicle : Entity
    {
        public static VehiclePool POOL { get { return TableLoaderSingle<VehiclePool>.INST; } }

        /// <summary>
        /// The car behind a content object: the car itself, an owned car, or an account's car.
        /// Anything else gives null.
        /// </summary>
        public static Vehicle Extract(IContent iContent)
        {
            Instance.Vehicle vehicle = null;

            if (iContent is Vehicle)
            {
                return iContent as Vehicle;
            }
            else if (iContent is Instance.Vehicle)
            {
                vehicle = iContent as Instance.Vehicle;
            }
            else if (iContent is Instance.OtherAccount)
            {
                vehicle = (iContent as Instance.OtherAccount).vehicle;
            }
            else if (iContent is Instance.MyAccount)
            {
                vehicle = (iContent as Instance.MyAccount).vehicle;
            }

            return null == vehicle ? null : vehicle.stock.flyweight;
        }

        public string NameID { get; private set; }
        public string Name { get { return Localize.POOL.Create(NameID).ToString(); } }
        public string Type { get; private set; }
        public string Model { get; private set; }
        public int PriceMito { get; private set; }
        public int PriceCash { get; private set; }
        public bool FirstFree { get; private set; }
        public int ShopLevel { get; private set; }
        public float LobbyScale { get; private set; }
        public VehicleUpgrade UpgradeFly { get; private set; }

        /// <summary>
        /// The decal sticker positions of this car's model, by decal name (empty when the decal
        /// table has none for it).
        /// </summary>
        public Dictionary<string, DecalInfo.DecalPos[]> DecalList { get; private set; }

        private string upgradeID;

        public override void Load(CSVRow row)
        {
            base.Load(row);

            string name, type, model;
            int priceMito, priceCash, shopLevel;
            bool firstFree;
            float lobbyScale;

            row.Get(Consts.name, out name);
            row.Get(Consts.type, out type);
            row.Get(Consts.model, out model);
            row.Get(Consts.price_mito, out priceMito);
            row.Get(Consts.price_cash, out priceCash);
            row.Get(Consts.firstfree, out firstFree);
            row.Get(Consts.shopLevel, out shopLevel);
            row.Get(Consts.lobbyscale, out lobbyScale);
            row.Get(Consts.upgrade_id, out upgradeID);

            NameID = name;
            Type = type;
            Model = model;
            PriceMito = priceMito;
            PriceCash = priceCash;
            FirstFree = firstFree;
            ShopLevel = shopLevel;
            LobbyScale = lobbyScale;
        }

        public override void Link()
        {
            UpgradeFly = VehicleUpgrade.POOL.Get(upgradeID);

            DecalInfo decal;
            if (null != DecalInfoPool.INST && DecalInfoPool.INST.Get(Model, out decal))
                DecalList = decal.DecalList;
            else
                DecalList = new Dictionary<string, DecalInfo.DecalPos[]>();
        }

        /// <summary>
        /// The stats at a level: the upgrade row's raw stats plus its skill when the skill is a
        /// stat option.
        /// </summary>
        public RALNEZO.Ability.Status GetStatWithSkill(int level)
        {
            RALNEZO.Ability.Status stat = new RALNEZO.Ability.Status();
            if (null == UpgradeFly)
                return stat;

            VehicleUpgrade.Level lv = UpgradeFly.Get(level);
            stat = lv.statRaw;
            Option.AddStat(lv.skill, ref stat);
            return stat;
        }
    }
}
