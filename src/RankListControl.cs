/*
 * Shows a server ranking list in a circular scroll view, along with a countdown to the weekly
 * ranking reset. Rank-button events set a category and a rank type, and RequestList then either
 * reuses the cached list or sends a ranking request. When a ContentChanged event for server
 * ranking carries a RankingRes, UpdateUI loads the cache for that same category and type, sorts it
 * and resets the scroll view. The scroll view then calls OnChangeContents for each row it places,
 * which fills the row from the sorted cache, so category, rankType and currentCache must stay in
 * step.
 */
namespace RALNEZO
{
  using UnityEngine;

  using static EventManager;
  using Network;
  using static Define;
  using Content.Flyweight;
  using Content.Helper;
  using Content.Instance;

  public class RankListControl : MonoBehaviour, IHandler
  {
    public UILabel timeLabel;
    public UILabel dDayLabel;

    public UILabel descLabel;

    private CircularScrollView circular = null;

    private Content.Instance.Bag.Rank.RankCache currentCache = null;
    /// <summary>
    /// Category values are 0 for friend rank, 1 for total rank and 2 for crew rank, as the
    /// rank-button handler sets them; the control starts on total with normal score.
    /// </summary>
    private long category = 1L;
    private Define.RankType rankType = Define.RankType.NormalScore;

    private void Awake()
    {
      RankButtonEvent.Register(this);
      ContentChanged.Register(this);

      Evaluation.ASSERT(timeLabel);
      Evaluation.ASSERT(dDayLabel);
      Evaluation.ASSERT(descLabel);

      circular = GetComponent<CircularScrollView>();
      Evaluation.ASSERT(circular);
      // Rows are filled lazily: the scroll view calls OnChangeContents with the row object and its
      // index whenever it places an item.
      circular.onChangeItemPos = OnChangeContents;

      // Fills the countdown labels at once, before any ranking reply arrives.
      RankResetTime();
    }

    private void OnDestroy()
    {
      RankButtonEvent.Unregister(this);
      ContentChanged.Unregister(this);
    }

    /// <summary>
    /// Dispatches to the typed overloads; events of any other type are ignored.
    /// </summary>
    public void OnEvent(IEvent iEvent)
    {
      RankButtonEvent rankEvent = iEvent as RankButtonEvent;
      if (null != rankEvent)
      {
        OnEvent(rankEvent);
        return;
      }
      ContentChanged contentEvent = iEvent as ContentChanged;
      if (null == contentEvent)
        return;
      OnEvent(contentEvent);
    }

    /// <summary>
    /// NormalScore and PvpScore keep the current category, so choosing PVP while on total (category
    /// 1) requests total PVP scores. ClosePanel changes nothing but still requests the list.
    /// Unknown actions set RankType.None, which RequestList ignores.
    /// </summary>
    private void OnEvent(RankButtonEvent evt)
    {
      switch (evt.action)
      {
      case RankAction.FriendRank:
        category = 0L;
        rankType = RankType.NormalScore;
        break;
      case RankAction.TotalRank:
        category = 1L;
        rankType = RankType.NormalScore;
        break;
      case RankAction.CrewRank:
        category = 2L;
        rankType = RankType.CrewScore;
        break;
      case RankAction.NormalScore:
        rankType = RankType.NormalScore;
        break;
      case RankAction.PvpScore:
        rankType = RankType.PVPScore;
        break;
      case RankAction.ClosePanel:
        break;
      default:
        Dev.Log.Error("Invalid rank-action : " + evt.action);
        rankType = RankType.None;
        break;
      }
      
      RequestList();
    }

    /// <summary>
    /// Only a server-ranking change caused by a RankingRes refreshes the list; changes from other
    /// contents or other packets pass through.
    /// </summary>
    private void OnEvent(ContentChanged evt)
    {
      if (evt.contents != Define.Contents.ServerRanking)
        return;
      if (false == (evt.triggerPacket is RankingRes))
        return;

      UpdateUI();
      RankResetTime();
    }

    /// <summary>
    /// The row index maps directly into the sorted cache list, using crews when the category is
    /// crew with crew score and accounts otherwise. An index past the end, such as index 10 of a
    /// 10-entry list, clears the row. In crew mode the RankWidget gets null, so clicking a crew row
    /// opens no viewer.
    /// </summary>
    private void OnChangeContents(UnityEngine.GameObject go, int index)
    {
      RankWidget rankWidget = go.GetComponent<RankWidget>();
      Evaluation.ASSERT(rankWidget);
      AbilityRankNode node = go.GetComponent<AbilityRankNode>();
      Evaluation.ASSERT(node);

      // Until UpdateUI has found a cache, rows are left as they are.
      if (null == currentCache)
        return;

      if (category == 2L && Define.RankType.CrewScore == rankType)
      {
        if (0 == currentCache.crews.Count || index >= currentCache.crews.Count)
        {
          rankWidget.Set(null);
          node.Set(null, rankType);
          return;
        }
        rankWidget.Set(null);
        node.Set(currentCache.crews[index], rankType);
        return;
      }
      if (0 == currentCache.accounts.Count || index >= currentCache.accounts.Count)
      {
        rankWidget.Set(null);
        node.Set(null, rankType);
        return;
      }
      rankWidget.Set(currentCache.accounts[index]);
      node.Set(currentCache.accounts[index], rankType);
    }

