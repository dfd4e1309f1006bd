/*
 * Reports the player's level, kill count, hat score and debris score to leaderboards through
 * Unity's Social API. Each report goes out only while the local user is authenticated. Each
 * component instance waits firstReportDelay seconds after Awake and then sends all four, but only
 * if no report has gone out since startup, as tracked by the static sentOnce.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MultiLeaderboard : MonoBehaviour {

    

    [SerializeField]
    private float firstReportDelay = 10f;

    /// <summary>
    /// Static, so it is shared by every instance and stays set for the rest of the process.
    /// </summary>
    private static bool sentOnce = false;

    
    

    public static void ReportLevelToLeaderboards() {
        
        // The cast turns PlayerLevel into the long score that ReportScore takes.
        ReportToLeaderBoard((long)Entry.Instance.playerDataObject.Data.PlayerLevel, "LEADERBOARD_ID_LEVEL", "Level");
    }

    public static void ReportKillsToLeaderboards() {
        ReportToLeaderBoard(Entry.Instance.playerDataObject.Data.StickmanKilledCount, "LEADERBOARD_ID_KILLS", "kills");
    }

    public static void ReportHatScoreToLeaderboards() {
        ReportToLeaderBoard(Entry.Instance.playerDataObject.Data.HatScore, "LEADERBOARD_ID_HAT", "Hat");
    }

    public static void ReportDebrisScoreToLeaderboard() {
        ReportToLeaderBoard(Entry.Instance.playerDataObject.Data.DebrisScore, "LEADERBOARD_ID_DEBRIS", "Debris");
    }


    public static void ReportToLeaderBoard(long score, string mobileLeaderboardId, string steamLeaderoardId) {
        // 리더보드 로그인 안돼있으면 실행 안함
        if (Social.localUser.authenticated) {
            // sentOnce becomes true as soon as the call is issued for an authenticated user,
            // because no result callback is passed.
            Social.ReportScore(score, mobileLeaderboardId, null);
            sentOnce = true;

        }

    }

    public void Awake() {
        StartCoroutine(SendFirstReport());
    }

    private IEnumerator SendFirstReport() {
        yield return new WaitForSeconds(firstReportDelay); //첫 리포트는 게임 시작시 지연이 있기 때문에 딜레이 적용
        // Skips the batch if any report already went out during the delay.
        if (!sentOnce) {
            ReportLevelToLeaderboards();
            ReportKillsToLeaderboards();
            ReportHatScoreToLeaderboards();
            ReportDebrisScoreToLeaderboard();
        }
    }


}
