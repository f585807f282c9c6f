namespace RALNEZO.Content.Instance
{
    //************************************************************ IStage

    /// <summary>
    /// A stage the player can enter: a NormalStage from the stage table or an EventStage from the
    /// server's event list. Content.Helper.StageHelper reads either kind.
    /// </summary>
    public abstract class IStage : IInstance
    {
        public bool isEventStage;

        public abstract bool IsPlayedNever();
        public abstract bool IsLocked();
        public abstract long ToServerState(Define.StageState state);
        public abstract Define.StageState ToClientState(long state);
    }
}
