/*
 * Fills the character, vehicle and rank sections of an ability panel from UpdateAbilityBar events.
 * AbilityPage registers for the event on Awake and unregisters on OnDestroy. When an event's page
 * matches its own, it hands the event to AbilityCharacter, then AbilityVehicle, then AbilityRank.
 * Each section checks evt.contents and reads either a Flyweight catalog entry or a live instance
 * or account, then writes labels, sprites, textures and an AbilityBar. A missing or unloaded
 * source resets that section to an empty state. AbilityCharacter and AbilityVehicle inherit
 * null-tolerant setters from CommonAbilityInfo, while AbilityRankNode has its own simpler ones.
 */
using System;

using UnityEngine;
using RALNEZO;
using RALNEZO.Content.Instance;

namespace RALNEZO
{
    /// <summary>
    /// Character section of the panel. It is serializable so that Unity stores its widget
    /// references as part of the AbilityPage component that holds it.
    /// </summary>
    [Serializable]
    public class AbilityCharacter : CommonAbilityInfo
    {
        public UILabel characterLevel;
        /// <summary>
        /// Typed as MonoBehaviour because SetValueTarget accepts either a UISlider or a DCSlider
        /// and asserts on anything else.
        /// </summary>
        public MonoBehaviour characterExpBar;
        public UILabel characterName;
        public UITexture characterIcon;
        public UILabel characterProfile;
        /// <summary>
        /// Receives the profile with literal backslash-n sequences removed, while characterProfile
        /// gets the raw text.
        /// </summary>
        public UILabel characterProfile2;
        public UILabel lbSkill1;
        public UILabel lbSkill2;
        /// <summary>
        /// Only ViewInfo writes lbSkill3, and it always shows MaxSkill2. The flyweight path and
        /// NullProcess touch only lbSkill1 and lbSkill2.
        /// </summary>
        public UILabel lbSkill3;

        /// <summary>
        /// Account-level widgets. SetInstanceAbility fills them for Character, MyAccount and
        /// OtherAccount contents, and NullProcess resets the crew name, VIP and flag.
        /// </summary>
        [Serializable]
        public class AbilityLicence
        {
            public UILabel accountName;
            public UISprite licenceIcon;
            public UISprite nationFlag;
            public UISprite vipImage;
            public UILabel vipLevel;
            public UILabel crewName;
        }
        public AbilityLicence licence;
        public AbilityBar ability;

        /// <summary>
        /// One request per section, reused by every icon load. ShowLicenceIcon and NullProcess both
        /// route their results to OnLoadTexture2D.
        /// </summary>
        AssetRequest assetRequest = AssetRequest.Create();

        public void Apply(Define.AbilityPage page, UpdateAbilityBar evt)
        {
            // Only these four content kinds reach this section. A Vehicle or VehicleList event
            // returns here and leaves the character widgets as they were.
            if (evt.contents != Define.Contents.Character
                && evt.contents != Define.Contents.CharacterList
                && evt.contents != Define.Contents.MyAccount
                && evt.contents != Define.Contents.OtherAccount)
            {
                return;
            }

            // Whether the flyweight or the instance path runs is decided by the runtime type of
            // iContent, not by evt.contents.
            SetInstanceAbility(evt.contents, evt.iContent);
        }

