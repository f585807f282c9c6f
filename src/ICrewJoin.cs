/*
 * Serves as the base for crew join UI pieces. Init stores which UIType the piece is and then calls
 * the overridable _OnInit, so subclasses can already read Type during their setup.
 */
using UnityEngine;
using RALNEZO;

public class ICrewJoin : ICrewUI
{
    public enum UIType
    {
        CrewNode = 0,
        SearchCrewWidget,
        SearchCrewButton,
        OpenCreateCrewPopup,
        CreateCrewPopup,
        CreateCrewButton,
    }

    protected UIType Type
    {
        get;
        private set;
    }

    public void Init(UIType type)
    {
        Type = type;

        _OnInit();
    }

    protected virtual void _OnInit()
    {
    }
}
