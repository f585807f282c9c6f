/*
 * Declares an enum whose single value, Count, is zero.
 */
namespace RALNEZO
{
    public enum ABType
    {
        Count = 0,
    }
}
