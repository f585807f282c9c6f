/*
 * Builds a lobby button, clicks it through UICamera and checks that the click raises a
 * LobbyButtonEvent with the button's action and extra data and selects the button. It then checks
 * that the click fails and raises nothing once the button's collider is disabled.
 */
using RALNEZO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class NguiClickTests
    {
        class Catcher : EventManager.IHandler
        {
            public string seen;
            public void OnEvent(IEvent iEvent)
            {
                var evt = (LobbyButtonEvent)iEvent;
                // With AchieveOpen and 3 set on the button, this records "AchieveOpen:3", which
                // the first assertion expects.
                seen = evt.action + ":" + evt.extraData;
            }
        }

        [Fact]
        public void ClickOnALobbyButtonRaisesItsLobbyEvent()
        {
            EngineLoop.Reset();
            // The button is set up before it wakes, as the inspector would have it.
            var go = new GameObject("BT.Achieve");
            go.SetActive(false);
            go.AddComponent<BoxCollider>();
            var button = go.AddComponent<LobbyButton>();
            button.action = Define.LobbyAction.AchieveOpen;
            button.extraData = 3;
            go.SetActive(true);

            var catcher = new Catcher();
            LobbyButtonEvent.Register(catcher);
            try
            {
                Assert.True(UICamera.Click(go));
                Assert.Equal("AchieveOpen:3", catcher.seen);
                Assert.Same(go, UICamera.selectedObject);

                // With its collider off the button cannot be touched.
                catcher.seen = null;
                // Only the collider is disabled; the object stays active, so the failed click
                // comes from the collider alone.
                go.GetComponent<BoxCollider>().enabled = false;
                Assert.False(UICamera.Click(go));
                Assert.Null(catcher.seen);
            }
            finally
            {
                // Unregistering in finally keeps the catcher from staying registered for later
                // tests in the collection, even when an assertion throws.
                LobbyButtonEvent.Unregister(catcher);
            }
            Assert.Empty(EngineLoop.Exceptions);
        }
    }
}
