namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ Notice

    /// <summary>
    /// The notices and event pages of the notice board, in the server's order.
    /// </summary>
    public class Notice : IBag<Instance.Notice>
    {
        public static Notice Inst;

        public Notice()
        {
            Inst = this;
        }
    }
}
