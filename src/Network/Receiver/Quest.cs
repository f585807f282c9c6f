/*
 * Registers for no responses, and OnEvent takes no action on any event it receives.
 */
using RALNEZO.Content;

namespace RALNEZO.Network.Receiver
{
    public class Quest : MonoSingletonUndyingPassive<Quest>, EventManager.IHandler
    {
        private void Start()
        {
        }

        private void OnDestroy()
        {
        }

        public void OnEvent(IEvent iEvent)
        {
        }
    }
}