        private void SetFlywegihtInfo(RALNEZO.Content.Flyweight.Character flyweight)
        {
            // Shows a catalog character as if at level 1. The level label is fixed to 1 and stats
            // come from GetStatWithSkill(1).
            if (flyweight == null)
            {
                NullProcess();
            }
            else
            {
                string name = flyweight.Name;

                SetText(characterName, name);
                SetText(characterProfile, flyweight.Profile);

                // "\\n" in C# is the two characters backslash and n, so this strips escape text
                // left in the data, not real line breaks. For example, the typed text A\nB becomes
                // AB.
                string cleanProfile = flyweight.Profile.Replace("\\n", string.Empty);
                SetText(characterProfile2, cleanProfile);

                SetText(characterLevel, 1);

                var skill1 = flyweight.UpgradeFly.MinSkill1;
                int maxSkill1 = flyweight.UpgradeFly.MaxSkill1.value;
                var skill2 = flyweight.UpgradeFly.MaxSkill2;

                // Skill 1 is blank when it has no optionFly. Otherwise it gets a suffix from the
                // maximum skill value, so a max value of 5 appends "(Max:5)".
                string strSkill1 = skill1.optionFly == null ? string.Empty : skill1.ToString() + "(Max:" + maxSkill1 + ")"; ;
                string strSkill2 = skill2.ToString();

                SetText(lbSkill1, strSkill1);
                SetText(lbSkill2, strSkill2);

                // Level-1 stats are passed together with Status.MaxTotal() to the same ability bar
                // that the instance path uses.
                Status stat = flyweight.GetStatWithSkill(1);
                ability.Apply(stat, Status.MaxTotal());
            }
        }

        private void SetInstanceAbility(Define.Contents content, IContent iContent)
        {
            // A catalog character is handled first, whatever evt.contents says.
            if (iContent is RALNEZO.Content.Flyweight.Character)
            {
                RALNEZO.Content.Flyweight.Character flyweight = iContent as RALNEZO.Content.Flyweight.Character;
                SetFlywegihtInfo(flyweight);
                return;
            }

            // character stays null if a cast fails or the account is null, and ViewInfo then falls
            // back to NullProcess.
            Character character = null;
            if (content == Define.Contents.Character)
            {
                // 제목에 계정 정보를 추가해준다.
                MyAccount my = MyAccount.Inst;
                character = iContent as Character;
                if (my != null)
                {
                    SetText(licence.accountName, my.stock.nickName);
                    SetVip(my.stock.viplevel);
                    SetCountry(my.stock.country);

                    // The crew name is shown only when the account has a crew and its own
                    // permission in it is 3 or higher. Otherwise it is cleared, so a previously
                    // shown crew name does not remain.
                    if (my.crew != null && 3 <= my.crewMyInfo.stock.permission)
                    {
                        SetText(licence.crewName, my.crew.stock.name);
                    }
                    else
                    {
                        SetText(licence.crewName, string.Empty);
                    }
                }

            }
            else if (content == Define.Contents.MyAccount)
            {
                MyAccount account = iContent as MyAccount;
                if (account != null)
                {
                    character = account.character;
                    SetText(licence.accountName, account.stock.nickName);
                    SetVip(account.stock.viplevel);
                    SetCountry(account.stock.country);

                    if (account.crew != null && 3 <= account.crewMyInfo.stock.permission)
                    {
                        SetText(licence.crewName, account.crew.stock.name);
                    }
                    else
                    {
                        SetText(licence.crewName, string.Empty);
                    }
                }
            }
            else if (content == Define.Contents.OtherAccount)
            {
                OtherAccount account = iContent as OtherAccount;
                if (account != null)
                {
                    character = account.character;
                    SetText(licence.accountName, account.stock.nickName);
                    // For other accounts the crew name is taken directly from stock, with no
                    // permission check.
                    SetText(licence.crewName, account.stock.crewName);
                    SetVip(account.stock.vipLevel);
                    SetCountry(account.stock.country);
                }
            }
            else
            {
                // Reached by CharacterList when iContent is not a catalog character. In that case
                // nothing on the panel changes.
                return;
            }

            ViewInfo(character);
        }

