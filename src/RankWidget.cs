/*
 * Holds the content shown in a ranking row and, on click, opens the user viewer when that content
 * is another player's account; anything else, including null, does nothing.
 */
namespace RALNEZO
{
  using UnityEngine;

  using Content.Instance;
  
  public class RankWidget : MonoBehaviour
  {
    IContent iContent = null;

    private void OnDestroy()
    {
      iContent = null;
    }

    public void Set(IContent _iContent)
    {
      iContent = _iContent;
    }

    private void OnClick()
    {
      OtherAccount oContent = iContent as OtherAccount;
      if (null == oContent)
        return;

      UserInfoViewer.Create(oContent.stock.GID);
    }
  }
}
