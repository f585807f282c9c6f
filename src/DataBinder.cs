/// <summary>
/// The naming rule that binds a view's objects to the scripts that look them up: an object is
/// named "KIND.Name", where KIND says which component it carries ("LABEL.CrewName" holds a UILabel,
/// "SCROLL.BattleList" a UIScrollView, "NODE.Battle" a row template). Files alias the kinds as
/// L (using L = DataBinder.LO.Q).
/// </summary>
public static class DataBinder
{
    /// <summary>
    /// Lookup of view objects by name.
    /// </summary>
    public static class LO
    {
        /// <summary>
        /// The kinds, as the first part of an object's name.
        /// </summary>
        public static class Q
        {
            public const string LABEL = "LABEL";
            public const string SPRITE = "SPRITE";
            public const string WIDGET = "WIDGET";
            public const string TEXTURE = "TEXTURE";
            public const string TOGGLE = "TOGGLE";
            public const string SCROLL = "SCROLL";
            public const string SCROLLBAR = "SCROLLBAR";
            public const string SLIDER = "SLIDER";
            public const string GRID = "GRID";
            public const string NODE = "NODE";
            public const string ICON = "ICON";
            public const string POPUP = "POPUP";
            public const string SUB = "SUB";
            public const string INPUT = "INPUT";
            public const string HOLDER = "HOLDER";
        }
    }
}
