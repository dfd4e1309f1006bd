/*
 * Supplies the tap boost's state to the CardBooster base: its last boost time and boosted flag are
 * stored on PlayerData, its maximum length comes from GameBalance, and starting a boost logs an
 * analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardTapBooster : CardBooster
{
    protected override long GetLastTimeBoosted()
    {
        return playerData.LastTimeTapBoosted;
    }

    protected override double GetMaxDuration()
    {
        return gameBalance.tapBoostDuration;
    }

    protected override void SetBoostedState(bool isBoosted)
    {
        playerData.IsTapBoosted = isBoosted;
    }

    protected override void SetLastTimeBoosted(long ticks)
    {
        playerData.LastTimeTapBoosted = ticks;
    }

    protected override void OnStartedBoost()
    {
        MyAnalytics.LogActivateTapx10();
    }
}
