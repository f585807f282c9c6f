/*
 * Popup style bound to the Channel content kind, adding no behavior of its own.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO
{
    public class PopupChannel : DCPopupStyle
    {
        public override Define.Contents Content { get { return Define.Contents.Channel; } }
    }
}
