using System;
using RALNEZO;
using RALNEZO.InApp;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game's own Facebook login and store purchase code, against the SDK stand-ins: Facebook answers
    /// not logged in, the store answers unpaid.
    /// </summary>
    [Collection("Engine")]
    public class PluginJobsTests
    {
        [Fact]
        public void FacebookLoginButtonTakesTheFailedLoginPath()
        {
            EngineLoop.Reset();
            PlayerPrefs.DeleteAll();
            FacebookHelper helper = MonoSingletonUndyingPassive<FacebookHelper>.CREATE();
            var go = new GameObject("FacebookLoginButton");
            var button = go.AddComponent<UIFacebookLoginButton>();
            button.connectionState = go.AddComponent<UILabel>();
            EngineLoop.Step();
            Assert.Equal("Disconnected", button.connectionState.text);

            button.OnClick();
            // While the login runs the helper is busy and refuses other Facebook work.
            Assert.False(helper.Brag());

            EngineLoop.Step(10);
            // The failed login aborted: no id stored, the label unchanged, the busy lock freed.
            Assert.True(FB.IsInitialized);
            Assert.False(FB.IsLoggedIn);
            Assert.False(helper.HasLastUserId());
            Assert.Equal("Disconnected", button.connectionState.text);
            bool called = false;
            Assert.True(helper.LogIn(() => called = true));
            EngineLoop.Step(10);
            Assert.False(called);
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void UnpaidStorePurchaseLeavesTheCashAsItWas()
        {
            EngineLoop.Reset();
            PlayerPrefs.DeleteAll();
            var account = new RALNEZO.Content.Instance.MyAccount();
            account.stock.cash = 300;
            InAppHelper helper = MonoSingletonUndyingPassive<InAppHelper>.CREATE();
            EngineLoop.Step();

            // The server's settings: the licence key and the product list, as InAppHelper asks for them.
            Setting("google_license_key", "stand-in-licence-key");
            Setting("google_product_list", "cash_01 cash_02");
            Assert.True(EngineLoop.RunUntil(() => helper.IsInitialized(), 20));
            Assert.Equal(2, helper.GetProducts().Count);

            bool? paid = null;
            helper.Purchase("cash_01", ok => paid = ok);
            Assert.True(EngineLoop.RunUntil(() => paid.HasValue, 20));

            Assert.False(paid.Value);
            Assert.Equal(300, RALNEZO.Content.Instance.MyAccount.Inst.stock.cash);
            Assert.False(PlayerPrefs.HasKey("Local.IAP.Pending"));
            Assert.False(PlayerPrefs.HasKey("UserCash"));
            Assert.Empty(EngineLoop.Exceptions);
        }

        static void Setting(string tag, string value)
        {
            GetGMSettingRes res = GetGMSettingRes.Instance();
            res.tag = tag;
            res.value = value;
            res.Execute();
        }
    }
}
