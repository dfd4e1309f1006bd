using System.Collections.Generic;
using System.Linq;
using EnhancedUI.EnhancedScroller;
using TELRANOR;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>
    /// The main scene's weapons: their list of cards (the tap card first), the weapons that play, the upgrade
    /// multiplier, the coin storage and the offline earnings.
    /// </summary>
    public static class WeaponsScene
    {
        public static void Build(Entry entry, Transform hud)
        {
            entry.ballsSetting = Settings<BallsSetting>("BallsSetting");
            for (int i = 0; i < entry.ballsSetting.Balls.Count; i++)
            {
                var info = entry.ballsSetting.Balls[i];
                info.sprite = Blank(info.name);
                entry.ballsSetting.Balls[i] = info;
            }
            var coinPosition = Obj("CoinPosition", hud);
            Add<CoinTransformProvider>(coinPosition);
            entry.coinPosition = coinPosition.transform;

            // ActiveBallsManager takes its weapons from its children, one for each card in order.
            var manager = Obj("ActiveBallsManager");
            BallsScene.Build(entry, manager.transform);
            entry.activeBallsManager = Add<ActiveBallsManager>(manager, new { maxActiveWeight = 3 });

            var list = Obj("WeaponsList", hud);
            Add<CardBallsSpawner>(list);
            Add<BallsEnhancedScrollView>(list, new {
                enhancedScroller = Add<EnhancedScroller>(list), scrollRect = Add<ScrollRect>(list),
                tapCard = TapCard(), ballCard = BallCard(), cardWidth = 300f,
            });
            var multiplier = Add<UpgradeMultiplierController>(Obj("UpgradeMultiplier", hud), new { text = Formatted(hud, "Multiplier", "Buy {0}") });
            Button(hud, "Multiplier", multiplier.NextMultiplier);
            Add<DamageRateDisplayer>(Obj("DamageRateDisplayer", hud), new { text = Label(hud, "DamageRate") });

            // The storage, where the weapons' coins pile up until collected.
            Add<CoinsStorageDisplayer>(Obj("CoinsStorageDisplayer", hud), new { text = Label(hud, "Storage") });
            var collector = Add<CollectCoinsFromStorage>(Obj("CollectCoinsFromStorage", hud));
            Set(collector, new { collectButton = Button(hud, "Collect", collector.Collect) });

            // The offline earnings panel, shown on start or on return when the weapons earned enough while away.
            var panel = Obj("OfflineEarnings", hud, false);
            var earned = Label(panel.transform, "OfflineCoins");
            var onCollect = new UnityEvent();
            onCollect.AddListener(() => panel.SetActive(false));
            var miner = Add<BackgroundMiner>(Obj("BackgroundMiner"), new {
                collectPanel = panel, onCollect, coinsValueText = Add<CountingText>(earned.gameObject, new {
                    text = earned, minDelta = 1d, duration = 0.5f, onStartCounting = new UnityEvent(), onFinishCounting = new UnityEvent() }),
            });
            Button(panel.transform, "CollectOffline", () => miner.Collect());
            // Or, after a rewarded ad, twice the offline coins.
            Button(panel.transform, "CollectOfflineX2", Add<FMod.UnityRewardedAdsLauncher>(panel, new {
                onCompleted = Dispatcher(Listen(() => miner.Collect(2))) }).TryShowAds);
            entry.backgroundMiner = miner;
        }

        /// <summary>The tap card: the tap's level, coins a tap earns and the cost of the next upgrade.</summary>
        static CardTap TapCard()
        {
            var go = Host.MakeAsset(Obj("CardTap"));
            var card = Add<CardTap>(go);
            var t = go.transform;
            var title = Label(t, "Title", "Tap");
            var upgrade = Button(t, "Upgrade", card.UpgradeTap);
            var free = FreeUpgrade(t, card.FreeUpgrade);
            Set(card, new {
                titleText = title, levelText = Label(t, "Level"), coinsValueText = Label(t, "CoinsPerTap"),
                costText = Label(upgrade.transform, "UpgradeCost"), upgradeButton = upgrade, weaponRankView = Rank(t),
                freeMultiplierButton = UpgradesScene.FreeMultiplier(t, card.ApplyMultiplier),
                freeUpgradeButton = free.gameObject, freeUpgradeText = free.levels, freeUpgradeNormalCost = free.normalCost,
                freeUpgradeLeftText = free.left, onStartNewCycle = new UnityEvent(),
            });
            return card;
        }

        /// <summary>A weapon's card: locked, its unlock cost; unlocked, its level, coins a hit earns and upgrade cost.</summary>
        static CardBall BallCard()
        {
            var go = Host.MakeAsset(Obj("CardBall"));
            var card = Add<CardBall>(go);
            var t = go.transform;
            var title = Label(t, "Title");
            // A tap on the weapon's picture switches it on or off; while locked, the lock pad over it takes the tap,
            // so here the picture sits under the level text, which the card shows only while unlocked; while corrupted,
            // the corruption cover takes it, so here the card's corruption makes the picture unusable until tapped clean.
            var level = Label(t, "Level");
            var switchButton = Button(level.transform, "Switch", card.SwitchState);
            var ballImage = Add<Image>(switchButton.gameObject);
            var upgrade = Button(t, "Upgrade", card.UpgradeBall);
            var unlock = Button(t, "Unlock", card.UnlockBall);
            var lockPad = Obj("LockPad", t);
            var free = FreeUpgrade(t, card.FreeUpgrade);
            Set(card, new {
                titleText = title, levelText = level, coinsValueText = Label(t, "CoinsPerHit"), ballImage,
                blackcirlce = Add<Image>(Obj("BlackCircle", t)), unlockEffectImage = Add<Image>(Obj("UnlockEffect", t)),
                upgradeButton = upgrade, upgradeCostText = Label(upgrade.transform, "UpgradeCost"),
                unlockButton = unlock, unlockCostText = Label(unlock.transform, "UnlockCost"),
                freeMultiplierButton = UpgradesScene.FreeMultiplier(t, card.ApplyMultiplier),
                onButton = Button(t, "On", card.SwitchState).gameObject, offButton = Button(t, "Off", card.SwitchState).gameObject,
                killNowButton = Button(t, "KillNow", card.KillNow).gameObject, weaponRankView = Rank(t),
                ballCorruptionController = CorruptionScene.Controller(t, switchButton),
                lockPad, ballLockedIcon = Add<Image>(Obj("LockedIcon", lockPad.transform)),
                unavailablePrompt = Label(t, "Unavailable", "Coming soon").gameObject, unavailableStartIndex = GameConst.AllBallsCount,
                freeUpgradeButton = free.gameObject, freeUpgradeText = free.levels, freeUpgradeNormalCost = free.normalCost,
                freeUpgradeLeftText = free.left, onStartNewCycle = new UnityEvent(),
                onUnlocked = Interactable(switchButton, true), // a weapon unlocked again after a reset that cleared its corruption
            });
            return card;
        }

        /// <summary>A card's free upgrade button, with the levels it gives, the cost it saves and the free upgrades left.</summary>
        static (GameObject gameObject, FormatedText levels, Text normalCost, FormatedText left) FreeUpgrade(Transform card, UnityAction use)
        {
            var t = Button(card, "FreeUpgrade", use).transform;
            return (t.gameObject, Formatted(t, "FreeLevels", "+{0} levels"), Label(t, "NormalCost"), Formatted(t, "FreeUpgradesLeft", "{0} left"));
        }

        /// <summary>The stars and the rank of a weapon's level, each hidden until the level shows it.</summary>
        static WeaponRankView Rank(Transform card)
        {
            var t = Obj("Rank", card).transform;
            List<GameObject> Hidden(int count, string name, int first) => Enumerable.Range(first, count).Select(i => {
                var go = Label(t, name, i.ToString()).gameObject;
                go.SetActive(false);
                return go;
            }).ToList();
            return Add<WeaponRankView>(t.gameObject, new {
                stars = Hidden(GameConst.MaxWeaponStars, "Star", 1), ranks = Hidden(GameConst.MaxWeaponRank + 1, "Rank", 0) });
        }
    }
}
