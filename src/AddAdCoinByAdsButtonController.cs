/*
 * Switches a rewarded-ad button between two UnityEvents depending on whether a monetizable
 * rewarded ad is available. It grants one ad coin when a watched ad completes.
 */
using FMod;
using UnityEngine;
using UnityEngine.Events;

public class AddAdCoinByAdsButtonController : ValueDisplayer<bool>
{
    [SerializeField] private UnityEvent onAvailable = null;
    [SerializeField] private UnityEvent onNotAvailable = null;

    public void ShowAd()
    {
        RewardedAds.ShowMonetizable(OnFinishedWatchingAds);
    }

    protected override void Display(bool currentValue)
    {
        if (currentValue)
        {
            onAvailable?.Invoke();
        }
        else
        {
            onNotAvailable?.Invoke();
        }
    }

    protected override bool GetCurrentValue()
    {
        return RewardedAds.IsMonetizableAdsAvailable;
    }

    private void OnFinishedWatchingAds(bool isCompleted)
    {
        // An ad closed before completion grants nothing and logs nothing.
        if (isCompleted)
        {
            Entry.Instance.playerDataObject.Data.AddAdCoins(1);
            MyAnalytics.LogAddAdCoinsByRewardedAds();
        }
    }
}
