/*
 * Swaps this button's sprite between pressed and released art while it is held. On click, it sends
 * the configured lobby action through LobbyButtonEvent, not BossButtonEvent. An action of None
 * trips the Awake assert.
 */
using UnityEngine;

namespace RALNEZO
{
  /// <summary>
  /// 이벤트 등록된 버튼에 이벤트를 던진다.
  /// </summary>
  public class BossButtonClick : MonoBehaviour
  {
    public Define.LobbyAction action;
    
    private void Awake()
    {
      Evaluation.ASSERT(Define.LobbyAction.None != action, this.gameObject.name);
    }

    private void OnPress(bool isPressed)
    {
      if (isPressed) {
        GetComponent<UISprite>().spriteName = "06_Start_Btn2over(BOSS)";
      }
      else {
        GetComponent<UISprite>().spriteName = "06_Start_Btn2(BOSS)";
      }
    }

    private void OnClick()
    {
      LobbyButtonEvent evt = LobbyButtonEvent.Instance();
      evt.action = action;
      evt.Execute();
    }
  }
}
