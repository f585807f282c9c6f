namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ Stranger

    /// <summary>
    /// Players who are not friends: the list the server suggests (FindNicknameRes with many
    /// matches), the one user a search found, and the one being viewed.
    /// </summary>
    public class Stranger : IBag<OtherAccount>
    {
        public static Stranger Inst;

        /// <summary>
        /// The single match of the last nickname search, or null.
        /// </summary>
        public OtherAccount searched;
        /// <summary>
        /// The player whose info is being viewed.
        /// </summary>
        public OtherAccount instant;

        /// <summary>
        /// Seconds the list is kept before the server is asked for a new one.
        /// </summary>
        public float UpdateIntervalSec = 60f;

        public Stranger()
        {
            Inst = this;
        }

        /// <summary>
        /// Adds an account, or replaces the one with the same user number.
        /// </summary>
        public override void Add(OtherAccount account)
        {
            Remove(account.stock.GID);
            base.Add(account);
        }

        /// <summary>
        /// A listed stranger, the searched one or the viewed one with that user number.
        /// </summary>
        public OtherAccount Get(long gid)
        {
            OtherAccount account = Find(a => a.stock.GID == gid);
            if (null == account && null != searched && searched.stock.GID == gid)
                account = searched;
            if (null == account && null != instant && instant.stock.GID == gid)
                account = instant;
            return account;
        }

        public void Remove(long gid)
        {
            RemoveAll(account => account.stock.GID == gid);
        }

        /// <summary>
        /// One listed stranger at random, or null when there is none.
        /// </summary>
        public OtherAccount GetRandom()
        {
            if (0 == list.Count)
                return null;

            return list[UnityEngine.Random.Range(0, list.Count)];
        }
    }
}
