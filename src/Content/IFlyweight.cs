namespace RALNEZO.Content
{
    /// <summary>
    /// One row of a table, shared by every instance that points at it: ID is the row's key and
    /// IDNum the number at the key's end ("huv_012" gives 12; no number gives 0).
    /// </summary>
    public interface IFlyweight : IContent
    {
        string ID { get; }
        int IDNum { get; }
    }
}
