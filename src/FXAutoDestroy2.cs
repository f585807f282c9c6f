/*
 * Polls the FX on the same object each physics step and returns it to the factory cache once
 * nothing plays.
 */
using UnityEngine;

namespace RALNEZO
{
  public class FXAutoDestroy2 : MonoBehaviour
  {
    private FX fx = null;

    void Start()
    {
      fx = this.gameObject.GetComponent<FX>();
    }

    void FixedUpdate()
    {
      if (!fx.IsPlaying())
      {
        GameObject.Destroy(this);
        FXFactory.RELEASE(ref fx);
      }
    }
  }
}
