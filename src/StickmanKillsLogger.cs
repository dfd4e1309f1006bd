/*
 * Counts stickman kills. Each time a new stickman is about to spawn, except for the first spawn,
 * it increments the saved kill count and reports it to the leaderboards and to analytics.
 */
using UnityEngine;

public class StickmanKillsLogger : MonoBehaviour
{
    private PlayerData playerData;

    public void Start()
    {
        playerData = Entry.Instance.playerDataObject.Data;

        HandleOldVersion();

        StickmanManager.OnBeforeNewStickmanBorn += StickmanManager_OnBeforeNewStickmanBorn;
    }

    public void OnDestroy()
    {
        StickmanManager.OnBeforeNewStickmanBorn -= StickmanManager_OnBeforeNewStickmanBorn;
    }

    private void StickmanManager_OnBeforeNewStickmanBorn()
    {
        // The first spawn of a session, or the first after a reset, replaces no killed stickman,
        // so it is not counted.
        if (Entry.Instance.stickmanMan.IsFirstStickman)
        {
            return;
        }

        playerData.StickmanKilledCount++;
        MultiLeaderboard.ReportKillsToLeaderboards();
        MyAnalytics.LogStickmanDied();
    }

    private void HandleOldVersion()
    {
        // Seeds the kill count from the player level when a levelled player has no kills recorded.
        // Level 7 gives 7 kills, and a fractional level is truncated.
        if (playerData.PlayerLevel > 0 && playerData.StickmanKilledCount == 0)
        {
            playerData.StickmanKilledCount = (int)playerData.PlayerLevel;
        }
    }
}
