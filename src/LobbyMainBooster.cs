/*
 * Runs a three-second boost when the garage render texture is clicked. It executes BoostStart,
 * then BoostEnd from a coroutine after 3 seconds. isBoost blocks overlapping boosts. A
 * ShopButtonEvent during a boost stops the coroutine and clears isBoost without sending BoostEnd.
 */
using UnityEngine;
using System.Collections;
using EventManager;

namespace RALNEZO
{
  public class LobbyMainBooster : MonoBehaviour, IHandler
  {
    public GameObject garageRenTex;
    private bool isBoost;


    void Awake()
    {
      ShopButtonEvent.Register(this);

      Evaluation.ASSERT(garageRenTex);
      UIEventListener.Get(garageRenTex).onClick += OnBoosterStart;
      isBoost = false;
    }

    void OnDestroy()
    {
      ShopButtonEvent.Unregister(this);

      UIEventListener.Get(garageRenTex).onClick -= OnBoosterStart;
      isBoost = false;
      StopCoroutine(OnBoosterEnd());
    }

    public void OnEvent(IEvent iEvent)
    {
      if ((iEvent is ShopButtonEvent) && isBoost)
      {
        StopAllCoroutines();
        isBoost = false;
      }

    }


    void OnBoosterStart(GameObject go)
    {
      // Clicks during a boost are ignored until OnBoosterEnd or a shop event clears isBoost.
      if (!isBoost) {
        isBoost = true;
        BoostStart evt = BoostStart.Instance();
        evt.Execute();
        StartCoroutine(OnBoosterEnd());

    }
    }

    
    IEnumerator OnBoosterEnd()
    {
      yield return new WaitForSeconds(3.0f);

      isBoost = false;
      BoostEnd evt = BoostEnd.Instance();
      evt.Execute();
    }


  }
}
