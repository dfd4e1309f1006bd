/*
 * Corrupts random balls for a given theme but always leaves at least minUncorruptedBalls healthy.
 * All three entry points pass their target count through GetFinalBallsCountToCorrupt and then hand
 * the corruption to the shared corruption manager. The forced and ratio paths skip the manager's
 * global limit, and TryCorruptBalls applies it.
 */
using UnityEngine;

public class BallsCorrupter : MonoBehaviour
{
    [SerializeField]
    private int themeId;
    [SerializeField]
    private int minUncorruptedBalls;

    public void ForceCorruptBalls(int count)
    {
        int finalBallsCount = GetFinalBallsCountToCorrupt(count);
        if (finalBallsCount > 0)
        {
            Entry.Instance.ballsCorruptionManager.TryCorruptRandomBalls(finalBallsCount, false, themeId);
        }
    }

    public void TryCorruptBalls(int count)
    {
        int finalBallsCount = GetFinalBallsCountToCorrupt(count);
        if (finalBallsCount > 0)
        {
            Entry.Instance.ballsCorruptionManager.TryCorruptRandomBalls(finalBallsCount, true, themeId);
        }
    }

    public void CorruptRatioOfBalls(float ratio)
    {
        // The ratio is applied to all balls, corrupted ones included, and truncated, so 7 balls ×
        // 0.5 gives 3.
        int ballsCount = (int)(Entry.Instance.playerDataObject.Data.BallsCount * ratio);
        int finalBallsCount = GetFinalBallsCountToCorrupt(ballsCount);

        if (finalBallsCount > 0)
        {
            Entry.Instance.ballsCorruptionManager.TryCorruptRandomBalls(finalBallsCount, false, themeId);
        }
    }

    /// <summary>
    /// Returns the target, capped by the number of healthy balls above the reserve. For example,
    /// with 8 healthy balls, a reserve of 3 and a target of 10, the result is 5; a target of 2
    /// gives 2; with 3 healthy balls the result is 0.
    /// </summary>
    private int GetFinalBallsCountToCorrupt(int targetCount)
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        int ballsCount = playerData.BallsCount;
        int uncorruptedCount = 0;
        for (int i = 0; i < ballsCount; i++)
        {
            if (playerData.IsBallCorrupted(i) == false)
            {
                uncorruptedCount++;
            }
        }
        int finalCorruptedBalls = uncorruptedCount - minUncorruptedBalls;
        if (finalCorruptedBalls > targetCount)
        {
            return targetCount;
        }
        else if (finalCorruptedBalls <= 0)
        {
            return 0;
        }

        return finalCorruptedBalls;
    }
}
