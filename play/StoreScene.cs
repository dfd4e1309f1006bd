using System.Collections.Generic;
using FMod;
using UnityEngine;
using UnityEngine.Events;
using static Play.AdsScene;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>The main scene's stores: ad coin packs, what ad coins buy (blood trail, hold to throw), no-ads packs, the promotion.</summary>
    public static class StoreScene
    {
        public static void Build(Entry entry, Transform hud)
        {
            var popups = entry.popupManager.PopupRoot;

            // Ad coin packs: their sizes and prices, each bought through the store.
            var store = Obj("AdCoinsStore", hud);
            Add<AdCoinsStore>(store, new {
                defaultAdCoinsValuePack_1 = 20, defaultAdCoinsValuePack_2 = 120, defaultAdCoinsValuePack_3 = 300,
                adCoinsValueTextPack_1 = Formatted(store.transform, "AdCoinsPack_1", "{0} ad coins"),
                adCoinsValueTextPack_2 = Formatted(store.transform, "AdCoinsPack_2", "{0} ad coins"),
                adCoinsValueTextPack_3 = Formatted(store.transform, "AdCoinsPack_3", "{0} ad coins"),
            });
            Add<AdCoinPurchaser>(store);
            Button(store.transform, "BuyAdCoins_1", AdCoinPurchaser.BuyAdsCoin_1);
            Button(store.transform, "BuyAdCoins_2", AdCoinPurchaser.BuyAdsCoin_2);
            Button(store.transform, "BuyAdCoins_3", AdCoinPurchaser.BuyAdsCoin_3);
            Price(store.transform, "AdCoinsPrice_1", GameConst.IAPAdCoin_1);
            Price(store.transform, "AdCoinsPrice_2", GameConst.IAPAdCoin_2);
            Price(store.transform, "AdCoinsPrice_3", GameConst.IAPAdCoin_3);

            // The blood trail: bought once for ad coins, then switched on and off in its setting popup.
            var setting = Obj("BloodtrailSettingPopup", popups, false);
            var state = Label(setting.transform, "BloodtrailState");
            var switcher = Add<BloodtrailSettingController>(setting, new {
                onDelegate = Listen(() => state.text = "On"), offDelegate = Listen(() => state.text = "Off"),
            });
            Button(setting.transform, "SwitchBloodtrail", switcher.Switch);
            Button(setting.transform, "CloseBloodtrailSetting", () => setting.SetActive(false));
            var bloodtrail = Add<BloodtrailPopupController>(Obj("BloodtrailPopupController"), new { settingPopup = setting });
            Button(hud, "Bloodtrail", bloodtrail.TryShowSettingPopupOrBuy);
            Add<StickmanBloodtrailSpawnController>(Obj("StickmanBloodtrailSpawnController"), new { interval = 3f, chance = 0.01f });

            // Hold to throw: each level bought for ad coins.
            HoldStoreItemButtonController hold = null;
            var holdButton = Button(hud, "BuyHold", () => hold.OnTapButton());
            hold = Add<HoldStoreItemButtonController>(holdButton.gameObject, new {
                levelText = Label(hud, "HoldLevel"), button = holdButton, onLocked = new UnityEvent(), onUnlocked = new UnityEvent(),
            });

            // No ads: packs that turn interstitials and banners off, two of them with bonus ad coins; hidden once bought.
            var noAds = Obj("NoAdsStore", hud);
            Add<NoAdsStore>(noAds, new {
                noAdsBonusValueTextPack_2 = Formatted(noAds.transform, "NoAdsBonus_2", "+{0} ad coins"),
                noAdsBonusValueTextPack_3 = Formatted(noAds.transform, "NoAdsBonus_3", "+{0} ad coins"),
            });
            var removeAds = new[] { GameConst.IAPRemoveAds_0, GameConst.IAPRemoveAds_1, GameConst.IAPRemoveAds_2, GameConst.IAPRemoveAds_3, GameConst.IAPRemoveAds_4 };
            for (int i = 0; i < removeAds.Length; i++)
            {
                var id = removeAds[i];
                var item = Obj("RemoveAdsItem_" + i, noAds.transform);
                Add<HideRemoveAdsItem>(item);
                Price(item.transform, "RemoveAdsPrice_" + i, id);
                Button(item.transform, "BuyRemoveAds_" + i, () => Purchaser.Instance.BuyProduct(id));
            }

            // The promotion: a launch through its link offers ad coins once.
            var promotion = Obj("Promotion", hud);
            PromotionAdCoinPopup promotionPopup = null;
            var promotionButton = Button(promotion.transform, "PromotionAdCoins", () => promotionPopup.Show());
            promotionPopup = Add<PromotionAdCoinPopup>(promotionButton.gameObject, new { description = "Thanks for coming through the promotion", adCoinsAmount = 20 });
            Add<PromotionButtonController>(promotion, new { button = promotionButton.gameObject });
        }

        /// <summary>The stickman's blood trail spawner: a trail drawn at its body or head.</summary>
        public static void Bloodtrail(Stickman stickman, params GameObject[] points)
        {
            var trail = Host.MakeAsset(Obj("Bloodtrail"));
            Add<SpriteRenderer>(trail).sprite = Blank("Bloodtrail");
            stickman.bloodtrailSpawner = Add<StickmanBloodtrailSpawner>(stickman.gameObject, new {
                bloodTrailPrototype = trail, bloodPoints = new List<Transform>(System.Array.ConvertAll(points, p => p.transform)),
            });
        }
    }
}
