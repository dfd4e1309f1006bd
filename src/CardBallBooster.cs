/*
 * Ball boost version of CardBooster. It reads and writes the ball boost start ticks and boosted
 * flag in player data, takes its length from ballBoostDuration and logs analytics when a boost
 * starts.
 */
using UnityEngine;

public class CardBallBooster : CardBooster
{
    protected override long GetLastTimeBoosted()
    {
        return playerData.LastTimeBallBoosted;
    }

    protected override double GetMaxDuration()
    {
        return gameBalance.ballBoostDuration;
   }

    protected override void OnStartedBoost()
    {
        MyAnalytics.LogActivatePowerx2();
    }

    protected override void SetBoostedState(bool isBoosted)
    {
       playerData.IsBallBoosted = isBoosted;
    }

   protected override void SetLastTimeBoosted(long ticks)
    {
        playerData.LastTimeBallBoosted = ticks;
    }
}
