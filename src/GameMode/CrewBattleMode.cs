/*
 * Crew battle game mode; its factory sets the type to CrewBattleMode and starts SlotNumber at -1.
 */
namespace RALNEZO.GameMode
{
    public class CrewBattleMode : IGameMode
    {
        CrewBattleMode()
        {
            Type = Define.IngameType.CrewBattleMode;
            SlotNumber = -1L;
        }

        public static CrewBattleMode Create()
        {
            return new CrewBattleMode();
        }

        public long SlotNumber { get; set; }
    }
}
