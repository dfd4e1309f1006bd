/*
 * Renders one day of the daily reward calendar: its label, its today and collected marks, a
 * background color chosen by level, and the amount with an icon and tint chosen by reward type.
 * The marks reflect the tracker's current day at the moment SetDay runs; with the default of -1,
 * no day is marked as today and none as collected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardItemView : MonoBehaviour
{
    [SerializeField] Text dayText;

    [Space]
    [SerializeField] Image background;
    [SerializeField] Image rewardIcon;
    [SerializeField] Text rewardValue;

    [Space]
    [SerializeField] GameObject todayMark;
    [SerializeField] GameObject collectedMark;

    [Space]
    [SerializeField] Sprite adCoinIcon;
    [SerializeField] Sprite rawPrescoinIcon;
    [SerializeField] Sprite prescoinIcon;

    [Space]
    [SerializeField] Color adCoinIconColor;
    [SerializeField] Color rawPrescoinIconColor;
    [SerializeField] Color prescoinIconColor;

    [Space]
    [SerializeField] List<Color> backgroundColorLevels;

    DailyRewardData rewardData;

    public void SetDay(int day)
    {
        // The day index is zero-based, so index 0 is labelled Day 1.
        dayText.text = $"Day {day + 1}";

        int currentRewardDay = DailyRewardTracker.CurrentConsecutiveDay;

        // E.g. with current day 2, index 2 gets the today mark, indices 0 and 1 get the collected
        // mark, and later days get neither.
        todayMark.SetActiveExtend(currentRewardDay == day);
        collectedMark.SetActive(currentRewardDay > day);

        rewardData = Entry.Instance.dailyRewardDataSetting.GetRewardData(day);
        // backgroundLevel indexes backgroundColorLevels, so it must be within that list's range.
        background.color = backgroundColorLevels[rewardData.backgroundLevel];
        rewardValue.text = rewardData.amount.ToString();
        rewardIcon.sprite = GetRewardIcon(rewardData.dailyRewardType);
        rewardIcon.color = GetRewardIconColor(rewardData.dailyRewardType);

    }

    public void ExpandSize()
    {
        RectTransform rectTransform = GetComponent<RectTransform>();
        // Zero offsets make the rect match its anchors, so it fills the slot when the anchors
        // stretch to the parent's corners.
        rectTransform.offsetMax = Vector2.zero;
        rectTransform.offsetMin = Vector2.zero;
    }

    Sprite GetRewardIcon(DailyRewardType dailyRewardType)
    {
        switch (dailyRewardType)
        {
            case DailyRewardType.AdCoin:
                return adCoinIcon;
            case DailyRewardType.RawPrescoin:
                return rawPrescoinIcon;
            case DailyRewardType.Prescoin:
                return prescoinIcon;
            default:
                // Unknown reward types throw here, as they do in DailyRewardData.Apply.
                throw new System.NotImplementedException();
        }
    }

    Color GetRewardIconColor(DailyRewardType dailyRewardType)
    {
        switch (dailyRewardType)
        {
            case DailyRewardType.AdCoin:
                return adCoinIconColor;
            case DailyRewardType.RawPrescoin:
                return rawPrescoinIconColor;
            case DailyRewardType.Prescoin:
                return prescoinIconColor;
            default:
                throw new System.NotImplementedException();
        }
    }
}
