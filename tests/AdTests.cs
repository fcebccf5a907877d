/*
 * Tests the game's ad and purchase flows against fakes whose next result each test chooses:
 * Tapsell.nextAnswer picks what the next ad request returns and Dokan.PayNextPurchase sets what
 * the next purchase pays. Each test plays commands through GameTest's Start, Run and Restart and
 * then checks panels, state texts, PlayerPrefs and the coin balance. Those fake settings are
 * static, so this class re-implements IDisposable to put them back before GameTest's own cleanup
 * runs.
 */
using System;
using System.Linq;
using DokanSDK;
using TapsellSDK;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AdTests : GameTest, IDisposable
    {
        /// <summary>
        /// Expected state texts that several cases below compare against exactly.
        /// </summary>
        const string Ready = ".ﺪﯿﻧﺰﺑ ﺍﺭ ﻎﯿﻠﺒﺗ ﻥﺪﯾﺩ ،ﺪﺷ ﻩﺩﺎﻣﺁ ﻎﯿﻠﺒﺗ", NoNetwork = "!ﺪﯿﻨﮐ ﮏﭼ ﺍﺭ ﺩﻮﺧ ﺖﻧﺮﺘﻨﯾﺍ ﺎﻔﻄﻟ";

        /// <summary>
        /// AdTests lists IDisposable again, so xUnit calls this method; it resets the static fakes
        /// to an Ad answer and PayNextPurchase(0), then runs GameTest.Dispose for PlayerLoop and
        /// the data folder.
        /// </summary>
        void IDisposable.Dispose()
        {
            Tapsell.nextAnswer = Tapsell.Answer.Ad;
            Dokan.PayNextPurchase(0);
            Dispose();
        }

        [Fact]
        public void UpgradeAdUnlocksTheSportUpgradeForGood()
        {
            // Opening the panel and requesting with the default Ad answer leaves the Ready text
            // and the ShowAD button visible.
            Start("UpgradeAdPanel.SetActive true", "TapsellUpgradeUnlock.RequestAd");
            TapsellUpgradeUnlock upgrade = Find<TapsellUpgradeUnlock>();
            Assert.Equal(Ready, upgrade.state.text);
            Assert.True(upgrade.ShowAD.activeSelf);
            Run("TapsellUpgradeUnlock.ShowAd", "wait 0.1");
            // The 0.1 s wait lets the reward callback run; the test expects sporti to be saved as
            // 3.
            Assert.Equal(3, PlayerPrefs.GetInt("sporti"));
            // Restart reloads prefs from their file, so unlocksporti only hides unlockBtn and
            // shows the suspension and colour buttons if the unlock was saved.
            Restart();
            unlocksporti sporti = Find<unlocksporti>();
            Assert.False(sporti.unlockBtn.activeSelf);
            Assert.True(sporti.suspenBtn.activeSelf && sporti.ColorBtn.activeSelf);
        }

        [Fact]
        public void FailedRequestsRestoreTheButtons()
        {
            Start("UpgradeAdPanel.SetActive true");
            TapsellUpgradeUnlock upgrade = Find<TapsellUpgradeUnlock>();
            var cases = new[] { (Tapsell.Answer.NoAd, "!ﺩﺭﺍﺪﻧ ﺩﻮﺟﻭ ﻎﯿﻠﺒﺗ"), (Tapsell.Answer.NoNetwork, NoNetwork),
                (Tapsell.Answer.Expiring, "!ﺖﺳﺍ ﻩﺪﺷ ﯽﻀﻘﻨﻣ ﻎﯿﻠﺒﺗ"), (Tapsell.Answer.Error, Ready) };
            foreach (var (answer, text) in cases)
            {
                // The first request uses the answer left from the previous pass (Ad on the first
                // pass), then the chosen failure is queued and requested, so each case starts from
                // a panel that had a ready ad.
                Run("TapsellUpgradeUnlock.RequestAd");
                Tapsell.nextAnswer = answer;
                Run("TapsellUpgradeUnlock.RequestAd");
                // The Error answer is expected to leave the Ready text rather than a message of
                // its own.
                Assert.Equal(text, upgrade.state.text);
                Assert.True(upgrade.ReqAd.activeSelf);
                Assert.False(upgrade.ShowAD.activeSelf || upgrade.Loading.activeSelf);
            }
        }

        [Fact]
        public void FuelAdRefillsAnEmptyTank()
        {
            // A near-empty tank (0.1) driven for a second runs out, which opens ADpanel; Fuel is
            // expected to rise from 2 to 3 by then.
            PlayerPrefs.SetInt("Fuel", 2);
            PlayerPrefs.SetFloat("Fuelvalue", 0.1f);
            Start(Level(0, "drive 20", "wait 1"));
            FuelSystem fuel = Find<FuelSystem>();
            Assert.True(fuel.ADpanel.activeSelf);
            Assert.Equal(3, PlayerPrefs.GetInt("Fuel"));
            // Stopping the car and watching the NitroTapsell ad fills the tank to 100, saves that
            // to Fuelvalue and closes the panel.
            Run("drive 0", "NitroTapsell.RequestAd", "NitroTapsell.ShowAd", "wait 0.1");
            Assert.Equal(100, fuel.FuelValue);
            Assert.Equal(100, PlayerPrefs.GetFloat("Fuelvalue"));
            Assert.False(fuel.ADpanel.activeSelf);
            Assert.Equal(2, PlayerPrefs.GetInt("FuelReward"));
        }

        [Fact]
        public void EachRewardReachesTheAdThatWasShown()
        {
            // Two ads on different handlers are watched in turn; each must pay only its own
            // reward.
            PlayerPrefs.SetInt("Fuel", 3);
            Start(Level(0, "NitroTapsell.RequestAd", "NitroTapsell.ShowAd", "wait 0.2"));
            Assert.Equal(100, Find<FuelSystem>().FuelValue);
            Restart(Level(19, "hit", "wait 0.1", "click RepairButton"));
            int coins = Coins, reward = Find<LevelManager>().levelReward[19];
            Run("TapsellVideo2.ReqVideoAd true", "wait 0.2");
            // The repair panel is open, yet TapsellVideo2 pays a third of level 19's reward and
            // does not repair the car; reward / 3 is integer division, so a reward of 100 would
            // add 33.
            Assert.Equal(coins + reward / 3, Coins);
            Assert.False(Find<CarRepairSystem>().Currentcar.repaired);
        }

        [Fact]
        public void RepairAdRepairsTheCar()
        {
            Start(Level(0, "hit", "wait 0.1", "click RepairButton"));
            CarRepairSystem repair = Find<CarRepairSystem>();
            Assert.False(repair.Currentcar.repaired);
            Run("TapsellVideo3.ReqVideoAd true", "wait 0.1");
            Assert.True(repair.Currentcar.repaired);
            Assert.False(repair.RepairPanel.activeSelf || repair.RepiarBtn.activeSelf);
        }

        [Fact]
        public void LevelAdAddsAThirdAndPardonsACrash()
        {
            // A true request on TapsellVideo2 is expected to give 16 coins on level 0, show 66 in
            // RewardValue and close RewardAdMenu.
            Start(Level(0, "TapsellVideo2.ReqVideoAd true", "wait 0.1"));
            LevelManager manager = Find<LevelManager>();
            Assert.Equal(16, Coins);
            Assert.Equal("66", manager.RewardValue.text);
            Assert.False(manager.RewardAdMenu.activeSelf);
            // Two hits followed by a 0.1 s wait open FaildMenu.
            Run("hit", "hit", "wait 0.1");
            Assert.True(manager.FaildMenu.activeSelf);
            // A false request pardons the crash: LevelFaild clears, FaildMenu closes, RD stops
            // being kinematic and the colision pref goes back to 0.
            Run("TapsellVideo2.ReqVideoAd false", "wait 0.1");
            Assert.False(manager.LevelFaild || manager.FaildMenu.activeSelf || Find<GameplayManager>().RD.isKinematic);
            Assert.Equal(0, PlayerPrefs.GetInt("colision"));
            // Waiting 156 s after StartTimer on level 19 runs the timer out.
            Restart(Level(19, "LevelTimer.StartTimer", "wait 156"));
            Assert.True(Find<LevelManager>().TimeEnd);
            Run("TapsellVideo2.ReqVideoAd false", "wait 0.1");
            // The range leaves room for the 0.1 s that passes after the ad grants its time.
            Assert.InRange(Find<LevelTimer>().StartTime, 10.8f, 11f);
            Assert.False(Find<LevelManager>().FaildMenu.activeSelf || Find<GameplayManager>().RD.isKinematic);
        }

        [Fact]
        public void VideoAdErrorsAndInvalidIdsGrantNothing()
        {
            Start(Level(0));
            TapsellVideo2 video = Find<TapsellVideo2>();
            // Each failure must hide Loading again; the state text left afterwards is the one from
            // the last answer, NoNetwork.
            foreach (Tapsell.Answer answer in new[] { Tapsell.Answer.NoAd, Tapsell.Answer.Error, Tapsell.Answer.NoNetwork })
            {
                Tapsell.nextAnswer = answer;
                Run("TapsellVideo2.ReqVideoAd true", "wait 0.1");
                Assert.False(video.Loading.activeSelf);
            }
            Assert.Equal(NoNetwork, video.state.text);
            Assert.True(video.state.enabled);
            // The state text is turned off again within 3 s, and none of the failures paid coins.
            Run("wait 3");
            Assert.False(video.state.enabled);
            Assert.Equal(0, Coins);
            // An Expiring answer still plays and pays the 16 coins.
            Tapsell.nextAnswer = Tapsell.Answer.Expiring;
            Run("TapsellVideo2.ReqVideoAd true", "wait 0.1");
            Assert.Equal(16, Coins);
            // TapsellVideo2.ad.adId is the id of the ad just shown; validating it a second time,
            // or a made-up id, must add nothing.
            Run("TapsellVideo2.validateSuggestion " + TapsellVideo2.ad.adId, "TapsellVideo2.validateSuggestion ad-0", "wait 0.1");
            Assert.Equal(16, Coins);
        }

        [Fact]
        public void WinningALevelShowsANativeBanner()
        {
            // Entering the four corners in order wins level 0, which opens the native panel with a
            // title made from the zone id.
            Start(Level(0, "enter Level0Corner1", "enter Level0Corner2", "enter Level0Corner3", "enter Level0Corner4"));
            TapsellNative2 native = Find<TapsellNative2>();
            Assert.True(native.panel.activeSelf);
            Assert.Equal("Sponsored (YOUR_TAPSELL_NATIVE_ZONE_ID)", native.title.text);
        }

        [Fact]
        public void NativeBannersThatFailStayHidden()
        {
            // With NoNetwork queued before the start, the tv-zone banner is neither ready nor
            // returned.
            Tapsell.nextAnswer = Tapsell.Answer.NoNetwork;
            Start();
            Assert.False(AdManager.IsNativeBannerAdReady("tv-zone"));
            Assert.Null(AdManager.GetNativeBanner("tv-zone"));
            Run(Level(0));
            TapsellNative2 native = Find<TapsellNative2>();
            foreach (Tapsell.Answer answer in new[] { Tapsell.Answer.NoAd, Tapsell.Answer.NoNetwork, Tapsell.Answer.Error })
            {
                // Same pattern as the upgrade panel: one normal load, then the queued failure,
                // which must keep the panel hidden.
                Run("TapsellNative2.NativeLoad");
                Tapsell.nextAnswer = answer;
                Run("TapsellNative2.NativeLoad");
                Assert.False(native.panel.activeSelf);
            }
        }

        [Fact]
        public void AdManagerShowsZoneAdsAndKeepsBanners()
        {
            Start();
            string[] zones = { "freeCoin-zone", "trainingMode-zone", "buy-zone", "keyboard-zone", "upload-zone" };
            Assert.All(zones, z => Assert.True(AdManager.IsReady(z)));
            Assert.True(AdManager.IsNativeBannerAdReady("tv-zone"));
            TapsellAdFinishedResult result = null;
            bool readyInCallback = true, unknownCalled = false;
            // The callback reads IsReady while it runs, to show that the zone's ad is used up at
            // that moment.
            AdManager.ShowAd("buy-zone", r => { result = r; readyInCallback = AdManager.IsReady("buy-zone"); });
            Run("wait 0.1");
            Assert.True(result.zoneId == "buy-zone" && result.rewarded);
            Assert.False(readyInCallback);
            // After the wait the buy-zone ad is ready again.
            Assert.True(AdManager.IsReady("buy-zone"));
            // A zone that was never set up gets no callback within the 0.1 s wait.
            AdManager.ShowAd("no-zone", r => unknownCalled = true);
            Run("wait 0.1");
            Assert.False(unknownCalled);
            // Removing the banner makes it not ready, yet GetNativeBanner still returns a banner
            // titled after the zone.
            AdManager.RemoveNativeBanner("tv-zone");
            Assert.False(AdManager.IsNativeBannerAdReady("tv-zone"));
            Assert.Equal("Sponsored (tv-zone)", AdManager.GetNativeBanner("tv-zone").title);
        }

        [Fact]
        public void UnpaidPurchaseShowsTheCancelMessage()
        {
            // No payment is queued, so the purchase gives the cancel text, which is hidden after 2
            // s, and adds no coins.
            Start("TestDokan.Purchase");
            TestDokan shop = Find<TestDokan>();
            Assert.Equal("!ﺪﺷ ﻮﻐﻟ ﺪﯾﺮﺧ ﺕﺎﯿﻠﻤﻋ", shop.State.text);
            Run("wait 2");
            Assert.False(shop.State.gameObject.activeSelf);
            Assert.Equal(0, Coins);
        }

        [Fact]
        public void PaidPurchaseAddsItsPriceUnlessTheOrderFailsItsCheck()
        {
            Start();
            TestDokan shop = Find<TestDokan>();
            // A paid 300 adds 300 coins, shows the amount in the state text and updates CoinText.
            Dokan.PayNextPurchase(300);
            Run("TestDokan.Purchase");
            Assert.Equal("!ﺪﺷ ﻪﻓﺎﺿﺍ ﻪﮑﺳ 300ﺭﺍﺪﻘﻣ ", shop.State.text);
            Assert.Equal(300, Coins);
            Assert.Equal("300", Text("CoinText"));
            // The false argument makes the order fail its check: the error text shows and the
            // balance stays 300.
            Dokan.PayNextPurchase(300, false);
            Run("TestDokan.Purchase");
            Assert.Equal("!ﺪﯾﺮﺧ ﻡﺎﮕﻨﻫ ﺭﺩ ﺎﻄﺧ", shop.State.text);
            Assert.Equal(300, Coins);
        }
    }
}
