using UnityEngine;
using UnityEngine.Advertisements;

namespace FMod
{
    /// <summary>
    /// Rewarded videos from the Unity Ads network; a monetizable source that RewardedAds finds in the scene.
    /// </summary>
    public class UnityRewardedAds : MonoBehaviour, IRewardedAds
    {
        public string AdId => UnityRewardedAdsConfig.PlacementId;

        public bool IsAvailable => Advertisement.IsReady(UnityRewardedAdsConfig.PlacementId);

        public bool IsMonetizable => true;

        public void Show(RewardedAdsClosedCallback onClosedCallback)
        {
            Advertisement.Show(UnityRewardedAdsConfig.PlacementId, new ShowOptions {
                resultCallback = result => {
                    if (onClosedCallback != null)
                    {
                        onClosedCallback(result == ShowResult.Finished);
                    }
                }
            });
        }
    }
}
