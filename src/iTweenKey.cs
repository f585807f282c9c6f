namespace RALNEZO
{
    /// <summary>
    /// The keys of the argument tables that iTween reads.
    /// </summary>
    public static class iTweenKey
    {
        public const string name = "name";
        public const string from = "from";
        public const string to = "to";
        public const string time = "time";
        public const string delay = "delay";
        public const string onupdate = "onupdate";
        public const string amount = "amount";
        public const string islocal = "islocal";
        public const string y = "y";
    }
}
