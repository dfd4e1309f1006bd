using UnityEngine;
using GooglePlayGames;
using UnityEngine.Serialization;
using UnityEngine.SocialPlatforms;

namespace FMod
{
    /// <summary>
    /// Singleton kept across scenes that reports scores through Social to two leaderboards.
    /// </summary>
    public class SocialScore : MonoBehaviour {
        public static SocialScore Instance { get; private set; }

        /// <summary>
        /// FormerlySerializedAs keeps values saved under the old field name leaderboardId.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("leaderboardId")]
        MString mostRecentLeaderboardId;
        [SerializeField]
        MString bestScoreLeaderboardId;

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                DestroyImmediate(gameObject);
            }
        }

        public void SubmitMostRecentScore(long score)
        {
            // submit score before finishing, because this is final score
            if (Application.isEditor)
            {
                // In the editor the score is only logged and never reported.
                Debug.Log($"Submitted most recent score: {score}");
                return;
            }

            // ReportScore takes a string id, so MString converts to string here. A null callback
            // means the result is ignored.
            Social.ReportScore(score, mostRecentLeaderboardId, null);
        }

        public void SubmitBestScore(long score)
        {
            // submit score before finishing, because this is final score
            if (Application.isEditor)
            {
                Debug.Log($"Submitted best score: {score}");
                return;
            }
            Social.ReportScore(score, bestScoreLeaderboardId, null);
        }
    }
}
