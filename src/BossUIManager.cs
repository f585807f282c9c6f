/*
 * A DCPanel that handles BossButtonEvent from _Awake until _OnDestroy. Base event handling runs
 * first, then the panel closes itself when a boss button reports ClosePanel.
 */
using UnityEngine;
using EventManager;

namespace RALNEZO
{
  public class BossUIManager : DCPanel
  {
    protected override void _Awake()
    {
      BossButtonEvent.Register(this);
    }

    protected override void _OnDestroy()
    {
      BossButtonEvent.Unregister(this);
    }

    public override void OnEvent(IEvent iEvent)
    {
      base.OnEvent(iEvent);

      if (iEvent is BossButtonEvent)
      {
        BossButtonEvent evt = iEvent as BossButtonEvent;

        if (evt.action == Define.BossAction.ClosePanel)
        {
          this.Close();
        }
      }
    }
  }
}
