using FMod;
using UnityEngine;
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
            entry.adCoinReward = adCoinReward;
        }
    }
}
