/*
 * Builds the boss fight's objects and wires them together. A header with a time bar and a
 * switched-off extra camera go to BossfightSceneSetup, which Entry keeps. A single boss goes to
 * Bossfight, which is started from a HUD button. The reward popup is then built under the popup
 * root: four stages share one popup object, the rewarder's private gift fields are filled in
 * through reflection, and each of three gift box images gets a pick button wired to the popup
 * controller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>The main scene's boss fight: the fight and its scene setup, the boss coins, and the reward popup that sells gifts for boss coins.</summary>
    public static class BossfightScene
    {
        public static void Build(Entry entry, Transform hud)
        {
            var header = Obj("BossfightHeader", hud, false);
            Label(header.transform, "BossfightTitle", "Boss fight!");
            Add<BossfightTimeDisplayer>(header, new { progressImage = Add<Image>(Obj("BossfightTime", header.transform)) });
            var bossfightCamera = Add<Camera>(Obj("BossfightCamera"));
            // The camera is created and switched off here, then handed to BossfightSceneSetup
            // together with the header.
            bossfightCamera.enabled = false;
            entry.bossfightSceneSetup = Add<BossfightSceneSetup>(Obj("BossfightSceneSetup"), new {
                bossfightHeader = header, bossfightCamera, mainCameraCullingMaskInBossfightWrappedList = new List<SingleUnityLayer>() });

            // A null parent leaves the boss at the scene root, outside the HUD.
            var boss = Obj("Boss", null, false);
            Add<SpriteRenderer>(boss).sprite = Blank("Boss");
            // The list holds a single entry, so StartRandomBossFight has only this boss, with
            // duration 20, in its list.
            var bossfight = Add<Bossfight>(Obj("Bossfight"), new {
                bosses = new List<Bossfight.Boss> { new Bossfight.Boss { name = "Boss", gameObject = boss, duration = 20f } } });
            Button(hud, "StartBossfight", bossfight.StartRandomBossFight);
            var bossCoins = Formatted(hud, "BossCoins", "{0} boss coins");
            Add<BosscoinDisplayer>(bossCoins.gameObject, new { formatedText = bossCoins });

            RewardPopup(entry.popupManager.PopupRoot);
        }

        /// <summary>The reward popup: choose a gift box, watch it open, receive what it holds; or, short of boss coins, no gift.</summary>
        static void RewardPopup(Transform popups)
        {
            var popupObject = Obj("BossfightRewardPopup", popups, false);
            GameObject Stage(string name) => Obj(name, popupObject.transform, false);
            var chooseGiftStage = Stage("ChooseGift");
            var openingGiftStage = Stage("OpeningGift");
            var receivingGiftStage = Stage("ReceivingGift");
            var noGiftStage = Stage("NoGift");
            Label(noGiftStage.transform, "NoGiftText", "Win 100 boss coins to open a gift");
            Button(noGiftStage.transform, "CloseBossfightReward", () => popupObject.SetActive(false));

            var controller = Obj("BossfightRewardPopupController");
            var rewarder = FromData(Add<BossfightRewarder>(controller), "BossfightRewarder");
            // Gift reads a private instance field of the rewarder by its name. A name that does
            // not match makes GetField return null and the GetValue call throw, so every name used
            // below must match a BossfightRewarder field exactly.
            object Gift(string name) => typeof(BossfightRewarder).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rewarder);
            GameObject Shown(string name) => Obj(name, receivingGiftStage.transform, false);
            var coins = Shown("CoinsGift");
            var coinsText = Label(coins.transform, "CoinsGiftValue");
            // The coins gift's value text is also the text its CountingText counts on, with a
            // minimum step of 1 over a duration of 1.
            Set(Gift("coinsGift"), new { mainObject = coins, valueText = coinsText, countingText = Add<CountingText>(coins, new {
                text = coinsText, minDelta = 1d, duration = 1f, onStartCounting = new UnityEvent(), onFinishCounting = new UnityEvent() }) });
            // Each tuple pairs a gift field with its format. For example, freeUpgradeGift gets a
            // shown object of that name under the receiving stage and a label freeUpgradeGiftValue
            // formatted as "{0} free upgrades".
            foreach (var (field, format) in new[] { ("freeUpgradeGift", "{0} free upgrades"), ("freeMultiplierGift", "{0} free multipliers"), ("freeAdCoinsGift", "{0} ad coins") })
            {
                var shown = Shown(field);
                Set(Gift(field), new { mainObject = shown, valueText = Formatted(shown.transform, field + "Value", format) });
            }

            // Range(1, 3) yields 1, 2 and 3, so the boxes are GiftBox1 to GiftBox3, in the same
            // order as the sprites made below.
            var giftBoxImages = Enumerable.Range(1, 3).Select(i => Add<Image>(Obj("GiftBox" + i, chooseGiftStage.transform))).ToList();
            var popup = Add<BossfightRewardPopup>(controller, new {
                popupObject, chooseGiftStage, openingGiftStage, receivingGiftStage, noGiftStage, giftBoxImages, bossfightRewarder = rewarder,
                giftBoxSprites = Enumerable.Range(1, 3).Select(i => Blank("GiftBox" + i)).ToList(),
                openingGiftImage = Add<Image>(Obj("OpeningGiftBox", openingGiftStage.transform)),
            });
            // Each lambda captures its own image, because a foreach variable is new on each pass.
            // The button PickGiftBox2, for example, hands the GiftBox2 image to PickGift.
            foreach (var image in giftBoxImages) Button(image.transform, "Pick" + image.name, () => popup.PickGift(image));
            Button(receivingGiftStage.transform, "GetTheGift", popup.GetTheGift);
            // Or, after a rewarded ad, the gift doubled (the rewarder's DoubleValue before GetGift).
            Button(receivingGiftStage.transform, "DoubleGift", Add<FMod.UnityRewardedAdsLauncher>(receivingGiftStage, new {
                onCompleted = Dispatcher(Listen(rewarder.DoubleValue, popup.GetTheGift)) }).TryShowAds);
        }
    }
}