        private void ViewInfo(Character character)
        {
            // Both the instance and its loaded flyweight are required. Every later step reads
            // Name, Profile, Image and UpgradeFly from that flyweight.
            if (character == null)
            {
                NullProcess();
                return;
            }
            if (character.stock.flyweight == null)
            {
                NullProcess();
                return; // 리소스가 로딩된 경우에만 UI에 표시 한다.
            }

            RALNEZO.Content.Flyweight.Character inCharacter = character.stock.flyweight;

            string name = inCharacter.Name;
            // The stock level drives the level label, the UpgradeFly.Get lookup and the stat
            // calculation below.
            int level = character.stock.level;

            SetText(characterName, name);
            SetText(characterProfile, inCharacter.Profile);

            string cleanProfile = inCharacter.Profile.Replace("\\n", string.Empty);
            SetText(characterProfile2, cleanProfile);
            SetText(characterLevel, level);

            // Experience values are cast to int before they reach the bar, and the label flag is
            // always on here.
            SetValueTarget(characterExpBar, (int)character.stock.localExp, (int)character.stock.localExpCap, true);

            // Skills 1 and 2 follow the character's current level entry. Each is blank when that
            // entry has no optionFly.
            var info = inCharacter.UpgradeFly.Get(level);

            string strSkill1 = info.skill1.optionFly == null ? string.Empty : info.skill1.ToString();
            string strSkill2 = info.skill2.optionFly == null ? string.Empty : info.skill2.ToString();
            string strSkill3 = inCharacter.UpgradeFly.MaxSkill2.ToString();

            SetText(lbSkill1, strSkill1);
            SetText(lbSkill2, strSkill2);
            SetText(lbSkill3, strSkill3);

            // The flyweight's Image name selects the portrait texture, which arrives later through
            // OnLoadTexture2D.
            ShowLicenceIcon(inCharacter.Image);

            Status stat = character.GetStatWithSkill(level);
            ability.Apply(stat, Status.MaxTotal());
        }

        private void ShowLicenceIcon(string image)
        {
            // No load is started when no texture widget is assigned.
            if (null == characterIcon)
            {
                return;
            }

            // An image name of Abc yields Texture/CharacterS/Abc.png, loaded from the CharacterS
            // bundle.
            string iconPath = string.Format("Texture/CharacterS/{0}.png", image);
            assetRequest.AsyncLoadAsset("CharacterS", iconPath, OnLoadTexture2D);
        }

        private void OnLoadTexture2D(ref AssetRequest request)
        {
            // A missing asset, or one that is not a Texture2D, logs the bundle and path and clears
            // the widget instead of keeping an old portrait.
            Texture2D tex = request.Asset as Texture2D;
            if (null == tex)
            {
                Dev.Log.Error("[RALNEZO] Cannot find character icon texture... [" + request.BundleName + "] : " + request.Path);
                SetImage(characterIcon, (Texture2D)null);
                return;
            }
            SetImage(characterIcon, tex);
        }



        // RALNEZO.MyAccount.stock.viplevel
        private void SetVip(long vipLevel)
        {
            // Looks up the VIP entry for the level. The level label is left blank when the entry's
            // Level is 0.
            RALNEZO.Content.Flyweight.VIP lp = RALNEZO.Content.Flyweight.VIP.Pool.Get(vipLevel);
            SetImage(licence.vipImage, lp.Image);
            SetText(licence.vipLevel, lp.Level == 0 ? string.Empty : lp.Level.ToString());
        }

        // RALNEZO.MyAccount.stock.country
        private void SetCountry(string nation)
        {
            // Looks up the flag by the nation string. NullProcess passes an empty string here.
            RALNEZO.Content.Flyweight.ServiceCountry service = RALNEZO.Content.Flyweight.ServiceCountry.Pool.Get(nation);
            SetImage(licence.nationFlag, service.Image);
        }

        private void NullProcess()
        {
            // Clear gives a zeroed stat so that the bar drops to empty.
            Status stat = new Status();
            stat.Clear();

            // Resets name, level, skills 1 and 2, crew, portrait, bar, experience, VIP and flag.
            // The profiles, lbSkill3 and the account name keep their previous text.
            SetText(characterName, string.Empty);
            SetText(characterLevel, string.Empty);
            SetText(lbSkill1, string.Empty);
            SetText(lbSkill2, string.Empty);
            SetText(licence.crewName, string.Empty);

            // The portrait is cleared before the placeholder load starts, so the previous
            // character's image does not stay visible while it loads.
            SetImage(characterIcon, (Texture2D)null);
            ability.Apply(stat, Status.MaxTotal());

            // A value of 0 with a max of 1 gives an empty bar without dividing by zero.
            SetValueTarget(characterExpBar, 0, 1, true);
            SetVip(0);
            SetCountry(string.Empty);

            // Uses the same callback as ShowLicenceIcon. If this load fails, the error is logged
            // and the portrait stays empty.
            string iconPath = @"Texture/CharacterS/Character_Notyet.png";
            assetRequest.AsyncLoadAsset("CharacterS", iconPath, OnLoadTexture2D);
        }
    }

