/*
 * Supplies the collect boost's state to the CardBooster base: its last boost time and boosted flag
 * are stored on PlayerData, its maximum length comes from GameBalance, and starting a boost logs
 * an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardCollectBooster : CardBooster
{
    protected override long GetLastTimeBoosted()
    {
        return playerData.LastTimeCollectBoosted;
    }

    protected override double GetMaxDuration()
    {
        return gameBalance.collectBoostDuration;
    }

    protected override void SetBoostedState(bool isBoosted)
    {
        playerData.IsCollectBoosted = isBoosted;
    }

    protected override void SetLastTimeBoosted(long ticks)
    {
        playerData.LastTimeCollectBoosted = ticks;
    }

    protected override void OnStartedBoost()
    {
        MyAnalytics.LogActivateCollectx2();
    }
}
