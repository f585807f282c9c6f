/*
 * A row of the driver table. Load keeps its cells and the raw id of its upgrade line, and Link
 * later turns that id into a CharacterUpgrade. Extract finds the driver behind any content object,
 * and GetStatWithSkill reads a level step from the upgrade line and adds its two skills to the
 * step's stats.
 */
namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A driver of the character table (Table/Server/UserCharacterList). name and profile are
    /// localize keys.
    /// </summary>
    public class Character : Entity
    {
        public static CharacterPool POOL { get { return TableLoaderSingle<CharacterPool>.INST; } }

        /// <summary>
        /// The driver behind a content object: the driver itself, an owned driver, or an account's
        /// driver. Anything else gives null.
        /// </summary>
        public static Character Extract(IContent iContent)
        {
            Instance.Character character = null;

            if (iContent is Character)
            {
                return iContent as Character;
            }
            else if (iContent is Instance.Character)
            {
                character = iContent as Instance.Character;
            }
            else if (iContent is Instance.OtherAccount)
            {
                character = (iContent as Instance.OtherAccount).character;
            }
            else if (iContent is Instance.MyAccount)
            {
                character = (iContent as Instance.MyAccount).character;
            }

            // Owned and account drivers reach the table row through their stock, and a character
            // that stays null, for an unmatched type or an account without one, gives null.
            return null == character ? null : character.stock.flyweight;
        }

        public string NameID { get; private set; }
        /// <summary>
        /// Resolved through Localize on every read instead of being stored.
        /// </summary>
        public string Name { get { return Localize.POOL.Create(NameID).ToString(); } }
        public string Profile { get { return Localize.POOL.Create(profileID).ToString(); } }
        public string Image { get; private set; }
        public string Driver { get; private set; }
        public int PriceCash { get; private set; }
        public bool Firstfree { get; private set; }
        public CharacterUpgrade UpgradeFly { get; private set; }

        private string profileID;
        private string upgradeID;

        public override void Load(CSVRow row)
        {
            base.Load(row);

            string name, image, driver;
            int priceCash;
            bool firstfree;

            row.Get(Consts.name, out name);
            // The profile and upgrade ids go straight into fields: the profile is localized only
            // when it is read, and the upgrade id is resolved only in Link.
            row.Get(Consts.profile, out profileID);
            row.Get(Consts.image, out image);
            row.Get(Consts.driver, out driver);
            row.Get(Consts.price_cash, out priceCash);
            row.Get(Consts.firstfree, out firstfree);
            row.Get(Consts.upgrade_id, out upgradeID);

            NameID = name;
            Image = image;
            Driver = driver;
            PriceCash = priceCash;
            Firstfree = firstfree;
        }

        public override void Link()
        {
            // Link runs once every table is read, so the upgrade pool is filled; while UpgradeFly
            // is null, GetStatWithSkill returns empty stats.
            UpgradeFly = CharacterUpgrade.POOL.Get(upgradeID);
        }

        /// <summary>
        /// The stats at a level: the upgrade row's raw stats plus both skills where they are stat
        /// options.
        /// </summary>
        public RALNEZO.Ability.Status GetStatWithSkill(int level)
        {
            RALNEZO.Ability.Status stat = new RALNEZO.Ability.Status();
            if (null == UpgradeFly)
                return stat;

            CharacterUpgrade.Level lv = UpgradeFly.Get(level);
            stat = lv.statRaw;
            // CharacterUpgrade.Get chooses the step, so a level between two steps uses the lower
            // step's stats and skills.
            Option.AddStat(lv.skill1, ref stat);
            Option.AddStat(lv.skill2, ref stat);
            return stat;
        }
    }
}