    /// <summary>
    /// Routes UpdateAbilityBar events to its three sections. Each section does its own content
    /// filtering.
    /// </summary>
    public class AbilityPage : MonoBehaviour, EventManager.IHandler
    {
        /// <summary>
        /// Set on the component. Awake asserts that it is not None, and OnEvent ignores events
        /// aimed at any other page.
        /// </summary>
        public Define.AbilityPage page;
        public AbilityCharacter character;
        public AbilityVehicle vehicle;
        public AbilityRank rank;

        void Awake()
        {
            Evaluation.ASSERT(Define.AbilityPage.None != page, this.gameObject.name);
            // Registration lasts until OnDestroy, so a destroyed page stops receiving updates.
            UpdateAbilityBar.Register(this);
        }

        void OnDestroy()
        {
            UpdateAbilityBar.Unregister(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            // Compares exact types, so an event of a subclass of UpdateAbilityBar would not match.
            if (typeof(UpdateAbilityBar) == iEvent.GetType())
            {
                UpdateAbilityBar evt = iEvent as UpdateAbilityBar;
                if (evt.page != page)
                {
                    return;
                }
                // Character and vehicle filter by evt.contents. Rank has no filter, so it empties
                // its nodes whenever iContent is not an Account.
                character.Apply(page, evt);
                vehicle.Apply(page, evt);
                rank.Apply(evt);
            }
        }
    }


    /// <summary>
    /// Rank section with two optional rows, normal score and PVP score. A row that is not assigned
    /// is skipped.
    /// </summary>
    [Serializable]
    public class AbilityRank : CommonAbilityInfo
    {
        public AbilityRankNode normalScore;
        public AbilityRankNode pvpScore;

        public void Apply(UpdateAbilityBar evt)
        {
            // as gives null for non-account content. The public IContent overload of Set handles
            // it, because the Account overload is private to AbilityRankNode.
            Account account = evt.iContent as Account;

            if (null != normalScore)
            {
                normalScore.Set(account, Define.RankType.NormalScore);
            }

            if (null != pvpScore)
            {
                pvpScore.Set(account, Define.RankType.PVPScore);
            }
        }
    }

    /// <summary>
    /// One ranking row: name, level, flag, points, rank number and medal icon, for either an
    /// account or a crew.
    /// </summary>
    public class AbilityRankNode : MonoBehaviour
    {
        public UILabel lbNickName;
        public UILabel lbLevel;
        public UILabel lbRank;
        public UILabel lbPoint;
        public UISprite spIcon;
        public UISprite spFlag;

        [NonSerialized]
        public long rank;

        public void Set(IContent content, Define.RankType type)
        {
            // Any content that is neither Account nor Crew, including null, clears the row.
            if (content is Account)
            {
                Set(content as Account, type);
            }
            else if (content is Crew)
            {
                Set(content as Crew, type);
            }
            else
            {
                SetEmpty();
            }
        }

        void Set(Crew crew, RALNEZO.Define.RankType type)
        {
            // Crew rows use the crew battle score and rank for every rank type.
            SetText(lbNickName, crew.stock.name);
            SetText(lbLevel, "Lv. " + crew.stock.level.ToString());
            RALNEZO.Content.Flyweight.ServiceCountry service = RALNEZO.Content.Flyweight.ServiceCountry.Pool.Get(crew.stock.crewNation);
            SetImage(spFlag, service.Image);

            SetText(lbPoint, longEx.Thousand(crew.crewBattleTotalScore));
            SetText(lbRank, longEx.Thousand(crew.crewBattleRank));

            string iconName = Utility.GetRankMedalIconName(crew.crewBattleRank);
            SetImage(spIcon, iconName);
        }

