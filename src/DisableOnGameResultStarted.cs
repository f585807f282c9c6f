using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    ///     Disable the <see cref="GameObject" /> this component is attached to after the <see cref="GameResultStarted" />
    /// </summary>
    public class DisableOnGameResultStarted : MonoBehaviour, EventManager.IHandler
    {
        private void Start()
        {
            GameResultStarted.Register(this);
        }

        /// <summary>
        /// Pairs with the registration in Start so this handler does not stay registered after
        /// destruction.
        /// </summary>
        private void OnDestroy()
        {
            GameResultStarted.Unregister(this);
        }


        public void OnEvent(IEvent iEvent)
        {
            // Other event types are ignored.
            if (iEvent is GameResultStarted)
            {
                Hide();
            }
        }

        private void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
