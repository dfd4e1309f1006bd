/*
 * Logs a one-time engaged achievement to analytics once the completed rewarded-ads count reaches a
 * threshold, checking each time a rewarded ad closes. The threshold starts at 9 and can be
 * replaced by a remote setting, and a PlayerPrefs flag stops it from subscribing again after it
 * has fired.
 */
using UnityEngine;

public class EngagedEventLogger : MonoBehaviour
{
    private const string EngagedRewardedCountRemoteKey = "EngagedRewardedCount";
    private const string SentEngagedEventKey = "SentEngagedEvent";
    private const int DefaultEngagedRewardedCount = 9;

    private int engagedRewardedCount;
    private bool sentEngagedEvent;

    public void Awake()
    {
        engagedRewardedCount = DefaultEngagedRewardedCount;
        // A stored 1 means the event was logged in an earlier run, so no handlers are attached.
        sentEngagedEvent = PlayerPrefs.GetInt(SentEngagedEventKey, 0) == 1;

        if (!sentEngagedEvent) ListenToEvents();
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
        TrySendEngagedEvent();
    }

    private void RemoteSettings_Updated()
    {
        // Until remote settings update, the default of 9 applies; a missing key also yields 9.
        engagedRewardedCount = RemoteSettings.GetInt(EngagedRewardedCountRemoteKey, DefaultEngagedRewardedCount);
    }

    private void TrySendEngagedEvent()
    {
        // With a remote value of 5, the first ad close where the count is 5 or more logs the
        // event.
        if (FMod.Ads.RewardedAdsCompletedCount >= engagedRewardedCount)
        {
            FMod.Analytics.LogSE_CompleteAchievement("EngagedEvent");

            // Unsubscribing and persisting the flag keep the event from being logged again in this
            // session or later ones.
            UnlistenToEvents();
            PlayerPrefs.SetInt(SentEngagedEventKey, 1);
            PlayerPrefs.Save();
        }
    }
}
