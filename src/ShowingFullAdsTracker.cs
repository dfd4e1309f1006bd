/*
 * Tracks whether a full-screen ad is currently showing and when one was last shown and closed. It
 * listens to the show and close events of the rewarded, AdMob rewarded and interstitial ad sources
 * from Awake to OnDestroy.
 */
using System;
using UnityEngine;

public class ShowingFullAdsTracker : MonoBehaviour
{
    public bool IsShowingFullAds { get; private set; }
    /// <summary>
    /// DateTime.MinValue means no ad has been closed or shown since this component awoke. The times
    /// are local, from DateTime.Now.
    /// </summary>
    public DateTime LastTimeCloseFullAds { get; private set; } = DateTime.MinValue;
    public DateTime LastTimeShowFullAds { get; private set; } = DateTime.MinValue;

    private void Awake()
    {
        FMod.RewardedAds.OnShowAds += OnShow;
        FMod.RewardedAds.OnClosedAds += RewardedAds_OnClosedAds;

        FMod.AdmobReward.OnAdmobRewardedAdsClosed += OnClose;

        FMod.InterstitialAds.OnShowAds += OnShow;
        FMod.InterstitialAds.OnClosedAds += OnClose;
    }

    private void OnDestroy()
    {
        FMod.RewardedAds.OnShowAds -= OnShow;
        FMod.RewardedAds.OnClosedAds -= RewardedAds_OnClosedAds;
        FMod.AdmobReward.OnAdmobRewardedAdsClosed -= OnClose;
        FMod.InterstitialAds.OnShowAds -= OnShow;
        FMod.InterstitialAds.OnClosedAds -= OnClose;
    }

    /// <summary>
    /// The completion flag is ignored, so a skipped rewarded ad counts as closed just as a finished
    /// one does.
    /// </summary>
    private void RewardedAds_OnClosedAds(bool isCompleted)
    {
        OnClose();
    }

    private void OnShow()
    {
        IsShowingFullAds = true;
        LastTimeShowFullAds = DateTime.Now;
    }

    private void OnClose()
    {
        IsShowingFullAds = false;
        LastTimeCloseFullAds = DateTime.Now;
    }
}
