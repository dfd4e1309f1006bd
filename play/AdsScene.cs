using System.Collections.Generic;
using FENRADEX.Core.Architecture;
using FMod;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>The main scene's ads: the rewarded video source and ad coins spent in place of an ad.</summary>
    public static class AdsScene
    {
        public static void Build(Entry entry, Transform hud)
        {
            Add<UnityRewardedAds>(Obj("UnityRewardedAds"));
            // The store comes first: the price texts ask it when they show.
            Add<Purchaser>(Obj("Purchaser"));

            // Ad coins: a popup asks before spending them, another offers packs when they are short.
            var popups = entry.popupManager.PopupRoot;
            var spendPopup = Obj("SpendAdCoinPopup", popups, false);
            var buyMorePopup = Obj("BuyMoreAdCoinPopup", popups, false);
            var adCoinReward = Add<AdCoinReward>(Obj("AdCoinReward"), new {
                spendPopup, buyMorePopup,
                spendingPrompt = Formatted(spendPopup.transform, "SpendingAdCoins", "Spend {0} ad coins?"),
                currentAdCoinPrompt = Formatted(spendPopup.transform, "CurrentAdCoins", "You have {0}"),
                costPrompt = Formatted(buyMorePopup.transform, "AdCoinsCost", "You need {0} ad coins"),
            });
            Button(spendPopup.transform, "SpendAdCoin", adCoinReward.SpendAdCoin);
            Button(spendPopup.transform, "CancelSpending", adCoinReward.CancelSpending);
            Button(buyMorePopup.transform, "BuyMoreAdCoin_1", adCoinReward.BuyMoreAdCoin_1);
            Button(buyMorePopup.transform, "BuyMoreAdCoin_2", adCoinReward.BuyMoreAdCoin_2);
            Button(buyMorePopup.transform, "BuyMoreAdCoin_3", adCoinReward.BuyMoreAdCoin_3);
            Button(buyMorePopup.transform, "CloseBuyMore", () => buyMorePopup.SetActive(false));
            Price(buyMorePopup.transform, "BuyMorePrice_1", GameConst.IAPAdCoin_1);
            Price(buyMorePopup.transform, "BuyMorePrice_2", GameConst.IAPAdCoin_2);
            Price(buyMorePopup.transform, "BuyMorePrice_3", GameConst.IAPAdCoin_3);
            entry.adCoinReward = adCoinReward;

            // Ad coins given by a popup (promotion), and one coin for each monetizable video watched.
            var rewardPopup = Obj("RewardAdCoinPopup", popups, false);
            entry.rewardAdCoinPopup = Add<RewardAdCoinPopup>(rewardPopup, new {
                amountText = Label(rewardPopup.transform, "RewardAdCoins"), descriptionText = Label(rewardPopup.transform, "RewardDescription"),
            });
            Button(rewardPopup.transform, "GetRewardAdCoins", entry.rewardAdCoinPopup.CloseAndGetIt);
            AddAdCoinByAdsButtonController byAds = null;
            var watchAd = Button(hud, "WatchAdForAdCoin", () => byAds.ShowAd());
            byAds = Add<AddAdCoinByAdsButtonController>(watchAd.gameObject, new {
                onAvailable = Interactable(watchAd, true), onNotAvailable = Interactable(watchAd, false),
            });
            Add<AdCoinAdder>(watchAd.gameObject);
            Add<AdCoinAvailabilityDisplayer>(Obj("AdCoinAvailability", hud), new { indicator = Obj("AdCoinIndicator", hud) });
            Add<AddAdCoinEffect>(Obj("AddAdCoinEffect", hud), new { text = Formatted(hud, "AddedAdCoins", "+{0}"), effectDelegate = new UnityEvent() });

            // A plain rewarded video offered on the HUD; watching it to the end is logged.
            UnityRewardedAdsLauncher launcher = null;
            var watchVideo = Button(hud, "WatchRewardedVideo", () => launcher.TryShowAds());
            var watched = Add<AnalyticsLogger>(watchVideo.gameObject, new { eventName = "WatchedRewardedVideo", valueToSum = 1f });
            launcher = Add<UnityRewardedAdsLauncher>(watchVideo.gameObject, new {
                onCompleted = Dispatcher(Listen(watched.LogEvent)),
                onSkipped = new OrderedEventDispatcher(),
            });
            Add<UnityRewardedAdsButton>(watchVideo.gameObject, new {
                setAvailableState = Interactable(watchVideo, true), setUnavailableState = Interactable(watchVideo, false),
            });

            // Interstitials, banner and MREC from Appodeal; full ads are tracked and mute the sound.
            var appodeal = Obj("Appodeal");
            Add<AppodealInterstitial>(appodeal);
            Add<AppodealMREC>(appodeal);
            Add<InterstitialAdsLauncher>(appodeal);
            var adsPanel = Obj("AdsPanel", hud);
            Add<AppodealBanner>(adsPanel);
            Add<AdsPanelHidder>(Obj("AdsPanelHidder"), new { targetObject = adsPanel });
            entry.showingFullAdsTracker = Add<ShowingFullAdsTracker>(Obj("ShowingFullAdsTracker"));
            Add<MuteAudioOnFullAds>(Obj("MuteAudioOnFullAds"));

            // Coins paid after an interstitial closes.
            var interPopup = Obj("InterAdsRewardPopup", popups, false);
            var interReward = Add<InterAdsRewardController>(Obj("InterAdsRewardController"), new {
                popupObject = interPopup, coinsValueText = Label(interPopup.transform, "InterAdsCoins"),
            });
            Button(interPopup.transform, "GetInterAdsCoins", () => { interReward.AddCoins(); interPopup.SetActive(false); interReward.OnClose(); });
            entry.interAdsRewardController = interReward;

            // Analytics: the game's events, ads left open, engaged and tutorial milestones; the HUD fades while tapping fast.
            var analytics = Obj("Analytics");
            Add<MyAnalytics>(analytics);
            Add<BrokenAdsLogger>(analytics);
            Add<EngagedEventLogger>(analytics);
            Add<TutorialEventLogger>(analytics);
            Add<TapEngagementTracker>(analytics);
            Add<HideOnTapController>(hud.gameObject, new { canvasGroup = Add<CanvasGroup>(hud.gameObject) });

            StoreScene.Build(entry, hud);
        }

        /// <summary>A store price text for the product: IAPPriceDisplayer sets it when it shows.</summary>
        public static Text Price(Transform parent, string name, string productId)
        {
            var text = Label(parent, name);
            Add<IAPPriceDisplayer>(text.gameObject, new { productId, text });
            return text;
        }
    }
}
