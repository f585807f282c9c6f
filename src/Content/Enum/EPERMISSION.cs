namespace RALNEZO.Content.Enum
{
    /// <summary>
    /// A crew member's permission code, as the crew list orders members: the master first, then
    /// the captains. The same codes as Define.CrewGrade (a captain is a manager).
    /// </summary>
    public enum EPERMISSION : byte
    {
        E_CAPTAIN = 4,
        E_MASTER = 5,
    }
}