        void Set(Account account, RALNEZO.Define.RankType type)
        {
            string name;
            int level;
            Content.Instance.Rank.Stock.RankInfo rankData;
            // The row shows the name and level even when ExtractData reports that no score is
            // available.
            bool canShowScore = ExtractData(account, type, out name, out level, out rankData);
            
            SetText(lbNickName, name);
            SetText(lbLevel, "Lv. " + level.ToString());
            // The flag is only set for MyAccount and OtherAccount. Other Account types keep
            // whatever flag was shown before.
            if (account is MyAccount)
            {
                MyAccount my = account as MyAccount;
                RALNEZO.Content.Flyweight.ServiceCountry service = RALNEZO.Content.Flyweight.ServiceCountry.Pool.Get(my.stock.country);
                SetImage(spFlag, service.Image);
            }
            else if (account is OtherAccount)
            {
                OtherAccount other = account as OtherAccount;
                RALNEZO.Content.Flyweight.ServiceCountry service = RALNEZO.Content.Flyweight.ServiceCountry.Pool.Get(other.stock.country);
                SetImage(spFlag, service.Image);
            }

            // Without score data the point becomes "-", the rank is blank and the medal sprite is
            // hidden.
            if (!canShowScore)
            {
                SetText(lbPoint, "-");
                SetText(lbRank, string.Empty);
                SetImage(spIcon, string.Empty);
            }
            else
            {
                SetText(lbPoint, longEx.Thousand(rankData.point));
                SetText(lbRank, longEx.Thousand(rankData.rank));

                // The medal icon name is derived from the numeric rank.
                string iconName = Utility.GetRankMedalIconName(rankData.rank);

                SetImage(spIcon, iconName);
            }

            this.rank = rankData.rank;
        }

