/*
 * Base game mode holding the stage, a type that only subclasses set, and the mission; Clear drops
 * the stage.
 */
#region using


#endregion

namespace RALNEZO.GameMode
{
    public class IGameMode
    {
        public Content.Instance.IStage StageInst { get; set; }
        public Define.IngameType Type { get; protected set; }
        public Define.Quest MissionMode { get; set; }

        public virtual void Clear()
        {
            StageInst = null;
        }
    }
}
