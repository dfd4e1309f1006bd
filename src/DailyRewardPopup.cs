/*
 * Builds one reward view per slot on Awake. On collect, it applies today's reward, marks it as
 * collected and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardPopup : MonoBehaviour
{
    [SerializeField] RewardItemView rewardItemViewPrototype;
    [SerializeField] List<RectTransform> rewardSlots;

    public void Awake()
    {
        InitRewardItems();
    }

    public void CollectReward()
    {
        int currentConsecutiveDay = DailyRewardTracker.CurrentConsecutiveDay;
        // The day is read before Collect, so the same index drives both the reward and the
        // analytics event.
        Entry.Instance.dailyRewardDataSetting.GetRewardData(currentConsecutiveDay).Apply();
        DailyRewardTracker.Collect();
        gameObject.SetActive(false);

        MyAnalytics.LogCollectDailyReward(currentConsecutiveDay);
    }

    void InitRewardItems()
    {
        for (int i = 0; i < rewardSlots.Count; i++)
        {
            RectTransform slot = rewardSlots[i];
            RewardItemView rewardItemView;

            // The prototype itself serves slot 0 and is not reparented; each later slot gets a
            // clone parented to it.
            if (i == 0)
            {
                rewardItemView = rewardItemViewPrototype;
            }
            else
            {
                rewardItemView = Instantiate(rewardItemViewPrototype, slot);
            }

            rewardItemView.ExpandSize();
            // Day index i selects reward data i, so the reward list needs at least as many entries
            // as there are slots.
            rewardItemView.SetDay(i);
        }
    }
}
