using System;
using System.IO;
using System.Linq;
using FMod;
using Play;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    public class AdsTests : GameTest
    {
        const string TapAside = "tap 200 1600";


        [Fact]
        public void AWatchedAdAddsAnAdCoinAndShortCoinsOfferPricedPacksWhosePurchaseIsRefused()
        {
            var session = Start();
            Assert.True(session.Click("WatchAdForAdCoin"));
            Assert.Equal(1, Data.AdCoins);

            session.Click("Bloodtrail");
            var screen = Show(session);
            Assert.Contains("AdCoinsCost: You need 50 ad coins", screen);
            Assert.Contains("BuyMorePrice_2: 4.99 USD", screen);
            Assert.Contains("AdCoinsPack_3: 300 ad coins", screen);
            Assert.True(session.Click("BuyMoreAdCoin_1"));
            Assert.Equal(1, Data.AdCoins);
            Assert.False(Data.PurchasedBloodtrail);

            // Only a test's own call lets the next purchase through; it pays the pack that the store shows.
            Store.SucceedNextPurchase();
            session.Click("BuyAdCoins_2");
            Assert.Equal(121, Data.AdCoins);
            session.Click("BuyAdCoins_2");
            Assert.Equal(121, Data.AdCoins);
        }

        [Fact]
        public void TheBloodtrailIsBoughtForAdCoinsSwitchesAndShowsOnHits()
        {
            var session = Start();
            Data.AddAdCoins(60);
            session.Click("Bloodtrail");
            session.Click("CancelSpending");
            Assert.Equal(60, Data.AdCoins);
            Assert.False(Data.PurchasedBloodtrail);

            session.Click("Bloodtrail");
            session.Click("SpendAdCoin");
            Assert.Equal(10, Data.AdCoins);
            Assert.True(Data.PurchasedBloodtrail && Data.EnableBloodtrail);
            Assert.Contains("BloodtrailState: On", Show(session));
            session.Click("SwitchBloodtrail");
            Assert.False(Data.EnableBloodtrail);
            Assert.Contains("BloodtrailState: Off", Show(session));
            session.Click("SwitchBloodtrail");
            session.Click("CloseBloodtrailSetting");

            Inspector.Set(UnityEngine.Object.FindObjectsOfType<StickmanBloodtrailSpawnController>().Single(), new { chance = 1f });
            session.Wait(3f);
            session.Command(TapAside, TextWriter.Null);
            session.Wait(1f);
            var stickman = Entry.Instance.stickmanMan.CurrentStickman;
            Assert.Single(stickman.GetComponentsInChildren<SpriteRenderer>(), r => r.name == "Bloodtrail(Clone)");
        }

        [Fact]
        public void AHoldLevelBoughtForAdCoinsThrowsWhileThePressIsHeld()
        {
            var session = Start();
            int throws = 0;
            BrickThrower.OnThrowThisFrame += () => throws++;
            session.Command("hold 200 1600 2", TextWriter.Null);
            Assert.Equal(1, throws);

            Data.AddAdCoins(100);
            session.Click("BuyHold");
            session.Click("SpendAdCoin");
            Assert.Equal(0, Data.HoldLevel);
            Assert.Equal(100 - Entry.Instance.gameBalance.holdPrices[0], Data.AdCoins);
            Assert.Contains("HoldLevel: Lvl 0", Show(session));

            throws = 0;
            session.Command("hold 200 1600 2", TextWriter.Null);
            Assert.InRange(throws, 4, 6);
        }

        [Fact]
        public void ANewStickmanInTheLevelRangeBringsAMutedInterstitialThenItsCoinsPopupPays()
        {
            var session = Start();
            Data.AddExp(Entry.Instance.gameBalance.GetLevelMaxExp(0) + Entry.Instance.gameBalance.GetLevelMaxExp(1));
            session.Wait(0.5f);
            Assert.Equal(2, Data.PlayerLevel);
            float mutedMusic = -1f;
            InterstitialAds.OnShowAds += () => mutedMusic = SL.SoundManager.MusicVolumeScale;

            Entry.Instance.stickmanMan.KillNow();
            session.Wait(3f);

            Assert.Equal(0f, mutedMusic);
            Assert.Equal(1f, SL.SoundManager.MusicVolumeScale);
            Assert.False(Entry.Instance.showingFullAdsTracker.IsShowingFullAds);
            Assert.NotEqual(DateTime.MinValue, Entry.Instance.showingFullAdsTracker.LastTimeCloseFullAds);
            double coins = Data.Coins;
            Assert.True(session.Click("GetInterAdsCoins"));
            Assert.True(Data.Coins >= coins + Entry.Instance.gameBalance.interAdsRewardMin);
            Assert.False(session.Click("GetInterAdsCoins"));

            // With every weapon unlocked there is no reward: the wheel's interstitial brings no popup, and the spin ends.
            for (int i = Data.BallsCount; i < 27; i++) Data.UnlockBall(i);
            session.Click("LuckyWheel");
            session.Click("Spin");
            session.Wait(4f);
            Assert.False(session.Click("GetInterAdsCoins"));
            Assert.False(LuckyWheelSpinner.IsSpinning);
        }

        [Fact]
        public void NoAdsPacksShowPricesAndBonusesAndOnceBoughtHideThemselvesAndTheAds()
        {
            var session = Start();
            var screen = Show(session);
            Assert.Contains("RemoveAdsPrice_3: 11.99 USD", screen);
            Assert.Contains("NoAdsBonus_2: +", screen);
            Assert.Contains(Banners(), b => b.gameObject.activeInHierarchy);
            session.Click("BuyRemoveAds_0");
            Assert.True(Ads.EnableInterAndBanner);

            Store.SucceedNextPurchase();
            session.Click("BuyRemoveAds_0");
            Assert.False(Ads.EnableInterAndBanner);
            session.Command("quit", TextWriter.Null);
            session = Restart();
            Assert.False(session.Click("BuyRemoveAds_1"));
            Assert.DoesNotContain(Banners(), b => b.gameObject.activeInHierarchy);
        }

        static AppodealBanner[] Banners() => UnityEngine.Object.FindObjectsOfType<AppodealBanner>();

        [Fact]
        public void ThePromotionButtonShowsOnlyForAnUntakenPromotionAndGivesItsAdCoinsOnce()
        {
            var session = Start();
            Assert.False(session.Click("PromotionAdCoins"));

            PromotionManager.State = PromotionManager.PromotionState.NotTaken;
            session.Command("quit", TextWriter.Null);
            session = Restart();
            Assert.True(session.Click("PromotionAdCoins"));
            Assert.Contains("RewardAdCoins: +20", Show(session));
            session.Click("GetRewardAdCoins");
            Assert.Equal(20, Data.AdCoins);
            Assert.Equal(PromotionManager.PromotionState.Taken, PromotionManager.State);
            Assert.False(session.Click("PromotionAdCoins"));
        }

        [Fact]
        public void AnalyticsEventsAreLoggedAndWatchedAdsReachTheTutorialAndEngagedMilestonesOnce()
        {
            var session = Start();
            session.Click("WatchRewardedVideo");
            for (int i = 0; i < 9; i++) session.Click("WatchAdForAdCoin");
            session.Click("WatchAdForAdCoin");
            for (int i = 0; i < 6; i++) session.Command(TapAside, TextWriter.Null);
            session.Wait(0.5f);
            Assert.True(UnityEngine.Object.FindObjectsOfType<CanvasGroup>().Single().alpha < 0.5f);

            var lines = Log.ToString().Split('\n');
            Assert.Contains(lines, l => l.StartsWith("[Analytics] LoadingTime"));
            Assert.Contains(lines, l => l.StartsWith("[Analytics] WatchedRewardedVideo"));
            Assert.Equal(10, lines.Count(l => l.StartsWith("[Analytics] WatchAdForAdCoin")));
            Assert.Single(lines, l => l.StartsWith("[Analytics] CompleteTutorial"));
            Assert.Single(lines, l => l.Contains("EngagedEvent"));
        }
    }
}
