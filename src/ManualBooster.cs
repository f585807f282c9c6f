namespace RALNEZO
{
    /// <summary>
    /// The booster the player fires from a full gauge; it empties the gauge as it starts.
    /// </summary>
    public class ManualBooster : IBooster
    {
        protected override Define.BoosterType type
        {
            get { return Define.BoosterType.Manual; }
        }

        protected override void OnStart(PlayerStock stock)
        {
            stock.CurBooster = 0f;
        }
    }
}
