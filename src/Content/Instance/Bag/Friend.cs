using System.Collections.Generic;

namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ Friend

    /// <summary>
    /// The friend list: friends (state 1), requests sent (2) and requests received (3).
    /// </summary>
    public class Friend : IBag<OtherAccount>
    {
        public static Friend Inst;

        /// <summary>
        /// Room for friends and sent requests; set from the user info (a base plus what was
        /// bought).
        /// </summary>
        public int Capacity;

        public Friend()
        {
            Inst = this;
        }

        public List<OtherAccount> BothFriendList { get { return list.FindAll(account => 1 == account.stock.state); } }
        public List<OtherAccount> SendReqsFriendList { get { return list.FindAll(account => 2 == account.stock.state); } }
        public List<OtherAccount> RecvReqsFriendList { get { return list.FindAll(account => 3 == account.stock.state); } }

        /// <summary>
        /// Room left for friends and sent requests, never below 0.
        /// </summary>
        public int EmptySpace
        {
            get
            {
                int used = list.FindAll(account => 1 == account.stock.state || 2 == account.stock.state).Count;
                return System.Math.Max(0, Capacity - used);
            }
        }

        /// <summary>
        /// Adds an account, or replaces the one with the same user number.
        /// </summary>
        public override void Add(OtherAccount account)
        {
            Remove(account.stock.GID);
            base.Add(account);
        }

        public OtherAccount Get(long gid)
        {
            return Find(account => account.stock.GID == gid);
        }

        public void Remove(long gid)
        {
            RemoveAll(account => account.stock.GID == gid);
        }

        /// <summary>
        /// A request accepted: the account becomes a friend.
        /// </summary>
        public void ChangeToFriend(long gid)
        {
            OtherAccount account = Get(gid);
            if (null == account)
                return;

            OtherAccount.Stock stock = account.stock;
            stock.state = Consts.FriendState.Both;
            account.stock = stock;
            Dirty();
        }
    }
}
