/*
 * Holds the list of hats and derives each hat's score from its weight; HatInfo describes one hat
 * and its rewards.
 */
using System.Collections.Generic;
using UnityEngine.Serialization;
using UnityEngine;

[CreateAssetMenu(fileName = "HatsSetting", menuName = "Idle Balls/HatsSetting")]
public class HatsSetting : ScriptableObject
{
    [SpaceAttribute]
    public List<HatInfo> hats;

    [SerializeField] float scoreBase = 10;
    [SerializeField] float weightBase = 1;

    public int GetScore(int hatId)
    {
        // Score falls as weight rises and is truncated: 10 * 1 / 0.5 gives 20, and weight 3 gives
        // 3.33, so 3.
        return (int)(scoreBase * weightBase / hats[hatId].weight);
    }
}


[System.Serializable]
public struct HatInfo
{
    [FormerlySerializedAs("Name")]
    public string name;
    public Sprite sprite;
    public string description;

    [SpaceAttribute]
    public float weight;

    public float nextBallPricePercentage;
    public double minRewardValue;

    [SpaceAttribute]
    public string sharingImageUrl;

    /// <summary>
    /// Lower weights give more coins, truncated: weight 0.25 gives 4, and any weight above 1 gives
    /// 0.
    /// </summary>
    public long RawPresCoinsReward => (long)(1 / weight);
    /// <summary>
    /// The coin reward is a percentage-based value from InterAdsRewardController plus a fixed
    /// minimum.
    /// </summary>
    public double GetRewardValue() => InterAdsRewardController.GetCoinsValue(nextBallPricePercentage) + minRewardValue;
}
