// Most screens and events name this type without a namespace, from inside RALNEZO.
global using IContent = RALNEZO.Content.IContent;

namespace RALNEZO.Content
{
    /// <summary>
    /// What screens, events and abilities hand around: a table entry (IFlyweight) or a piece of the
    /// player's live state (Instance.IInstance). Callers tell the kinds apart with is/as.
    /// </summary>
    public interface IContent
    {
    }
}
