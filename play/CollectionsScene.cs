/*
 * Builds three HUD features: a hat reward popup with a hat collection list, a tap skin list with
 * its HUD icon and tap target, and a summon list with next-stickman and summoned displays. Each
 * list follows the same pattern: a panel opened by a HUD button, an EnhancedScroller with one cell
 * prototype under it, and a list component given that prototype and a cell size. Only the hat
 * reward popup is stored on Entry.
 */
using EnhancedUI.EnhancedScroller;
using TELRANOR;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>The main scene's collections: dropped hats and their reward, tap skins and summoned stickmen.</summary>
    public static class CollectionsScene
    {
        public static void Build(Entry entry, Transform hud)
        {
            // Hats is the only step that takes entry: it places its popup under the popup root and
            // stores it there.
            Hats(entry, hud);
            TapSkins(hud);
            Summons(hud);
        }

        /// <summary>A tapped hat opens its reward popup; the collection lists the hats collected and the hat score.</summary>
        static void Hats(Entry entry, Transform hud)
        {
            var popup = Obj("HatRewardPopup", entry.popupManager.PopupRoot, false);
            var reward = Add<HatRewardPopup>(popup, new {
                titleText = Label(popup.transform, "HatTitle"), rewardValueText = Formatted(popup.transform, "HatReward", "+{0} coins"),
                hatImage = Add<Image>(popup), hatDescriptionText = Label(popup.transform, "HatDescription"), minTimeShow = 1f,
            });
            // Set runs after Add because the close button's lambda calls reward. Tapping the
            // button claims the reward first and then hides the popup.
            Set(reward, new { closeButton = Button(popup.transform, "CollectHat", () => { reward.GetReward(); popup.SetActive(false); }).gameObject });
            entry.hatRewardPopup = reward;

            var panel = Panel(hud, "Hats");
            var scroller = Add<EnhancedScroller>(Obj("HatScroller", panel));
            // The cell sits under the scroller and is the prototype the view is given.
            var cell = Obj("HatCell", scroller.transform);
            var item = Add<HatCollectionItem>(cell, new {
                iconImage = Add<Image>(cell), nameText = Label(cell.transform, "HatName"), countText = Formatted(cell.transform, "HatCount", "x{0}") });
            Add<HatCollectionView>(panel.gameObject, new {
                cellSize = 70f, collectionItemPrototype = item, enhancedScroller = scroller,
                noHatsPromptObject = Label(panel, "NoHats", "No hats yet").gameObject,
            });
            var score = Formatted(panel, "HatScore", "Hat score {0}");
            // Both fields refer to the same score object: its Text component and the formatted
            // text itself.
            Add<TotalHatScoreDisplayer>(score.gameObject, new { text = score.GetComponent<Text>(), formatedText = score });
        }

        /// <summary>Tap skins: a list to unlock (with ad coins) and use them, the skin in use on the HUD and on each throw.</summary>
        static void TapSkins(Transform hud)
        {
            var panel = Panel(hud, "TapSkins");
            var scroller = Add<EnhancedScroller>(Obj("TapSkinScroller", panel));
            var cell = Obj("TapSkinCell", scroller.transform);
            var item = Add<TapSkinListItem>(cell);
            // The item is added before Set so that its TryUnlock and Use methods exist to be bound
            // to the unlock and use buttons.
            Set(item, new {
                skinIcon = Add<Image>(cell), nameText = Label(cell.transform, "SkinName"),
                unlockButton = Button(cell.transform, "UnlockSkin", item.TryUnlock).gameObject, useButton = Button(cell.transform, "UseSkin", item.Use).gameObject,
                activePrompt = Label(cell.transform, "SkinInUse", "In use").gameObject,
            });
            Add<TapSkinList>(panel.gameObject, new { itemPrototype = item, enhancedScroller = scroller, cellSize = 100f });

            Add<TapSkinDisplayer>(Obj("TapSkinDisplayer", hud), new { image = Add<Image>(Obj("TapSkinIcon", hud)) });
            var skin = Obj("TapSkin");
            // Each tap on this object raises onTapped, which runs setSkin.Set on this object's own
            // sprite renderer.
            var setSkin = Add<SetTapSkinForSpriteRenderer>(skin, new { spriteRenderer = Add<SpriteRenderer>(skin) });
            var onTapped = new UnityEvent();
            onTapped.AddListener(setSkin.Set);
            Add<TapTriggerer>(skin, new { onTapped });
        }

        /// <summary>Summons: a list of the stickmen met, each summoned with ad coins as the next to spawn.</summary>
        static void Summons(Transform hud)
        {
            var panel = Panel(hud, "Summons");
            var scroller = Add<EnhancedScroller>(Obj("SummonScroller", panel));
            var cell = Obj("SummonCell", scroller.transform);
            var item = Add<SummonItemView>(cell);
            // The summon button is made before Set so that the cost label can be its child and
            // both can be handed to the item together.
            var summonButton = Button(cell.transform, "Summon", item.TrySummon).gameObject;
            // Unavailable stickmen get the Greyscale material and a mid-grey name, 0.5 on each
            // color channel, against white for available ones.
            Set(item, new {
                thumbnailImage = Add<Image>(cell), unavailableThumbnailMaterial = new Material(Shader.Find("Greyscale")),
                nameText = Label(cell.transform, "StickmanName"), availableNameColor = Color.white, unavailableNameColor = new Color(0.5f, 0.5f, 0.5f, 1f),
                summonButton, summonCostText = Label(summonButton.transform, "SummonCost"),
                summonedPrompt = Label(cell.transform, "Summoned", "Summoned").gameObject,
                unavailablePrompt = Label(cell.transform, "Unavailable", "Not met yet").gameObject,
                infoButton = Button(cell.transform, "StickmanInfo", item.ShowInfoPopup).gameObject,
                currentPrompt = Label(cell.transform, "Current", "Now fighting").gameObject,
                unsummonablePrompt = Label(cell.transform, "Unsummonable", "Meet another stickman first").gameObject,
            });
            Add<SummonList>(panel.gameObject, new { summonItemViewPrototype = item, enhancedScroller = scroller, cellSize = 90f });

            var next = Formatted(hud, "NextStickman", "Next: {0}");
            Add<NextStickmanDisplayer>(next.gameObject, new { nameText = next });
            Add<SummonedIndicator>(Obj("SummonedIndicator", hud), new { indicator = Label(hud, "SummonedMark", "Summoned!").gameObject });
        }

        /// <summary>A panel that the HUD's button of its name opens and its close button shuts.</summary>
        static Transform Panel(Transform hud, string name)
        {
            // For example, Panel(hud, "Hats") makes HatsPanel, a HUD button Hats that shows it,
            // and a CloseHats button inside it that hides it. The panel's transform is returned so
            // each caller can build its scroller inside it.
            var panel = Obj(name + "Panel", hud, false);
            Button(hud, name, () => panel.SetActive(true));
            Button(panel.transform, "Close" + name, () => panel.SetActive(false));
            return panel.transform;
        }

    }
}
