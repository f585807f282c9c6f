/*
 * Stamina widget showing the value out of 5, a countdown to the next recharge and a charge button.
 * Set writes the value and restarts the countdown with an interval shortened by VIP level;
 * resuming the app calls Set again. At the charge time, the countdown waits for the idle FSM state
 * and sends a UserInfoReq. The charge button asks for confirmation, checks cash and sends a
 * purchase.
 */
using UnityEngine;
using System.Collections;
using System;
using RALNEZO.FSM;

namespace RALNEZO
{
  public class StaminaCon : MonoBehaviour
  {
    public UILabel lbValue;
    public UILabel lbTimer;
    public GameObject chargeBtn;
    private static Action akl;

    public StaminaCon()
    {

    }

    private bool IsDiscountRuby
    {
      get
      {
        // True while the VIP discount count exceeds today's stamina buys. For example, a limit of
        // 3 with 1 bought gives 2 > 0, so true. With no account it is false.
        if (Content.Instance.MyAccount.Inst != null)
        {
          Content.Flyweight.VIP Vip = Content.Flyweight.VIP.Pool.Get(Content.Instance.MyAccount.Inst.stock.viplevel);
          var limitCount = Vip.GetEffectValue("ve_discount_buy_ruby_count");
          if (0 < limitCount - Content.Instance.MyAccount.Inst.stock.dailyreset_buyStamina)
          {
            return true;
          }
        }

        return false;
      }
    }
    void Start()
    {
      Evaluation.ASSERT(lbValue);
      Evaluation.ASSERT(chargeBtn);
      Evaluation.ASSERT(lbTimer);

      UIEventListener.Get(chargeBtn).onClick += OnClickStaminaCharge;
    }

    void OnDestroy()
    {
      StopAllCoroutines();
    }

    void OnApplicationPause(bool paused)
    {
      if (paused)
      {
        return;
      }

      Set(Content.Instance.MyAccount.Inst.stock.stamina, Content.Instance.MyAccount.Inst.stock.viplevel);
    }

    public void Set(long stamina, long vipLevel)
    {
      lbValue.gameObject.SetActive(true);
      lbValue.text = stamina.ToString() + "/5";
      StartStaminaGen(vipLevel);
    }

    public void OnClickStaminaCharge(GameObject go)
    {
      RALNEZO.Content.Instance.Localize okText = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
      RALNEZO.Content.Instance.Localize contentKr;

      // Only the message key depends on IsDiscountRuby; confirming runs OnOK and cancelling does
      // nothing.
      contentKr = IsDiscountRuby ? RALNEZO.Content.Flyweight.Localize.POOL.Create("Daily_Ruby_Purchase_Limit") :
        RALNEZO.Content.Flyweight.Localize.POOL.Create("do_you_want_more_stamina");

      MessageBox.Open(okText.ToString(), contentKr.ToString(), OnOK, () => { }, MessageBox.Type.Message);
    }

    void OnOK()
    {
      string itemName = "I_stamina_5";

      RALNEZO.Content.Flyweight.Shop item = null;
      if (!RALNEZO.Content.Flyweight.Shop.POOL.Get(itemName, out item))
      {
        Evaluation.ASSERT(false, "Can not find shop item : "+itemName);
        return;
      }

      // Cash is compared on the client to PriceCash; too little cash shows a message and sends no
      // request.
      if (RALNEZO.Content.Instance.MyAccount.Inst.stock.cash < item.PriceCash)
      {
        RALNEZO.Content.Instance.Localize okText = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
        RALNEZO.Content.Instance.Localize contentKr;

        contentKr = RALNEZO.Content.Flyweight.Localize.POOL.Create("not_enough_cash");

        MessageBox.Open(okText.ToString(), contentKr.ToString(), MessageBox.Type.Message);
        return;
      }

      RALNEZO.BuyShopItemReq bsPacket = RALNEZO.BuyShopItemReq.Instance();
      bsPacket.shopid = itemName;
      Network.Proxy.Send(bsPacket, false);
    }

    public void StartStaminaGen(long vipLevel)
    {
      RALNEZO.Content.Flyweight.VIP vip = RALNEZO.Content.Flyweight.VIP.Pool.Get(vipLevel);
      // For example, an effect value of 20 gives 0.2 and CeilToInt(120) = 120, so the interval is
      // 480 s instead of 600. A value of 0 keeps 600.
      float value = vip.GetEffectValue("ve_decrease_rechargerubytime_rate") * 0.01f;

      int intervals = Mathf.CeilToInt(600f * value);
      intervals = 600 - intervals;
      // Ends any earlier countdown, so each Set leaves one timer running.
      StopAllCoroutines();
      StartCoroutine(GenerateStamina(Content.Instance.MyAccount.Inst.stock.staminaChargeAt, intervals));
    }

    public IEnumerator GenerateStamina(float chargeAt, int intervalSec)
    {
      // A negative chargeAt shows MAX and ends without counting down or sending anything.
      if (chargeAt < 0.0f)
      {
        lbTimer.text = "MAX";
        yield break;
      }

      while (true)
      {
        // Clamped to 0..intervalSec; for example, 125 s left shows 02:05.
        int remainedSec = Mathf.Min(intervalSec,
         Mathf.Max(0, Mathf.CeilToInt(chargeAt - Time.time)));

        lbTimer.text = string.Format("{0:D2}:{1:D2}", remainedSec / 60, remainedSec % 60);

        yield return new WaitForSeconds(1.0f);

        if (chargeAt <= Time.time)
        {
          // The UserInfoReq waits, rechecking each second, until the FSM's current state is
          // IdleState, and then the coroutine ends.
          while (IFSM.current != IdleState.Inst)
          {
            yield return new WaitForSeconds(1.0f);
          }

          Network.Proxy.Send(RALNEZO.UserInfoReq.Instance(), false);
          break;
        }
      }
    }
  }
}