        bool ExtractData(Account account, RALNEZO.Define.RankType type, out string name, out int level, out Rank.Stock.RankInfo rankData)
        {
            // Out values start empty or zero, so callers get a usable name and level even when
            // false is returned.
            name = string.Empty;
            level = 0;
            rankData = new Rank.Stock.RankInfo();

            Rank rank = null;

            if (account is MyAccount)
            {
                MyAccount my = account as MyAccount;
                name = my.stock.nickName;
                if (my.character != null)
                {
                    level = my.character.stock.level;
                }
                rank = my.rank;
            }
            else if (account is OtherAccount)
            {
                OtherAccount other = account as OtherAccount;
                name = other.stock.nickName;
                // As in the MyAccount branch, level stays 0 when character is null.
                if (other.character != null)
                {
                    level = other.character.stock.level;
                }
                rank = other.rank;
            }

            // An account without rank data, or one that is neither MyAccount nor OtherAccount,
            // reports no score.
            if (rank == null)
            {
                return false;
            }

            switch (type)
            {
                case Define.RankType.NormalScore:
                    rankData = rank.stock.normalScore;
                    break;
                case Define.RankType.PVPScore:
                    rankData = rank.stock.pvpScore;
                    break;
                // Any type other than NormalScore and PVPScore logs an error and reports no score.
                default:
                    Dev.Log.Error("Invalid rank-type : " + type);
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike CommonAbilityInfo.SetText, this does not strip quotes or join lines.
        /// </summary>
        void SetText(UILabel label, string text)
        {
            if (null == label || text == null)
            {
                return;
            }
            label.text = text;
        }

        void SetImage(UISprite sprite, string spriteName)
        {
            if (null == sprite)
            {
                return;
            }

            // Only an exactly empty string hides the sprite. A null name takes the other branch
            // and leaves the sprite enabled.
            if (string.Empty == spriteName)
            {
                sprite.enabled = false;
                sprite.spriteName = null;
            }
            else
            {
                sprite.enabled = true;
                sprite.spriteName = spriteName;
                sprite.MakePixelPerfect();
            }
        }

        void SetEmpty()
        {
            // Leaves the flag and the rank field as they were. The level label keeps its "Lv. "
            // prefix with no number.
            SetText(lbNickName, string.Empty);
            SetText(lbLevel, "Lv. ");
            SetText(lbPoint, "-");
            SetText(lbRank, string.Empty);
            SetImage(spIcon, string.Empty);
        }
    }

    /// <summary>
    /// Vehicle section of the panel. It shows a shop catalog vehicle on the ShopVehicle page and an
    /// owned vehicle everywhere else.
    /// </summary>
    [Serializable]
    public class AbilityVehicle : CommonAbilityInfo
    {
        public UILabel vehicleName;
        public UILabel vehicleLevel;
        public UILabel vehicleSkill;
        public UILabel vehicleSkill2;
        public UISprite gradeIcon;
        /// <summary>
        /// Shown only when the displayed vehicle has the same GID as the local account's current
        /// vehicle.
        /// </summary>
        public UISprite drivingOn;
        public AbilityBar ability;

        public void Apply(Define.AbilityPage page, UpdateAbilityBar evt)
        {
            if (evt.contents != Define.Contents.Vehicle
                && evt.contents != Define.Contents.VehicleList
                && evt.contents != Define.Contents.MyAccount
                && evt.contents != Define.Contents.OtherAccount)
            {
                return;
            }

            // On the ShopVehicle page a non-catalog iContent becomes null and empties the section.
            if (page == Define.AbilityPage.ShopVehicle)
            {
                RALNEZO.Content.Flyweight.Vehicle flyweight = evt.iContent as RALNEZO.Content.Flyweight.Vehicle;
                SetFlyweightAbility(page, flyweight);
            }
            else
            {
                // VehicleList on any other page matches no branch in SetInstanceAbility, so the
                // section is emptied.
                SetInstanceAbility(page, evt.contents, evt.iContent);
            }
        }

        void SetFlyweightAbility(Define.AbilityPage page, RALNEZO.Content.Flyweight.Vehicle flyweight)
        {
            if (flyweight == null)
            {
                SetEmpty();
            }
            else
            {
                RALNEZO.Content.Flyweight.VehicleUpgrade upg = null;
                // If there is no upgrade table entry for the vehicle ID, the method returns and
                // the widgets keep their previous values.
                if (!RALNEZO.Content.Flyweight.VehicleUpgrade.POOL.Get(flyweight.ID, out upg))
                {
                    return;
                }

                SetText(vehicleName, flyweight.Name);

                // Levels are shown modulo 20, and an exact multiple shows MAX. For example, 25
                // shows 5 and 20 or 40 show MAX.
                int level = flyweight.ShopLevel % 20;
                if (level == 0)
                {
                    SetText(vehicleLevel, "MAX");
                }
                else
                {
                    SetText(vehicleLevel, level.ToString());
                }

                SetImage(gradeIcon, RALNEZO.Content.Helper.VehicleHelper.GetGradeIconName(flyweight.ShopLevel, false));

                // Skill text comes from the level-100 upgrade entry, whatever the shop level.
                // vehicleSkill2 is not written on this path.
                RALNEZO.Content.Flyweight.VehicleUpgrade.Level info = flyweight.UpgradeFly.Get(100);
                string strSkill = info.skill.ToString();
                SetText(vehicleSkill, strSkill);

                // Shop stats are computed at the shop level, with no driver added.
                Status stat = flyweight.GetStatWithSkill(flyweight.ShopLevel);
                ability.Apply(stat, Status.MaxTotal());
            }
        }

        void SetInstanceAbility(Define.AbilityPage page, Define.Contents content, IContent iContent)
        {
            // Vehicle contents supply no character, so AppendDriverState later looks up the driver
            // by GID.
            Vehicle vehicle = null;
            Character character = null;

            if (content == Define.Contents.Vehicle)
            {
                vehicle = iContent as Vehicle;
            }
            else if (content == Define.Contents.MyAccount)
            {
                MyAccount my = iContent as MyAccount;
                if (my != null)
                {
                    vehicle = my.vehicle;
                    character = my.character;
                }
            }
            else if (content == Define.Contents.OtherAccount)
            {
                OtherAccount other = iContent as OtherAccount;
                if (other != null)
                {
                    vehicle = other.vehicle;
                    character = other.character;
                }
            }
            ViewInfo(vehicle, character);
        }

        void ViewInfo(Vehicle vehicle, Character character)
        {
            // An unloaded flyweight is treated like a missing vehicle and empties the section.
            if (null != vehicle && null != vehicle.stock.flyweight)
            {
                RALNEZO.Content.Flyweight.Vehicle inVehicle = vehicle.stock.flyweight;

                string name = inVehicle.Name;
                SetText(vehicleName, name);

                // 스킬
                var info = inVehicle.UpgradeFly.Get(100);
                // The first skill always comes from the level-100 entry.
                string strSkill = info.skill.ToString();
                SetText(vehicleSkill, strSkill);

                // 스킬 2
                RALNEZO.Content.Flyweight.VehicleUpgrade.Level curInfo = inVehicle.UpgradeFly.Get(vehicle.stock.level);
                string strSkill2 = curInfo.skill.ToString();
                // An empty current-level skill is shown as "None" rather than a blank label.
                if (string.IsNullOrEmpty(strSkill2))
                {
                    strSkill2 = "None";
                }
                SetText(vehicleSkill2, strSkill2);

                SetIsRiding(vehicle.stock.GID);

                // Uses the same modulo-20 rule as the shop path but adds a "Lv. " prefix. Level 7
                // shows "Lv. 7" and level 20 shows MAX.
                int level = vehicle.stock.level % 20;
                if (level == 0)
                {
                    SetText(vehicleLevel, "MAX");
                }
                else
                {
                    SetText(vehicleLevel, "Lv. " + level.ToString());
                }


                SetImage(gradeIcon, RALNEZO.Content.Helper.VehicleHelper.GetGradeIconName(vehicle.stock.level, false));

                // Vehicle stats at its level, with the driver's stats appended through ref before
                // the bar is updated.
                Status stat = vehicle.GetStat(vehicle.stock.level);
                AppendDriverState(ref stat, character, vehicle.stock.GID);
                ability.Apply(stat, Status.MaxTotal());
            }
            else
            {
                SetEmpty();
            }
        }

        void AppendDriverState(ref Status stat, Character driverInst, long vehicleGid)
        {
            // The driver passed in from an account is used first. Otherwise the driver is looked
            // up by vehicle GID, and if none is found the stats stay unchanged.
            if (driverInst == null)
            {
                driverInst = Vehicle.FindDriver(vehicleGid);
            }

            if (driverInst == null)
            {
                return;
            }

            stat.Append(driverInst.GetStatWithSkill());
        }

        void SetIsRiding(long GID)
        {
            if (null == drivingOn)
            {
                return;
            }

            // The indicator is hidden when the local account has no vehicle or has a different
            // one.
            if (MyAccount.Inst.vehicle == null)
            {
                SetActive(drivingOn.gameObject, false);
            }
            else if (GID == MyAccount.Inst.vehicle.stock.GID)
            {
                SetActive(drivingOn.gameObject, true);
            }
            else
            {
                SetActive(drivingOn.gameObject, false);
            }
        }

        void SetEmpty()
        {
            // vehicleSkill2 keeps its last text. The bar is disabled instead of being fed zeroed
            // stats.
            SetText(vehicleName, string.Empty);
            SetText(vehicleSkill, string.Empty);
            SetText(vehicleLevel, string.Empty);
            SetImage(gradeIcon, string.Empty);

            if (null != drivingOn)
            {
                SetActive(drivingOn.gameObject, false);
            }

            ability.Disable();
        }
    }

    /// <summary>
    /// Shared setters for the serializable sections. Each one does nothing when its target widget
    /// is null.
    /// </summary>
    [Serializable]
    public class CommonAbilityInfo
    {
        protected virtual void SetText(UILabel label, string text)
        {
            // Strips double quotes from both ends. For a label limited to one line, it removes
            // every carriage return and newline, so "\"A\nB\"" becomes AB.
            if (null == label || text == null)
            {
                return;
            }
            text = text.Trim(new char[] { '"' });
			if (label.maxLineCount == 1)
			{
				string[] splitTexts = text.Split(new char[] { '\n', '\r' });
				
				text = string.Empty;
				for (int i = 0; i < splitTexts.Length; i++)
				{
					text += splitTexts[i];
				}
			}
			
            label.text = text;
        }
        protected virtual void SetText<T>(UILabel label, T value)
        {
            // value must not be null, because ToString is called on it directly. For example, an
            // int level of 12 becomes "12".
            string strValue = value.ToString();
            strValue = strValue.Trim(new char[] { '"' });
            SetText(label, strValue);
        }
        protected virtual void SetImage(UISprite sprite, string spriteName)
        {
            if (null == sprite)
            {
                return;
            }
            
            // An empty name blanks the sprite but leaves it enabled, unlike
            // AbilityRankNode.SetImage, which disables it.
            if (string.Empty == spriteName)
            {
				sprite.spriteName = string.Empty;
            }
            else
            {
                sprite.spriteName = spriteName;
                sprite.MakePixelPerfect();
            }
        }


        protected virtual void SetImage(UISprite sprite, GameObject prefab)
        {
            if (null == sprite)
            {
                return;
            }
            else if (null == prefab)
            {
                sprite.spriteName = null;
            }
            else
            {
                // Copies both the atlas and the sprite name from the prefab's UISprite, so the
                // sprite can come from a different atlas.
                UISprite prefabSprite = prefab.GetComponent<UISprite>();
                Evaluation.ASSERT(prefabSprite);
                sprite.atlas = prefabSprite.atlas;
                sprite.spriteName = prefabSprite.spriteName;
                sprite.MakePixelPerfect();
            }
        }

        protected virtual void SetImage(UITexture target, Texture2D tex)
        {
            if (null == target)
            {
                return;
            }

            if (null == tex)
            {
                // A null texture clears the widget, and any other value replaces it.
                target.mainTexture = null;
            }
            else
            {
                target.mainTexture = tex;
            }
        }

        protected virtual void SetImage(UITexture target, GameObject prefab)
        {
            if (null == target)
            {
                return;
            }
            else if (null == prefab)
            {
                target.mainTexture = null;
            }
            else
            {
                // Copies only the prefab's mainTexture, then resizes the target to fit it.
                UITexture tex = prefab.GetComponent<UITexture>();
                Evaluation.ASSERT(tex);
                target.mainTexture = tex.mainTexture;
                target.MakePixelPerfect();
            }
        }



        protected virtual void SetVisible(UISprite sprite, bool isVisible)
        {
            if (null == sprite)
            {
                return;
            }
            sprite.enabled = isVisible;
        }
        protected virtual void SetActive(GameObject go, bool active)
        {
            if (null == go)
            {
                return;
            }
            go.SetActive(active);

        }
        protected virtual void SetValueTarget(MonoBehaviour target, int value, int max, bool showLabel)
        {
            if (null == target)
            {
                return;
            }

            if (target is UISlider)
            {
                UISlider uiSlider = target as UISlider;
				// With showLabel false the slider's max is set to 0. The fill value below is
				// computed the same way either way.
				if (showLabel)
				{
					uiSlider.max = max;
				}
				else
				{
					uiSlider.max = 0.0f;
				}
                // The fill is value divided by max, clamped to 0..1. A value of 30 with a max of
                // 120 gives 0.25, and a value of 150 gives 1.
                uiSlider.value = Mathf.Clamp01((float)value / max);
            }
            else if (target is DCSlider)
            {
                DCSlider dcSlider = target as DCSlider;
                // DCSlider receives the raw value, max and label flag and does its own scaling.
                dcSlider.Set(value, max, showLabel);
            }
            else
            {
                // Any other widget type is a setup error.
                Evaluation.ASSERT(false);
            }
        }
    }
}
