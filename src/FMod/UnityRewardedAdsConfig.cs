/*
 * Holds the constant placement id string for rewarded video ads.
 */
using UnityEngine;

namespace FMod
{
    public class UnityRewardedAdsConfig
    {
        public const string PlacementId = "rewardedVideo";
    }
}
