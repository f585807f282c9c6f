/*
 * On click, sends this button's garage action as a GarageInfoEvent for the LobbyMainVehicle page.
 * A None action fails the Awake assert.
 */
using UnityEngine;

namespace RALNEZO
{
  public class SelectVehiclesButton : MonoBehaviour
  {
    public Define.GarageInfoEvent action;

    void Awake()
    {
      Evaluation.ASSERT(Define.GarageInfoEvent.None != action, this.gameObject.name);
    }

    public void OnClick()
    {
      GarageInfoEvent evt = GarageInfoEvent.Instance();
      evt.page = Define.AbilityPage.LobbyMainVehicle;
      evt.action = action;
      evt.Execute();
    }
  }
}
