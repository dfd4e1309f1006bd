using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FMod
{
    /// <summary>
    /// Ad settings kept in PlayerPrefs, and the lookup of the ad sources in the scene.
    /// </summary>
    public static class Ads
    {
        private const string EnableInterAndBannerKey = "Ads_EnableInterAndBanner";
        private const string RewardedAdsCompletedCountKey = "Ads_RewardedAdsCompletedCount";

        /// <summary>
        /// True until the player buys the removal of interstitial and banner ads. Rewarded ads do
        /// not depend on it.
        /// </summary>
        public static bool EnableInterAndBanner
        {
            get { return PlayerPrefs.GetInt(EnableInterAndBannerKey, 1) == 1; }
            set
            {
                PlayerPrefs.SetInt(EnableInterAndBannerKey, value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Rewarded ads watched to the end, over every session.
        /// </summary>
        public static int RewardedAdsCompletedCount
        {
            get { return PlayerPrefs.GetInt(RewardedAdsCompletedCountKey, 0); }
        }

        internal static void CountCompletedRewardedAds()
        {
            PlayerPrefs.SetInt(RewardedAdsCompletedCountKey, RewardedAdsCompletedCount + 1);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// The ad sources are components: every enabled one on an active object in the scene is
        /// found, in scene order.
        /// </summary>
        internal static List<T> FindSources<T>() where T : class
        {
            return Object.FindObjectsOfType<MonoBehaviour>().Where(source => source.enabled).OfType<T>().ToList();
        }
    }
}
