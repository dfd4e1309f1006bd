using UnityEngine;

namespace FMod
{
    /// <summary>
    /// Shows the rating prompt when its logic says so for the next threshold; the thresholds
    /// already asked are kept in PlayerPrefs, so each is asked once.
    /// </summary>
    public class AskRatingController : MonoBehaviour
    {
        private const string ThresholdKey = "AskRating_thresholdId";

        [SerializeField] private AskRatingLogic logic;
        [SerializeField] private GameObject prompt;

        public void Update()
        {
            int thresholdId = PlayerPrefs.GetInt(ThresholdKey, 0);
            // The game counts no games; its logic asks by unlocked balls.
            if (prompt.activeSelf || !logic.ShouldAskRating(thresholdId, 0f)) return;

            PlayerPrefs.SetInt(ThresholdKey, thresholdId + 1);
            PlayerPrefs.Save();
            prompt.SetActive(true);
        }
    }
}
