namespace RALNEZO.Content.Instance
{
    //************************************************************ Account

    /// <summary>
    /// A player: the local one (MyAccount) or another (OtherAccount), with the character and car
    /// in use and the rank the server reported.
    /// </summary>
    public abstract class Account : IInstance
    {
        protected string mFacebookID = string.Empty;
        protected Rank mRank;
        /// <summary>
        /// Only MyAccount creates one; it holds the abilities of the player in a race.
        /// </summary>
        protected RALNEZO.Ability.Container mAbility;

        private Character mCharacter;
        private Vehicle mVehicle;

        public abstract long GID { get; }
        public abstract string nickName { get; }

        public string FacebookID { get { return mFacebookID; } }

        public RALNEZO.Ability.Container ability { get { return mAbility; } }

        public Character character
        {
            get { return mCharacter; }
            set
            {
                mCharacter = value;
                Dirty();
            }
        }

        public Vehicle vehicle
        {
            get { return mVehicle; }
            set
            {
                mVehicle = value;
                Dirty();
            }
        }

        public Rank rank
        {
            get { return mRank; }
            set
            {
                mRank = value;
                Dirty();
            }
        }
    }
}
