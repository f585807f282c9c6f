/*
 * Keeps the ranking tab toggles in line with rank-button events, whoever raised them. The total
 * and friend tabs show the score sub-toggles and reset them to normal score. The crew tab hides
 * the sub-toggles, and the sub-toggle actions select only their own toggle.
 */
namespace RALNEZO
{
  using UnityEngine;

  using static EventManager;
  using static Define;

  public class RankToggleButton : MonoBehaviour, IHandler
  {
    public UIToggle total;
    public UIToggle friend;
    public UIToggle crew;

    public GameObject subToggleRoot;

    public UIToggle normalScore;
    public UIToggle pvpScore;

    private void Awake()
    {
      Evaluation.ASSERT(total);
      Evaluation.ASSERT(friend);
      Evaluation.ASSERT(crew);
      Evaluation.ASSERT(normalScore);
      Evaluation.ASSERT(pvpScore);

      RankButtonEvent.Register(this);
    }

    private void OnDestroy()
    {
      RankButtonEvent.Unregister(this);

      total = null;
      friend = null;
      crew = null;
      normalScore = null;
      pvpScore = null;
      subToggleRoot = null;
    }

    public void OnEvent(IEvent iEvent)
    {
      RankButtonEvent evt = iEvent as RankButtonEvent;
      if (null == evt)
        return;

      if (evt.action == RankAction.TotalRank)
      {
        subToggleRoot.SetActive(true);
        total.value = true;
        normalScore.value = true;
      }
      else if (evt.action == RankAction.FriendRank)
      {
        subToggleRoot.SetActive(true);
        friend.value = true;
        normalScore.value = true;
      }
      else if (evt.action == RankAction.CrewRank)
      {
        // Crew rank uses only the crew score type, so the sub-toggles are hidden and left as they
        // were.
        subToggleRoot.SetActive(false);
        crew.value = true;
      }
      else if (evt.action == RankAction.NormalScore)
      {
        normalScore.value = true;
      }
      else if (evt.action == RankAction.PvpScore)
      {
        pvpScore.value = true;
      }
    }
  }
}
