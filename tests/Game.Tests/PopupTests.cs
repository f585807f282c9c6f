/*
 * Drives two popups the way a player would: it opens each one, checks what is shown, clicks its
 * yes button and steps the engine loop so the click is handled. Then it checks that the callback
 * ran once, that the popup is gone and that the loop recorded no exceptions. The channel test
 * creates the loading controller and both prefab loaders first, because the popup opens through
 * them.
 */
using System.Linq;
using RALNEZO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class PopupTests
    {
        [Fact]
        public void MessageBoxFirstButtonRunsItsCallbackOnce()
        {
            EngineLoop.Reset();
            int store = 0, quit = 0;
            // The count is taken before opening, so boxes left by earlier tests don't upset the
            // comparisons.
            int boxes = MessageBox.Count;

            // Two buttons, as GoogleLicenseChecker opens the licence answer.
            MessageBox.Open("DC_Mobile", "No licence", "Store", "Quit", () => store++, () => quit++, MessageBox.Type.Message);
            MessageBox box = Object.FindObjectOfType<MessageBox>();
            Assert.NotNull(box);
            Assert.Equal(boxes + 1, MessageBox.Count);
            Assert.Equal("Store", box.leftBtnText.text);
            Assert.True(box.yesButton.activeInHierarchy);

            Assert.True(UICamera.Click(box.yesButton));
            // The frames let the callback run and the box close before the counts are checked.
            EngineLoop.Step(3);

            Assert.Equal(1, store);
            Assert.Equal(0, quit);
            Assert.Equal(boxes, MessageBox.Count);
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void PopupOpensThroughTheLoaderAndHandsOverTheTypedChannel()
        {
            EngineLoop.Reset();
            LoadingCon.CREATE();
            MonoSingletonUndyingPassive<PopupPrefabLoader>.CREATE();
            MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();
            LobbyUIRoot lobby = LoginTests.LobbyRootAlone();
            // joined stays null unless the callback runs, so the "7" check shows it read the typed
            // channel through DCPopup.Inst.Get while the popup still existed.
            string joined = null;
            int calls = 0;

            // The lobby chat's channel button.
            DCPopup.Create(Define.Contents.Channel, () => { calls++; joined = DCPopup.Inst.Get; });
            // Shown: the loader opened it two frames after the view came up (depth 100 while shown).
            Assert.True(EngineLoop.RunUntil(() => null != DCPopup.Inst && 100 == DCPopup.Inst.Panel.depth, 30));

            DCPopup popup = DCPopup.Inst;
            Assert.Same(lobby.transform, popup.transform.parent);
            var shown = popup.GetComponentsInChildren<DCPopupStyle>(true).Where(s => s.gameObject.activeSelf).ToArray();
            Assert.Single(shown);
            Assert.IsType<PopupChannel>(shown[0]);

            shown[0].GetComponentInChildren<UIInput>().value = "7";
            Assert.True(UICamera.Click(popup.yesButton));
            EngineLoop.Step();

            Assert.Equal(1, calls);
            Assert.Equal("7", joined);
            Assert.Null(DCPopup.Inst);
            Assert.Empty(EngineLoop.Exceptions);
        }
    }
}
