/*
 * PvP game mode that collects rival accounts through AddRival and orders them in place with
 * SortRival, while callers read them only through a read-only view. Instances come only from
 * Create, which sets the PvP type.
 */
using RALNEZO.Content.Instance;
using static RALNEZO.Content.Instance.Rank;
#region using

using System.Collections.Generic;

#endregion

namespace RALNEZO.GameMode
{
    public class PVPMode : IGameMode
    {
        List<Account> rivals;

        PVPMode()
        {
            Type = Define.IngameType.PvpMode;
            rivals = new List<Account>();
        }

        public static PVPMode Create()
        {
            return new PVPMode();
        }

        /// <summary>
        /// The view wraps the live list, so later AddRival or SortRival calls show through a view
        /// that was already handed out.
        /// </summary>
        public IList<Account> Rivals
        {
            get { return rivals.AsReadOnly(); }
        }

        /// <summary>
        /// Only the stage is reset; the rivals list keeps its entries.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
        }

        public void AddRival(Account rival)
        {
            rivals.Add(rival);
        }

        public void SortRival()
        {
            rivals.Sort(Sort);
        }

        /// <summary>
        /// Orders by PvP rank ascending, then stage-score rank ascending, then vehicle level and
        /// character level descending, with GID ascending as the last tie-break. Example: with
        /// equal ranks and vehicle levels 10 and 7, the level-10 account comes first.
        /// </summary>
        private int Sort(Account a, Account b)
        {
            if (a.rank.stock.pvpScore.rank < b.rank.stock.pvpScore.rank)
                return -1;
            if (a.rank.stock.pvpScore.rank > b.rank.stock.pvpScore.rank)
                return 1;
            // stage
            if (a.rank.stock.normalScore.rank < b.rank.stock.normalScore.rank)
                return -1;
            if (a.rank.stock.normalScore.rank > b.rank.stock.normalScore.rank)
                return 1;
            // level
            if (a.vehicle.stock.level < b.vehicle.stock.level)
                return 1;
            if (a.vehicle.stock.level > b.vehicle.stock.level)
                return -1;
            if (a.character.stock.level < b.character.stock.level)
                return 1;
            if (a.character.stock.level > b.character.stock.level)
                return -1;

            // GID
            if (a.GID < b.GID)
                return -1;
            if (a.GID > b.GID)
                return 1;

            return 0;
        }
    }//end of class PVPMode
}
