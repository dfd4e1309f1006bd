/*
 * Reports tutorial completion to analytics once, the first time a rewarded ad closes while the
 * completed rewarded-ads count is at or above a threshold. The threshold defaults to 4 and follows
 * a remote setting once one arrives, and a saved PlayerPrefs flag disables the listeners in later
 * runs.
 */
using UnityEngine;

public class TutorialEventLogger : MonoBehaviour
{
    private const string TutorialRewardedCountRemoteKey = "TutorialRewardedCount";
    private const string SentTutorialEventKey = "SentTutorialEvent";
    private const int DefaultTutorialRewardedCount = 4;

    private int tutorialRewardedCount;
    private bool sentTutorialEvent;

    public void Awake()
    {
        tutorialRewardedCount = DefaultTutorialRewardedCount;
        // A saved 1 means completion was already reported, so the handlers are never attached.
        sentTutorialEvent = PlayerPrefs.GetInt(SentTutorialEventKey, 0) == 1;

        if (!sentTutorialEvent) ListenToEvents();
    }

    public void OnDestroy()
    {
        UnlistenToEvents();
    }

    private void ListenToEvents()
    {
        RemoteSettings.Updated += RemoteSettings_Updated;
        FMod.RewardedAds.OnClosedAds += RewardedAds_OnClosedAds;
    }

    private void UnlistenToEvents()
    {
        RemoteSettings.Updated -= RemoteSettings_Updated;
        FMod.RewardedAds.OnClosedAds -= RewardedAds_OnClosedAds;
    }

    private void RewardedAds_OnClosedAds(bool isCompleted)
    {
        TrySendTutorialEvent();
    }

    private void RemoteSettings_Updated()
    {
        // The value stays 4 until remote settings update; a missing key also gives 4.
        tutorialRewardedCount = RemoteSettings.GetInt(TutorialRewardedCountRemoteKey, DefaultTutorialRewardedCount);
    }

    private void TrySendTutorialEvent()
    {
        // With the default of 4, closing an ad when the count is 3 does nothing, and a later close
        // at 4 or more reports.
        if (FMod.Ads.RewardedAdsCompletedCount >= tutorialRewardedCount)
        {
            FMod.Analytics.LogSE_CompleteTutorial(true);

            // Detaching the handlers and saving the flag stop any repeat report, now or after a
            // restart.
            UnlistenToEvents();
            PlayerPrefs.SetInt(SentTutorialEventKey, 1);
            PlayerPrefs.Save();
        }
    }
}
