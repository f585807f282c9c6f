/*
 * On click, raises a manual pause that opens the pause screen, then raises a console event that
 * closes the console.
 */
namespace RALNEZO
{
    using System.Runtime;
    using UnityEngine;

    public class PauseButton : MonoBehaviour
    {
        public void OnClick()
        {
            PauseGame game = PauseGame.Instance();
            game.pauseType = Define.PauseAction.Open;
            game.manual = true;
            game.pause = true;
            game.Execute();
            ConsoleEvent event2 = ConsoleEvent.Instance();
            event2.consoleType = Define.ConsoleAction.Close;
            event2.Execute();
        }
    }
}
