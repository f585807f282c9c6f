namespace RALNEZO.Content.Flyweight.Localize
{
    /// <summary>
    /// The localize table as Flyweight.Localize.POOL: the calls go to the LocalizePool.
    /// </summary>
    public static class POOL
    {
        public static Instance.Localize Create(string key)
        {
            return TableLoaderSingle<LocalizePool>.INST.Create(key);
        }

        public static Text Get(string key)
        {
            return TableLoaderSingle<LocalizePool>.INST.Get(key);
        }
    }
}
