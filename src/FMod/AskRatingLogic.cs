/*
 * Abstract component that decides from a threshold id and a games count whether to ask for a
 * rating.
 */
using UnityEngine;

namespace FMod
{
    public abstract class AskRatingLogic : MonoBehaviour
    {
        public abstract bool ShouldAskRating(int thresholdId, float gamesCount);
    }
}
