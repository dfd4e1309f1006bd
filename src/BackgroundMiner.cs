/*
 * Computes the coins and raw pres coins earned while the game was away and hands them to the
 * player. On Awake and on regaining focus, it adds the reward for the offline time to totals
 * stored in player data. It then either collects them silently, right after a full-screen ad, or
 * opens a collect panel. Collect pays out with an optional multiplier and clears the stored
 * totals.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class BackgroundMiner : MonoBehaviour
{
    /// <summary>
    /// The same cap as the 43200-second clamp in GetBackgroundCoins (12 × 3600).
    /// </summary>
    public const float MaxTimeInHours = 12f;
    private const float MinTimeFromLastCloseFullAds = 5f;  // second


    [SerializeField] private GameObject collectPanel = null;

    [SerializeField] private CountingText coinsValueText = null;
    [SerializeField] private float minCoinsToShow = 50f;

    [Space]
    [SerializeField] private UnityEvent onCollect = new UnityEvent();

    [Header("Test")]
    [SerializeField] private float test_SecondsPassed = 60;

    private PlayerData playerData;
    private GameBalance gameBalance;

    public void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;
        gameBalance = Entry.Instance.gameBalance;

        if (playerData.LastTimeSaved > 0)
        {
            ShowAndUpdateCollectPanel();
        }
    }

    public void OnApplicationFocus(bool focus)
    {
        if (focus && Entry.Instance.playerDataObject.Data.LastTimeSaved > 0)
        {
            ShowAndUpdateCollectPanel();
        }
    }

    private void CalculateBackgroundReward()
    {
        var timeSpan = Entry.Instance.LastOfflineTimeSpan;

        // Each call adds to backgroundStorage instead of replacing it, so unclaimed rewards
        // accumulate until they are collected.
        playerData.backgroundStorage += GetBackgroundCoins((float)timeSpan.TotalSeconds);

        long unreceivedRawPresCoinsByIdling
            = (long)(timeSpan.TotalMinutes / Entry.Instance.gameBalance.minutesIdlePerRawPresCoin);
        playerData.unreceivedRawPresCoinsByIdling += unreceivedRawPresCoinsByIdling > 0 ? unreceivedRawPresCoinsByIdling : 0;
    }

    public double GetBackgroundCoins(float secondsPassed, bool includeCorruptedBall = true)
    {
        // Example: a total ball value of 10, 3600 seconds and 2 hits per second give 72000 coins;
        // any time over 12 hours counts as 12 hours.
        float fixedSecondsPassed = Mathf.Clamp(secondsPassed, 0, 43200f);
        return GetTotalBallsValue() * fixedSecondsPassed * gameBalance.ballHitPerSecond;
    }

    public double GetTotalBallsValue()
    {
        double sum = 0;

        // Sums every owned ball, whatever its enabled or corrupted state.
        for (int i = 0; i < playerData.BallsCount; i++)
        {
            sum += gameBalance.GetBallCoinsValue(i, playerData.GetBallLevel(i));
        }

        return sum;
    }
    
    private void ShowAndUpdateCollectPanel()
    {
        // With the master weapon unlocked, no offline reward is added or shown.
        if (playerData.IsUnlockedMasterWeapon)
        {
            return;
        }
            
        CalculateBackgroundReward();

        double backgroundStorage = Entry.Instance.playerDataObject.Data.backgroundStorage;
        var tracker = Entry.Instance.showingFullAdsTracker;
        // If a full-screen ad closed under 5 seconds ago, or was shown and has not closed since,
        // the reward is paid at ×1 without the panel.
        if ((DateTime.Now - tracker.LastTimeCloseFullAds).TotalSeconds < MinTimeFromLastCloseFullAds
            || tracker.LastTimeCloseFullAds < tracker.LastTimeShowFullAds)
        {
            // just been shown up ads
            CollectSilently(1);
            return;
        }

        // Below the threshold the storage is kept for a later check.
        if (backgroundStorage >= minCoinsToShow)
        {
            collectPanel.SetActive(true);
            coinsValueText.SetValueRange(0, backgroundStorage);
        }
    }


    public void Collect(float multiplier = 1f)
    {
        CollectSilently(multiplier);
        onCollect.Invoke();

        if (multiplier > 1f)
        {
            MyAnalytics.LogCollectBackgroundX2();
        }
    }

    private static void CollectSilently(float multiplier)
    {
        var playerDataObject = Entry.Instance.playerDataObject;
        PlayerData playerData = playerDataObject.Data;
        double backgroundStorage = playerData.backgroundStorage * multiplier;
        long unreceivedRawPresCoinsByIdling = (long)(playerData.unreceivedRawPresCoinsByIdling * multiplier);

        // Totals are cleared and the save time is reset before paying out, so the same offline
        // period is not paid again.
        playerData.backgroundStorage = 0;
        playerData.unreceivedRawPresCoinsByIdling = 0;
        playerData.LastTimeSaved = System.DateTime.Now.Ticks;
        playerData.AddCoins(backgroundStorage);
        Entry.Instance.collectedCoinsEffect.CollectCoins(backgroundStorage);
        if (unreceivedRawPresCoinsByIdling > 0)
        {
            // This call also credits the raw pres coins to player data, not just the effect.
            Entry.Instance.addRawPresCoinsEffect.AddRawPresCoins(unreceivedRawPresCoinsByIdling);
        }
    }

    [ContextMenu("Test_ShowMinedCoins")]
    private void Test_ShowMinedCoins()
    {
        var value = GetBackgroundCoins(test_SecondsPassed);
        Debug.LogFormat("Mined coins: {0}", BigNumberStringUnited.ToLargeNumberString(value));
    }
}
