/*
 * Shows one ranking reward, looked up by ID from the GM setting values, either as a vehicle
 * texture with a grade icon or as an item sprite, each with a name and a count. SwitchRankReward
 * picks the rank or crew reward ID and passes the values it finds to Set. Set first clears the
 * display, then resolves the ID against the vehicle pool, three fixed currency IDs, the item pool
 * and the shop pool, in that order. SwitchReward toggles which image widgets are visible.
 */
namespace RALNEZO
{
  using System.Collections;
  using System.Collections.Generic;
  using UnityEngine;
  
  using Content.Flyweight;
  using Content.Helper;
  using Content.Instance;
  using Item = RALNEZO.Content.Flyweight.Item;

  public class RankRewardFrame : MonoBehaviour
  {
    public UILabel itemName;
    public UILabel value;
    public UISprite itemImage;

    public UISprite vehicleGrade;
    public UITexture vehicleImage;

    public string rankRewardID = string.Empty; //!< 랭킹 보상.

    public string crewRewardID = string.Empty; //!< 크루 점수 보상.

    /// <summary>
    /// Empty runs first, so a value that matches nothing leaves blank labels and hidden images.
    /// Null values hide the frame, and an empty ID hides it as well.
    /// </summary>
    public void Set(GMSettingListener.GMValues gmValue)
    {
      Empty();

      if (null == gmValue)
      {
        gameObject.SetActive(false);
        return;
      }
      else
      {
        gameObject.SetActive(string.IsNullOrEmpty(gmValue.ID) ? false : true);
      }

      // Order matters here: an ID found in the vehicle pool is shown as a vehicle even if a later
      // pool also holds it.
      if (Content.Flyweight.Vehicle.POOL.Contains(gmValue.ID))
      {
        SwitchReward(false);

        Content.Flyweight.Vehicle vehicleObj = Content.Flyweight.Vehicle.POOL.Get(gmValue.ID);
        Utility.VehicleIconAssetLoadAsync(vehicleObj.ID, vehicleImage, Color.white);
        vehicleGrade.spriteName = VehicleHelper.GetGradeIconName(vehicleObj.ShopLevel, true);
        itemName.text = vehicleObj.Name;
        // The count is shown with an X prefix, so a stack of 3 shows "X3".
        value.text = "X" + gmValue.Stack.ToString();
      }
      else if ("mito" == gmValue.ID)
      {
        SwitchReward(true);

        itemImage.spriteName = "02BigIcon_Mito";
        itemName.text = "Mito";
        value.text = "X" + gmValue.Stack.ToString();
      }
      else if ("cash" == gmValue.ID)
      {
        SwitchReward(true);

        itemImage.spriteName = "01BigIcon_Cash";
        itemName.text = "Cash";
        value.text = "X" + gmValue.Stack.ToString();
      }
      else if ("stamina" == gmValue.ID)
      {
        SwitchReward(true);

        itemImage.spriteName = "03BigIcon_Life";
        itemName.text = "Rubby";
        value.text = "X" + gmValue.Stack.ToString();
      }
      else if (Item.POOL.Contains(gmValue.ID))
      {
        SwitchReward(true);

        Item itemObj = Item.POOL.Get(gmValue.ID);
        itemImage.spriteName = itemObj.IconImage;
        itemName.text = itemObj.Name;
        value.text = "X" + gmValue.Stack.ToString();
      }
      else
      {
        // The shop pool is the last lookup; if it fails, an error is logged and the frame stays
        // active but blank.
        Content.Flyweight.Shop fObj = null;
        if (Content.Flyweight.Shop.POOL.Get(gmValue.ID, out fObj))
        {
          SwitchReward(true);

          itemImage.spriteName = fObj.ItemIamge;
          itemName.text = fObj.ShopName;
          value.text = "X" + gmValue.Stack.ToString();
        }
        else
        {
          Dev.Log.Error("Can not find item... [ " + gmValue.ID + " ] : " + gmValue.Tag);
        }
      }
    }

    /// <summary>
    /// The active state set here comes from the lookup result; Set then decides the final state
    /// from the returned values.
    /// </summary>
    public void SwitchRankReward(bool isCrewRank)
    {
      GMSettingListener.GMValues gmVal = null;
      if (true == isCrewRank)
      {
        gameObject.SetActive(MonoSingletonUndyingPassive<GMSettingListener>.INST.Get(crewRewardID, out gmVal));
      }
      else
      {
        gameObject.SetActive(MonoSingletonUndyingPassive<GMSettingListener>.INST.Get(rankRewardID, out gmVal));
      }
      Set(gmVal);
    }

    public void Empty()
    {
      itemName.text = string.Empty;
      value.text = string.Empty;
      itemImage.enabled = false;
      vehicleGrade.enabled = false;
      vehicleImage.enabled = false;
    }

    private void Awake()
    {
      Evaluation.ASSERT(itemName);
      Evaluation.ASSERT(value);
      Evaluation.ASSERT(itemImage);
      Evaluation.ASSERT(vehicleGrade);
      Evaluation.ASSERT(vehicleImage);
    }

    /// <summary>
    /// Items use the sprite, while vehicles use the texture and the grade icon; exactly one of
    /// these two displays is enabled.
    /// </summary>
    private void SwitchReward(bool isItem)
    {
      itemImage.enabled = isItem;
      vehicleGrade.enabled = false == isItem;
      vehicleImage.enabled = false == isItem;
    }
  }
}
