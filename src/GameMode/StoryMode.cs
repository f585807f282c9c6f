#region using

using System.Collections.Generic;

#endregion

namespace RALNEZO.GameMode
{
    /// <summary>
    /// A normal or event stage: the stage, the usable items the player took in (by item id) and the
    /// race buddy's GID (0 for none).
    /// </summary>
    public class StoryMode : IGameMode
    {
        List<string> usableItems;

        StoryMode()
        {
            Type = Define.IngameType.StoryMode;
            usableItems = new List<string>();
        }

        public static StoryMode Create()
        {
            return new StoryMode();
        }

        public long RaceBuddy { get; set; }

        public IList<string> UsableItems
        {
            get { return usableItems.AsReadOnly(); }
        }

        public void AddUsableItem(string itemId)
        {
            usableItems.Add(itemId);
        }

        public override void Clear()
        {
            base.Clear();
            usableItems.Clear();
            RaceBuddy = 0;
        }
    }
}
