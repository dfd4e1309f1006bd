/*
 * Tracks ads that were shown but never closed and reports them through analytics. Each show event
 * raises a counter for its ad type and each close lowers it, and both counters are written to
 * PlayerPrefs at once. An ad still open when the app dies therefore leaves a positive count on
 * disk. On the next Start those stored counts are logged and reset before any events are
 * subscribed; OnApplicationQuit logs them too, with an "OnQuit" suffix.
 */
using UnityEngine;

namespace FMod
{
    public class BrokenAdsLogger : MonoBehaviour
    {
        private const string InterstitialAdsCountKey = "BrokenLogger_Inter";
        private const string RewardedAdsCountKey = "BrokenLogger_Rewarded";


        private int currentInterAdsCount;
        private int currentRewardedAdsCount;


        public void Start()
        {
            LoadAdsCount();
            // Runs before subscribing, so counts left by the previous session are reported apart
            // from new shows. Example: a stored interstitial count of 1 logs BrokenInterAds with
            // value 1 and then resets to 0.
            TryLogBrokenAds();

            InterstitialAds.OnShowAds += OnShowedInterAds;
            InterstitialAds.OnClosedAds += OnClosedInterAds;
            RewardedAds.OnShowAds += OnShowedRewarded;
            RewardedAds.OnClosedAds += OnClosedRewarded;
        }

        public void OnDestroy()
        {
            InterstitialAds.OnShowAds -= OnShowedInterAds;
            InterstitialAds.OnClosedAds -= OnClosedInterAds;
            RewardedAds.OnShowAds -= OnShowedRewarded;
            RewardedAds.OnClosedAds -= OnClosedRewarded;
        }


        private void TryLogBrokenAds(string suffix = "")
        {
            // Zero or negative counts are not logged, but ResetAdsCount still clears them.
            if (currentRewardedAdsCount > 0)
            {
                Analytics.LogEvent("BrokenRewardedAds" + suffix, currentRewardedAdsCount);
            }

            if (currentInterAdsCount > 0)
            {
                Analytics.LogEvent("BrokenInterAds" + suffix, currentInterAdsCount);
            }

            ResetAdsCount();
        }

        public void OnApplicationQuit()
        {
            TryLogBrokenAds("OnQuit");
        }

        private void OnShowedInterAds()
        {
            currentInterAdsCount += 1;
            SaveAdsCount();
        }

        private void OnClosedInterAds()
        {
            currentInterAdsCount -= 1;
            SaveAdsCount();
        }

        private void OnShowedRewarded()
        {
            currentRewardedAdsCount += 1;
            SaveAdsCount();
        }

        /// <summary>
        /// The completion flag is ignored; skipped and completed rewarded ads both count as closed.
        /// </summary>
        private void OnClosedRewarded(bool isCompleted)
        {
            currentRewardedAdsCount -= 1;
            SaveAdsCount();
        }


        private void LoadAdsCount()
        {
            currentInterAdsCount = PlayerPrefs.GetInt(InterstitialAdsCountKey, 0);
            currentRewardedAdsCount = PlayerPrefs.GetInt(RewardedAdsCountKey, 0);
        }

        private void ResetAdsCount()
        {
            currentInterAdsCount = 0;
            currentRewardedAdsCount = 0;
            PlayerPrefs.SetInt(InterstitialAdsCountKey, 0);
            PlayerPrefs.SetInt(RewardedAdsCountKey, 0);
            PlayerPrefs.Save();
        }

        private void SaveAdsCount()
        {
            PlayerPrefs.SetInt(InterstitialAdsCountKey, currentInterAdsCount);
            PlayerPrefs.SetInt(RewardedAdsCountKey, currentRewardedAdsCount);
            PlayerPrefs.Save();
        }
    }
}
