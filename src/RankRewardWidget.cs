/*
 * Lets the player page through three reward sets (score, PVP and crew) using left and right
 * buttons that wrap around. Each page change, and each time the widget is enabled, refreshes every
 * reward frame, telling it whether to show crew rewards. It also relabels the center caption and
 * the two side captions so the sides name the neighbouring pages.
 */
namespace RALNEZO
{
  using UnityEngine;
  
  using Content.Flyweight;

  public class RankRewardWidget : MonoBehaviour
  {
    public RankRewardFrame[] frames;

    public GameObject closeButton;
    public GameObject rightButton;
    public GameObject leftButton;

    public UILabel centerType;
    public UILabel leftType;
    public UILabel rightType;

    private bool isCrewReward = false;
    /// <summary>
    /// The page index is 0 for score, 1 for PVP and 2 for crew; it is kept when the widget is
    /// closed and reopened.
    /// </summary>
    private int index = 0;

    private void Awake()
    {
      Evaluation.ASSERT(frames);
      Evaluation.ASSERT(closeButton);
      Evaluation.ASSERT(centerType);
      Evaluation.ASSERT(leftType);
      Evaluation.ASSERT(rightType);

      UIEventListener.Get(closeButton).onClick = Close;
      UIEventListener.Get(rightButton).onClick = Right;
      UIEventListener.Get(leftButton).onClick = Left;

      // RankUIManager hides it as the panel wakes (this Awake may then wait for its first opening, so it
      // does not hide it again). OnEnable refreshes the view every time it is opened.
    }

    private void OnEnable()
    {
      UpdateUI();
    }

    /// <summary>
    /// Left wraps from 0 to 2 and Right wraps from 2 to 0, so pressing Right on the crew page
    /// returns to score.
    /// </summary>
    private void Left(GameObject go)
    {
      --index;
      if (0 > index)
      {
        index = 2;
      }
      UpdateUI();
    }

    private void Right(GameObject go)
    {
      ++index;
      if (2 < index)
      {
        index = 0;
      }
      UpdateUI();
    }

    private void Close(GameObject go)
    {
      gameObject.SetActive(false);
    }

    private void UpdateUI()
    {
      // Only page 2 uses crew reward IDs; pages 0 and 1 both request the rank reward ID, so their
      // frames match and only the captions differ.
      isCrewReward = index == 2 ? true : false;
      for (int i = 0; i < frames.Length; ++i)
      {
        frames[i].SwitchRankReward(isCrewReward);
      }

      // The left caption names the previous page and the right caption names the next one,
      // matching the wrapping in Left and Right.
      switch (index)
      {
      case 0:
        centerType.text = Localize.POOL.Create("Score").ToString();
        leftType.text = Localize.POOL.Create("CREW").ToString();
        rightType.text = Localize.POOL.Create("PVP").ToString();
        break;
      case 1:
        centerType.text = Localize.POOL.Create("PVP").ToString();
        leftType.text = Localize.POOL.Create("Score").ToString();
        rightType.text = Localize.POOL.Create("CREW").ToString();
        break;
      case 2:
        centerType.text = Localize.POOL.Create("CREW").ToString();
        leftType.text = Localize.POOL.Create("PVP").ToString();
        rightType.text = Localize.POOL.Create("Score").ToString();
        break;
      }
    }
  }
}
