/*
 * Builds the main scene's daily reward into entry: the settings asset, the online-time and tracker
 * objects, a 30-day calendar popup made inactive under the popup root, and a HUD button that shows
 * it. The day slots are made before the popup component so that its prototype item can sit in the
 * first slot. The close and HUD buttons only switch the popup object's active state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>The main scene's daily reward: the online date, the tracker, the HUD button and the calendar popup.</summary>
    public static class DailyRewardScene
    {
        public static void Build(Entry entry, Transform hud)
        {
            // Read once a run from Data/DailyRewardDataSetting.json; a later build of this scene
            // gets the same cached asset.
            entry.dailyRewardDataSetting = Settings<DailyRewardDataSetting>("DailyRewardDataSetting");
            entry.internetTime = Add<InternetTime>(Obj("InternetTime"));
            entry.dailyRewardTracker = Add<DailyRewardTracker>(Obj("DailyRewardTracker"));

            // The calendar wakes when it first opens, after the tracker knows the day.
            var popup = Obj("DailyRewardPopup", entry.popupManager.PopupRoot, false);
            // Thirty slots named Day1 to Day30: i runs from 0 to 29, so each name adds one.
            var rewardSlots = Enumerable.Range(0, 30).Select(i => Obj("Day" + (i + 1), popup.transform).AddComponent<RectTransform>()).ToList();
            // The prototype item is built inside Day1, the first slot; each anonymous property
            // must match a DailyRewardPopup field name, or Set throws MissingFieldException.
            var dailyRewardPopup = Add<DailyRewardPopup>(popup, new { rewardItemViewPrototype = RewardItem(rewardSlots[0]), rewardSlots });
            Button(popup.transform, "CollectDailyReward", dailyRewardPopup.CollectReward);
            Button(popup.transform, "CloseDailyReward", () => popup.SetActive(false));
            entry.dailyRewardPopup = popup;

            var button = Button(hud, "DailyReward", () => popup.SetActive(true));
            // This gets the button's GameObject, not its Button component.
            Add<DailyRewardButton>(Obj("DailyRewardButton", hud), new { button = button.gameObject });
        }

        /// <summary>A calendar day: its label, reward icon and amount, and the today and collected marks.</summary>
        static RewardItemView RewardItem(Transform slot)
        {
            var item = Obj("RewardItem", slot);
            // backgroundColorLevels holds three colours in order: white, then two warmer tints;
            // the three icons are blank sprites with white tints.
            return Add<RewardItemView>(item, new {
                dayText = Label(item.transform, "RewardDay"), background = Add<Image>(item),
                rewardIcon = Add<Image>(Obj("RewardIcon", item.transform)), rewardValue = Label(item.transform, "RewardValue"),
                todayMark = Obj("TodayMark", item.transform), collectedMark = Obj("CollectedMark", item.transform),
                adCoinIcon = Blank("AdCoin"), rawPrescoinIcon = Blank("RawPrescoin"), prescoinIcon = Blank("Prescoin"),
                adCoinIconColor = Color.white, rawPrescoinIconColor = Color.white, prescoinIconColor = Color.white,
                backgroundColorLevels = new List<Color> { Color.white, new Color(1f, 0.9f, 0.5f), new Color(1f, 0.6f, 0.4f) },
            });
        }
    }
}