    private void UpdateUI()
    {
      // The cache key is built from the same category and rank type that RequestList used. A
      // missing entry sets currentCache to null and returns, leaving the item count unchanged and
      // the rows untouched.
      currentCache = Content.Instance.Bag.Rank.Inst.GetServerRank(Content.Instance.Bag.Rank.CacheKey(category, (int)rankType));
      if (null == currentCache)
        return;

      if (Define.RankType.CrewScore == rankType)
      {
        // Sorting is done in place on the cached list, so the indexes used by OnChangeContents
        // follow this order.
        currentCache.crews.Sort(CrewSort);
        circular.ItemCount = currentCache.crews.Count;
        descLabel.text = RALNEZO.Content.Flyweight.Localize.POOL.Create("Crew_Ranking_Label").ToString();
      }
      else
      {
        currentCache.accounts.Sort(AccountSort);
        circular.ItemCount = currentCache.accounts.Count; 
        // Category 0 shows the friends label; any other non-crew category shows the total server
        // label.
        descLabel.text = RALNEZO.Content.Flyweight.Localize.POOL.Create(0L == category ? "Friends_Ranking_Label" : "Total_Server_Ranking").ToString();
      }
      circular.ResetPosition();
    }

    private void RequestList()
    {
      if (Define.RankType.None == rankType)
        return;

      // When the cache for this key does not need updating, the stored list is shown without a
      // request; otherwise the reply arrives later through ContentChanged.
      if (Content.Instance.Bag.Rank.Inst.IsUpdateServerRank(Content.Instance.Bag.Rank.CacheKey(category, (int)rankType)) == false)
      {
        UpdateUI();
        return;
      }

      RankingReq req = RankingReq.Instance();
      req.season = 0;
      // Crew category 2 is sent as 1, the same value as total; the rank type is what tells the two
      // apart.
      req.total = category == 2L ? 1L : category;
      req.ranktype = (int)rankType;
      Proxy.Send(req, false);
    }

    /// <summary>
    /// Orders crews by ascending battle rank, then by higher total score, then by higher level,
    /// then by lower ID; any remaining tie returns 1.
    /// </summary>
    private int CrewSort(Crew a, Crew b)
    {
      if (a.crewBattleRank < b.crewBattleRank)
      {
        return -1;
      }
      else if (a.crewBattleRank > b.crewBattleRank)
      {
        return 1;
      }
      else if (a.crewBattleTotalScore > b.crewBattleTotalScore)
      {
        return -1;
      }
      else if (a.crewBattleTotalScore < b.crewBattleTotalScore)
      {
        return 1;
      }
      else if (a.stock.level > b.stock.level)
      {
        return -1;
      }
      else if (a.stock.level < b.stock.level)
      {
        return 1;
      }
      else if (a.stock.ID < b.stock.ID)
      {
        return -1;
      }
      else
      {
        return 1;
      }
    }

    /// <summary>
    /// Orders accounts by ascending rank for the current rank type; for any other type both ranks
    /// stay 0, so every pair compares equal.
    /// </summary>
    private int AccountSort(OtherAccount a, OtherAccount b)
    {
      long aRank = 0;
      long bRank = 0;
      if (rankType == Define.RankType.NormalScore)
      {
        aRank = a.rank.stock.normalScore.rank;
        bRank = b.rank.stock.normalScore.rank;
      }
      else if (rankType == Define.RankType.PVPScore)
      {
        aRank = a.rank.stock.pvpScore.rank;
        bRank = b.rank.stock.pvpScore.rank;
      }
      if (aRank < bRank)
        return -1;
      else if (aRank > bRank)
        return 1;
      return 0;
    }

    private void RankResetTime()
    {
      // DayOfWeek runs from 0 for Sunday to 6 for Saturday, so Wednesday (3) gives 4 and Sunday
      // gives 7, which is shown as "D-day".
      int remainDay = 7 - (int)System.DateTime.Now.DayOfWeek;
      // Today's midnight plus 27 hours is 03:00 tomorrow; the remaining span is wrapped as
      // DateTime ticks so it can be formatted. At 22:30 it shows "04:30".
      System.DateTime remainTimeDate = new System.DateTime((System.DateTime.Today.AddHours(27) - System.DateTime.Now).Ticks);
      dDayLabel.text = remainDay == 7 ? "D-day" : string.Format("{0}d", remainDay);
      timeLabel.text = remainTimeDate.ToString("HH:mm");
    }
  }
}
