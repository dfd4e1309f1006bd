/*
 * Allows a rating prompt once the player's ball count reaches the threshold at the given index; an
 * index past the list returns false, and gamesCount is ignored.
 */
using FMod;
using System.Collections.Generic;
using UnityEngine;

public class GameAskRatingLogic : AskRatingLogic
{
    [SerializeField] private List<int> ballsUnlockedThresholds = new List<int>();

    public override bool ShouldAskRating(int thresholdId, float gamesCount)
    {
        if (thresholdId >= ballsUnlockedThresholds.Count)
            return false;
        return ballsUnlockedThresholds[thresholdId] <= Entry.Instance.playerDataObject.Data.BallsCount;
    }
}
