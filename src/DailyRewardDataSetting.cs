/*
 * An asset holding the reward list, indexed by consecutive day; GetRewardData throws for an index
 * outside the list.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DailyRewardDataSetting", menuName = "Idle Balls/DailyRewardDataSetting")]
public class DailyRewardDataSetting : ScriptableObject
{
    [SerializeField] List<DailyRewardData> dailyRewards;

    public DailyRewardData GetRewardData(int id)
    {
        return dailyRewards[id];
    }
}
