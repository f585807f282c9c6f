/*
 * Serves as the base for crew activity UI pieces. Init stores which UIType the piece is and then
 * calls the overridable _OnInit, so subclasses can already read Type during their setup.
 */
using UnityEngine;
using RALNEZO;

public class ICrewActivity : ICrewUI
{
    public enum UIType
    {
        MemberWidget = 0,
        MemberNode,
        MemberViewButton,
        WaitJoinViewButton,

        NoticeWidget,

        BattleWidget,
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
