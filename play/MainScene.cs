/*
 * Builds the main scene: the Entry object with its settings and saver, then the popup root, then
 * each part's builder in turn, all sharing Entry and the HUD transform. Popups runs before every
 * builder, because builders read entry.popupManager.PopupRoot to place their popups. The last Set
 * collects the children of that root after all the builders have run. A popup placed there after
 * that Set is not in Entry's list.
 */
using System.Linq;
using UnityEngine;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>The main scene: Entry and the parts of the game that it joins.</summary>
    public static class MainScene
    {
        public static void Build()
        {
            // Entry is made first, so it wakes first.
            var entryObject = Obj("Entry");
            // Each anonymous member takes its variable's name as its member name, so
            // playerDataObject reaches Add under that name.
            var playerDataObject = Settings<PlayerDataObject>("PlayerData");
            // The saver is made before Entry is added, so the same instance can be handed to
            // Entry's playerDataSaver.
            var saver = Add<PlayerDataSaver>(Obj("PlayerDataSaver"));
            Add<Entry>(entryObject, new {
                playerDataObject, gameBalance = Settings<GameBalance>("GameBalance"), playerDataSaver = saver,
                tapSkinsSetting = Settings<TapSkinsSetting>("TapSkinsSetting"),
            });

            // Add's result for Entry is not kept, so the component is fetched back from its
            // object; every builder below shares this one instance.
            var entry = entryObject.GetComponent<Entry>();
            // Every HUD element, label and button below is parented under this one transform.
            var hud = Obj("HUD").transform;
            // Must come before the builders, which read entry.popupManager; Session.Show also
            // reads it to report the active popup.
            Popups(entry);
            // The app's store identity: its store and rating pages, and the hashtag of what it shares.
            Add<FMod.AppInfo>(Obj("AppInfo"), new { packageName = "com.example.BeatStickman", appHashTag = "#BeatStickman" });
            AdsScene.Build(entry, hud);
            PlayFieldScene.Build(entry, hud);
            StickmanScene.Build(entry, hud);
            PrestigeScene.Build(entry, hud);
            WeaponsScene.Build(entry, hud);
            // Reads entry.stickmanPrototypesManager.Stickmans, so it has to run after the builders
            // above. It takes no HUD because it only adds parts to the stickman prototypes.
            StickmanPartsScene.Build(entry);
            CollectionsScene.Build(entry, hud);
            UpgradesScene.Build(entry, hud);
            CorruptionScene.Build(entry, hud);
            Levels(entry, hud);
            SocialScene.Build(entry, hud);
            SharingScene.Build(entry, hud);
            TutorialScene.Build(entry, hud);
            // These two builders get only the HUD and never see Entry.
            DevScene.Build(hud);
            HelpersScene.Build(hud);
            LuckyWheelScene.Build(entry, hud);
            DailyRewardScene.Build(entry, hud);
            TimedBonusScene.Build(entry, hud);
            BossfightScene.Build(entry, hud);
            InfoPopupScene.Build(entry, hud);
            Add<PlayerCoinsDisplayer>(Obj("CoinsDisplayer", hud), new { text = Label(hud, "Coins") });
            Add<PlayerLevelDisplayer>(Obj("LevelDisplayer", hud), new { text = Formatted(hud, "Level", "Level {0}") });
            Add<AdCoinDisplayer>(Obj("AdCoinsDisplayer", hud), new { text = Label(hud, "AdCoins") });
            // Read as a .NET custom numeric format, "0.00" keeps two decimals, so 3.14159 would
            // show as 3.14.
            Add<AppLifeTimeDisplayer>(Obj("AppLifeTimeDisplayer", hud), new { text = Label(hud, "AppLifeTime"), formatString = "0.00" });
            // Built after the HUD displayers but before the popup list is gathered, so any popup
            // it places under the root is counted.
            SettingsScene.Build(entry, hud);
            // The plain popups, which the popup manager does not queue: while one is open, no interstitial or timed offer comes.
            Set(entry, new { popups = entry.popupManager.PopupRoot.Cast<Transform>().Select(t => t.gameObject)
                .Where(go => go.GetComponent<BS.Popup>() == null && go.GetComponent<BS.BlackBackground>() == null).ToList() });
        }
    
        /// <summary>The popup manager, and what asks whether any popup is showing.</summary>
        static void Popups(Entry entry)
        {
            // The shared parent of every popup. The last Set in Build scans its direct children.
            var root = Obj("Popups").transform;
            // Lives under the popup root, so the BlackBackground check in Build's final filter
            // keeps it out of Entry's popups.
            var background = Obj("BlackBackground", root);
            // The image and the button sit on the same object as the BlackBackground that refers
            // to them.
            var blackBackground = Add<BS.BlackBackground>(background, new {
                image = Add<UnityEngine.UI.Image>(background), button = Add<UnityEngine.UI.Button>(background) });
            blackBackground.SetVisible(false); // shown only with a popup that asks for it
            // Assigns onto the already existing Entry rather than adding a new one. The three
            // managers each get their own object.
            Set(entry, new {
                popupManager = Add<BS.PopupManager>(Obj("PopupManager"), new { popupRoot = root, blackBackground }),
                socialPopups = Add<SocialPopups>(Obj("SocialPopups")),
                timedBonusManager = Add<TimedBonusManager>(Obj("TimedBonusManager")),
            });
        }

        /// <summary>Levels: exp bar, level-up rewards, the target level and the level-up ads.</summary>
        static void Levels(Entry entry, Transform hud)
        {
            var bar = Add<UnityEngine.UI.Image>(Obj("ExpBar", hud));
            // Filled is what Session.Show looks for when it prints bar fills, so the exp bar shows
            // up there as a percentage.
            bar.type = UnityEngine.UI.Image.Type.Filled;
            Add<PlayerExpBarDisplayer>(bar.gameObject, new { barImage = bar });
            // One object holds the level-up reward controller, the level-up ads controller and
            // TargetLevel.
            var levels = Obj("Levels");
            Add<LevelUpRewardController>(levels);
            // A local helper that fills only the title; each item below gets its own instance.
            TargetLevel.TargetLevelItem Item(string title) => new TargetLevel.TargetLevelItem { title = title };
            Set(entry, new {
                levelUpInterAdsController = Add<LevelUpInterAdsController>(levels),
                targetLevel = Add<TargetLevel>(levels, new {
                    levelItem_NoLevelUpAds = Item("No level-up ads"), levelItem_FreeUpgrades = Item("Free upgrades"),
                    levelItem_FreeMultiplier = Item("Free multipliers"), levelItem_FreeAdCoins = Item("Free ad coins"),
                    levelItem_TrialAdCoin = Item("Trial ad coins") }),
            });
            Add<TargetLevelDisplayer>(Obj("TargetLevelDisplayer", hud), new { text = Formatted(hud, "TargetLevel", "Next reward at level {0}") });
        }
    }
}
