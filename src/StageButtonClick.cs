/*
 * Stage start button with an RPM gauge that sweeps up and then back down, 0.25 seconds each way,
 * on Start and on each new press. OnPress swaps the pressed art and restarts the sweep when the
 * state changes to pressed. OnClick shows a message box and stops if the account lacks a vehicle
 * or character. Otherwise it empties the gauge and sends the lobby action through
 * LobbyButtonEvent.
 */
using UnityEngine;
using System.Collections;
using EventManager;

namespace RALNEZO
{
  /// <summary>
  /// 이벤트 등록된 버튼에 이벤트를 던진다.
  /// </summary>
  public class StageButtonClick : MonoBehaviour
  {
    public Define.LobbyAction action;
    public UISprite rpmGauage;
    public AnimationCurve rpmCurve;

    /// <summary>
    /// Remembers the last press state so repeated identical notifications do not restart the sweep.
    /// </summary>
    private bool isPressed;
    /// <summary>
    /// Shared by both sweeps and reset by each; forward starts backward only after it finishes, and
    /// restarts stop all first, so they do not overlap.
    /// </summary>
    private float elapsed = 0;
    private float duration = 0.25f;

    void Awake()
    {
      Evaluation.ASSERT(Define.LobbyAction.None != action,
        this.gameObject.name);
      Evaluation.ASSERT(rpmGauage);
      Evaluation.ASSERT(rpmCurve);
    }

    void Start()
    {
      StartCoroutine(AnimateRPMForward());
    }

    void OnDisable()
    {
      if (null != rpmGauage)
      {
        rpmGauage.fillAmount = 0.0f;
      }

      StopAllCoroutines();
    }

    void OnDestroy()
    {
      rpmGauage = null;
      StopAllCoroutines();
    }

    private void OnPress(bool pressed)
    {
      if (pressed)
      {
        GetComponent<UISprite>().spriteName = "06_Start_Btn1over(Stage)";
      }
      else
      {
        GetComponent<UISprite>().spriteName = "06_Start_Btn1(Stage)";
      }

      if (isPressed == pressed)
      {
        return;
      }

      isPressed = pressed;

      if (!isPressed)
      {
        return;
      }

      // Stopping all coroutines also cuts off a backward sweep, so a quick re-press starts again
      // from ratio 0.
      StopAllCoroutines();
      StartCoroutine(AnimateRPMForward());
    }

    private void OnClick()
    {
      RALNEZO.Content.Instance.MyAccount myAccount = RALNEZO.Content.Instance.MyAccount.Inst;
      RALNEZO.Content.Instance.Localize okText = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
      RALNEZO.Content.Instance.Localize contentKr;

      if (myAccount.vehicle == null)
      {
        contentKr = RALNEZO.Content.Flyweight.Localize.POOL.Create("select_a_vehicle_to_start");
        MessageBox.Open(okText.ToString(), contentKr.ToString(), MessageBox.Type.Message);
        return;
      }

      if (myAccount.character == null)
      {
        contentKr = RALNEZO.Content.Flyweight.Localize.POOL.Create("select_a_character_to_start");
        MessageBox.Open(okText.ToString(), contentKr.ToString(), MessageBox.Type.Message);
        return;
      }
      rpmGauage.fillAmount = 0.0f;

      LobbyButtonEvent evt = LobbyButtonEvent.Instance();
      evt.action = action;
      evt.Execute();
    }

    private IEnumerator AnimateRPMForward()
    {
      elapsed = 0f;
      rpmGauage.fillDirection = UISprite.FillDirection.Radial180;
      while (elapsed < duration)
      {
        elapsed += Time.deltaTime;
        // The ratio runs from 0 to slightly past 1. At 60 fps, about 15 frames cover 0.25 s, and
        // the 1.0 set after the loop covers any overshoot.
        var ratio = (elapsed / duration);
        rpmGauage.fillAmount = rpmCurve.Evaluate(ratio);

        yield return null;
      }
      rpmGauage.fillAmount = 1.0f;

      StartCoroutine(AnimateRPMBackward());
    }


    private IEnumerator AnimateRPMBackward()
    {
      elapsed = 0f;
      rpmGauage.fillDirection = UISprite.FillDirection.Radial180;
      while (elapsed < duration)
      {
        elapsed += Time.deltaTime;
        // Evaluates the same curve from 1 back toward 0, mirroring the forward sweep before the
        // gauge is set to 0.
        var ratio = 1f - (elapsed / duration);
        rpmGauage.fillAmount = rpmCurve.Evaluate(ratio);

        yield return null;
      }
      rpmGauage.fillAmount = 0.0f;
    }
  }
}
