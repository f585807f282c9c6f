/*
 * On click, sets this button's boss action on a BossButtonEvent and executes it. An action left at
 * None fails the Awake assert.
 */
using UnityEngine;

namespace RALNEZO
{
  /// <summary>
  /// 이벤트 등록된 버튼에 이벤트를 던진다.
  /// </summary>
  public class BossButton : MonoBehaviour
  {
    public Define.BossAction action;
    
    private void Awake()
    {
      Evaluation.ASSERT(Define.BossAction.None != action, this.gameObject.name);
    }

    public void OnClick()
    {
      BossButtonEvent evt = BossButtonEvent.Instance();
      evt.action = action;
      evt.Execute();

    }
  }
}
