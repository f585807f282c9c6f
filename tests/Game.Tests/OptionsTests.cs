using RALNEZO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The options view, opened in the lobby by its option button: volume, quality and the contact mail.
    /// </summary>
    [Collection("Engine")]
    public class OptionsTests
    {
        /// <summary>The loaders and the sound manager the start creates, the lobby's UI root, and the options view opened by the lobby's button.</summary>
        static DCPanel OpenOptions()
        {
            EngineLoop.Reset();
            PlayerPrefs.DeleteAll();
            GameStartingInfo.quality = Define.Quality.High;
            LoadingCon.CREATE();
            MonoSingletonUndyingPassive<PopupPrefabLoader>.CREATE();
            MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();
            MonoSingletonUndyingPassive<SoundManager>.CREATE();
            new GameObject("LobbyUIRoot").AddComponent<LobbyUIRoot>();
            var optionButton = new GameObject("OptionButton");
            optionButton.SetActive(false);
            optionButton.AddComponent<LobbyButton>().action = Define.LobbyAction.OptionOpen;
            optionButton.SetActive(true);
            Assert.True(UICamera.Click(optionButton));
            Assert.True(EngineLoop.RunUntil(() => null != DCPanel.Current && DCPanel.Current.OpenDone, 30));
            return DCPanel.Current;
        }

        static GameObject Child(DCPanel panel, string path)
        {
            return panel.transform.Find(path).gameObject;
        }

        [Fact]
        public void SfxAtHalfHalvesAPlayedEffect()
        {
            DCPanel panel = OpenOptions();
            var effect = new GameObject("Effect").AddComponent<AudioSource>();
            effect.volume = 0.8f;
            SoundManager.Play(effect, SoundManager.Type.FX);
            Assert.Equal(0.8f, effect.volume, 3);

            Child(panel, "SFXSlider").GetComponent<UISlider>().value = 0.5f;
            Assert.True(UICamera.Click(Child(panel, "SFX")));

            Assert.Equal(0.4f, effect.volume, 3);
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("GameSetting.SFX", 1));
            Assert.Empty(EngineLoop.Exceptions);
            EngineLoop.Reset();
        }

        [Fact]
        public void LowQualityIsStored()
        {
            DCPanel panel = OpenOptions();

            Assert.True(UICamera.Click(Child(panel, "Quality/Low")));

            Assert.Equal("LOW", PlayerPrefs.GetString("GameQuality"));
            Assert.Equal(Define.Quality.Low, GameStartingInfo.quality);
            Assert.True(Child(panel, "Quality/Low/Mark").activeSelf);
            Assert.False(Child(panel, "Quality/High/Mark").activeSelf);
            GameStartingInfo.quality = Define.Quality.High;
            Assert.Empty(EngineLoop.Exceptions);
            EngineLoop.Reset();
        }

        [Fact]
        public void MailButtonOpensAMailtoAddress()
        {
            DCPanel panel = OpenOptions();

            Assert.True(UICamera.Click(Child(panel, "Mail")));

            Assert.Equal(new[] { "mailto:support@game.example" }, EngineLoop.OpenedUrls);
            Assert.Empty(EngineLoop.Exceptions);
            EngineLoop.Reset();
        }
    }
}
