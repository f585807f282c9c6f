namespace RALNEZO
{
    /// <summary>
    /// The short booster that a perfect drift earns.
    /// </summary>
    public class InstantBooster : IBooster
    {
        protected override Define.BoosterType type
        {
            get { return Define.BoosterType.Instant; }
        }
    }
}
