namespace FMod
{
    /// <summary>
    /// Called once when a rewarded ad closes: true when it was watched to the end, false when it
    /// was skipped or could not be shown.
    /// </summary>
    public delegate void RewardedAdsClosedCallback(bool isCompleted);
}
