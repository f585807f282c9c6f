namespace RALNEZO
{
    /// <summary>
    /// The booster of the SkidRush ability.
    /// </summary>
    public class SkidrushBooster : IBooster
    {
        protected override Define.BoosterType type
        {
            get { return Define.BoosterType.SkidRush; }
        }
    }
}
