using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FENRADEX.Core.Architecture;
using FENRADEX.Core.HelperComponent;
using FMod;
using TELRANOR;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Play.Inspector;
using static Play.Scenes;
using static Play.StickmanScene;

namespace Play
{
    /// <summary>
    /// The main scene's free upgrades and multipliers and the timed boosts bought with a rewarded ad, with the
    /// tabs that switch between the weapons list and the boosts.
    /// </summary>
    public static class UpgradesScene
    {
        public static void Build(Entry entry, Transform hud)
        {
            // Both tabs are shown at load, so that every card wakes; the default tab hides the boosts at start.
            var boosts = Obj("Boosts", hud).transform;
            var group = Add<ToggleGroup>(Obj("Tabs", hud));
            var weaponsTab = Tab(group, "WeaponsTab", hud.GetComponentsInChildren<BallsEnhancedScrollView>(true)[0].gameObject);
            Tab(group, "BoostsTab", boosts.gameObject);
            Add<SetDefaultTab>(group.gameObject, new { toggleGroup = group, defaultToggle = weaponsTab });

            Booster<CardTapBooster>(boosts, "Tap x10", "Time: 20s");
            var ballBoost = Booster<CardBallBooster>(boosts, "Weapons x2", "Time: 1m");
            var collectBoost = Booster<CardCollectBooster>(boosts, "Collect x2", "Time: 4m");
            // The weapons' boost waits for the first weapon.
            var noWeapon = Label(ballBoost.transform.parent, "NoWeaponYet", "Unlock a weapon first").gameObject;
            Add<SetBallBoosterCardAvailability>(ballBoost.transform.parent.gameObject, new {
                setUnavailableDelegate = Listen(() => { ballBoost.gameObject.SetActive(false); noWeapon.SetActive(true); }),
                setAvailableDelegate = Listen(() => { ballBoost.gameObject.SetActive(true); noWeapon.SetActive(false); }) });
            var weaponsBoosted = Label(hud, "WeaponsBoosted", "Weapons x2").gameObject;
            Add<WeaponBoostDisplayer>(Obj("WeaponBoostDisplayer", hud), new {
                onBoosted = Listen(() => weaponsBoosted.SetActive(true)), onNotBoosted = Listen(() => weaponsBoosted.SetActive(false)) });
            Add<BoostCollectIndicator>(Obj("CollectBoost", hud), new {
                text = Label(hud, "CollectBoost"), boostedString = "Collect x2", notBoostedString = "Collect" });
            var collect = hud.GetComponentsInChildren<Button>(true).First(b => b.name == "Collect");
            var boosted = ColorBlock.defaultColorBlock;
            boosted.normalColor = new Color(1f, 0.92f, 0.016f);
            Add<BoostCollectButtonIndicator>(collect.gameObject, new { button = collect, normalColors = collect.colors, boostedColors = boosted });

            // The free upgrades card: the stored free upgrades, used one at a time, and two more for a rewarded ad.
            var free = Obj("FreeUpgrades", hud).transform;
            var card = Add<CardFreeUpgrade>(free.gameObject);
            Set(card, new {
                countText = Label(free, "FreeUpgradesStored"), useButton = Button(free, "UseFreeUpgrade", card.Use).gameObject,
                watchAdsButton = Button(free, "WatchAdForFreeUpgrades", Launcher(free, card.AddFreeUpgrade).TryShowAds).gameObject });
            GameObject Badge(Transform parent, string name) => Label(parent, name, "!").gameObject;
            Add<FreeUpgradeNotificationController>(Obj("FreeUpgradeNotifications", hud), new {
                inUseFreeUpgradeNoti = new List<GameObject> { Badge(weaponsTab.transform, "FreeUpgradeBadge") },
                unusedFreeUpgradeNoti = new List<GameObject> { Badge(free, "StoredFreeUpgradeBadge") } });
        }

        /// <summary>A card's free multiplier button, with the factor it applies and the free multipliers left.</summary>
        public static GameObject FreeMultiplier(Transform card, UnityAction apply)
        {
            var t = Button(card, "FreeMultiplier", apply).transform;
            Add<FreeMultiplerButtonDisplayer>(t.gameObject, new {
                multiplierText = Formatted(t, "FreeMultiplierFactor", "x{0}"), numberLeftText = Formatted(t, "FreeMultipliersLeft", "{0} left") });
            return t.gameObject;
        }

        /// <summary>A tab: while on, it shows its panel and its on sprite; its picture and label are tinted together.</summary>
        static Toggle Tab(ToggleGroup group, string name, GameObject panel)
        {
            var go = Obj(name, group.transform);
            var image = Add<Image>(go);
            var toggle = Add<MultiGraphicToggle>(go, new {
                m_IsOn = true, m_Group = group, additionalTargetGraphics = new List<Graphic> { Label(go.transform, name + "Label", name) } });
            var swap = Activator.CreateInstance(typeof(ToggleObjectSwaper).GetNestedType("SwapObject", BindingFlags.NonPublic));
            Add<ToggleObjectSwaper>(go, new { toggle, onObject = Set(swap, new { mainObject = panel, targetGraphic = image }) });
            Add<ToggleSpriteSwaper>(go, new { targetGraphic = image, onSprite = Blank(name + "On"), offSprite = Blank(name + "Off") });
            return toggle;
        }

        /// <summary>A boost card with its title, countdown and the Boost button that starts it after a rewarded ad.</summary>
        static Button Booster<T>(Transform panel, string title, string staticDurationText) where T : CardBooster
        {
            var t = Obj(typeof(T).Name, panel).transform;
            Label(t, "Title", title);
            var card = Add<T>(t.gameObject);
            var button = Button(t, "Boost", Launcher(t, card.StartBoost).TryShowAds);
            Add<UnityRewardedAdsButton>(t.gameObject, new {
                setAvailableState = Interactable(button, true), setUnavailableState = Interactable(button, false) });
            Set(card, new { durationText = Label(t, "Duration"), boostButtonText = button.GetComponentInChildren<Text>(), staticDurationText });
            return button;
        }

        /// <summary>Shows a rewarded ad and, once watched to the end, rewards.</summary>
        static UnityRewardedAdsLauncher Launcher(Transform parent, UnityAction reward)
            => Add<UnityRewardedAdsLauncher>(parent.gameObject, new {
                onCompleted = Dispatcher(Listen(reward)) });
    }
}
