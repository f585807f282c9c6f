/*
 * Fills one attendance-reward slot: Init looks up the GM setting named by the slot's tag, writes a
 * localized day label, then chooses how to show the reward from the setting's ID. Fixed currency
 * IDs and item IDs show a sprite icon with a stack count, while vehicle IDs switch to a texture
 * that VehicleIconLoad loads asynchronously and show a level instead. An unknown tag or ID hides
 * the whole slot and logs an error.
 */
namespace RALNEZO {
  using System;
  using UnityEngine;

  public class DailyRewardSlot : MonoBehaviour {
    /// <summary>
    /// Day number substituted into the "&lt;Etc&gt;" placeholder of the day label.
    /// </summary>
    public int        dailyNum;
    /// <summary>
    /// Key into GMSettingListener; Awake asserts it was changed from the empty default.
    /// </summary>
    public string     dailyTag = string.Empty;

    public UILabel    dailyName;
    public UISprite   sprite;
    public UITexture  texture;
    public UISprite   grade;
    public UILabel    rewardName;
    public UILabel    rewardValue;

    public void Init() {
      GMSettingListener.GMValues gmSetting = null;
      // A failed lookup hides the slot and returns before any label is written.
      if (!MonoSingletonUndyingPassive<GMSettingListener>.INST.Get(this.dailyTag, out gmSetting)) {
        Dev.Log.Error("Can not Find GMSetting Tag : " + this.dailyTag);
        this.gameObject.SetActive(false);
        return;
      }

      Content.Flyweight.Vehicle vFly = null;
      Content.Flyweight.Item    iFly = null;

      Content.Instance.Localize lz = Content.Flyweight.Localize.POOL.Create("ATTENDANCE_N_DAY");
      lz.Set("<Etc>", this.dailyNum.ToString());
      this.dailyName.text = lz.ToString();

      // The three literal IDs are tested before the item and vehicle pools, so an item or vehicle
      // sharing one of these IDs is never reached.
      if ("stamina" == gmSetting.ID) {
        this.texture.gameObject.SetActive(false);
        this.sprite.gameObject.SetActive(true);
        this.sprite.spriteName = "03BigIcon_Life";
        this.rewardName.text = Content.Flyweight.Localize.POOL.Create("STAMINA").ToString();
        this.rewardValue.text = "X " + gmSetting.Stack.Thousand();
      }
      else if ("cash" == gmSetting.ID) {
        this.texture.gameObject.SetActive(false);
        this.sprite.gameObject.SetActive(true);
        this.sprite.spriteName = "01BigIcon_Cash";
        this.rewardName.text = gmSetting.ID.ToUpper();
        this.rewardValue.text = "X " + gmSetting.Stack.Thousand();
      }
      else if ("mito" == gmSetting.ID) {
        this.texture.gameObject.SetActive(false);
        this.sprite.gameObject.SetActive(true);
        this.sprite.spriteName = "02BigIcon_Mito";
        this.rewardName.text = gmSetting.ID.ToUpper();
        this.rewardValue.text = "X " + gmSetting.Stack.Thousand();
      }
      else if (Content.Flyweight.Item.POOL.Get(gmSetting.ID, out iFly)) {
        this.texture.gameObject.SetActive(false);
        this.sprite.gameObject.SetActive(true);
        this.sprite.spriteName = iFly.IconImage;
        this.rewardName.text = iFly.Name;
        this.rewardValue.text = "X " + gmSetting.Stack.Thousand();
      }
      else if (Content.Flyweight.Vehicle.POOL.Get(gmSetting.ID, out vFly)) {
        // Vehicles swap visibility because their icon arrives as a texture, and the value shows
        // level rather than count, so level 5 gives "Lv. 5".
        this.texture.gameObject.SetActive(true);
        this.sprite.gameObject.SetActive(false);
        this.VehicleIconLoad(vFly);

        this.rewardName.text = vFly.Name;
        this.rewardValue.text = "Lv. " + gmSetting.Level;
      }
      else {
        this.gameObject.SetActive(false);
        Dev.Log.Error("Can not find Item : " + gmSetting.ID);
      }
    }

    void Awake() {
      Evaluation.ASSERT(this.sprite);
      Evaluation.ASSERT(this.texture);
      Evaluation.ASSERT(this.grade);
      Evaluation.ASSERT(this.rewardName);
      Evaluation.ASSERT(this.rewardValue);
      Evaluation.ASSERT(string.Empty != this.dailyTag);
    }

    void VehicleIconLoad(Content.Flyweight.Vehicle vehicleFly) {
      // With this debug flag present the whole slot is hidden, yet Init still sets the reward name
      // and value afterwards.
      if (BinaryProperty.debugVars.ContainsKey("DontDrawVehicleIcon")) {
        this.gameObject.SetActive(false);
        return;
      }

      // The grade sprite is only assigned on the vehicle path.
      grade.spriteName = Content.Helper.VehicleHelper.GetGradeIconName(vehicleFly.ShopLevel, true);

      string iconPath = String.Format("Vehicle/Player/{0}/Raw/Textures/{1}.png", vehicleFly.Model, vehicleFly.ID);
      // The wrapper carries the target texture and tint to the completion callback, so the texture
      // stays unfilled until the load finishes.
      var wrapper = new Utility.VehicleIconWrapper();
      wrapper.color = Color.white;
      wrapper.vehicleTex = this.texture;

      var req = AssetRequest.Create();
      req.AsyncLoadAsset(vehicleFly.Model, iconPath, wrapper.OnVehicleBasicIconLoaded);
    }
  }
}
