namespace RALNEZO
{
    /// <summary>
    /// The booster of a usable in-race item.
    /// </summary>
    public class ItemBooster : IBooster
    {
        protected override Define.BoosterType type
        {
            get { return Define.BoosterType.UsableItem; }
        }
    }
}
