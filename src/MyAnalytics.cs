/*
 * A persistent singleton that sends session, gameplay and purchase events through the Analytics
 * class. Awake keeps the first instance and destroys later copies. It then loads or records the
 * install time in PlayerPrefs, starts a coroutine that logs minutes played every two real-time
 * minutes, and subscribes to remote settings and music changes. Start logs the retention day and
 * the first LateUpdate logs the loading time. The static Log methods each map one game action to a
 * named event, some with a parameter dictionary. Purchases are logged net of the store's cut.
 */
using System.Collections.Generic;
using UnityEngine.Purchasing;
using FMod;
using System;
using UnityEngine;
using SL;

public class MyAnalytics : MonoBehaviour {
    /// <summary>
    /// PlayerPrefs key holding the install time as DateTime ticks stored in a string.
    /// </summary>
    private const string InstalledTimeKey = "InstalledTime";

    private const string FirstIAPInitiationKey = "FirstIAPInit";
    private const string FirstIAPSuccessKey = "FirstIAPSuccess";

    /// <summary>
    /// Each coroutine tick waits 2 × 60 = 120 real seconds and adds 2 to minutesInGame.
    /// </summary>
    private const int MinutesInGameStep = 2;
    private const int MinutesInGameMax = 60;

    /// <summary>
    /// LogTouches stops counting once this many touches have been logged.
    /// </summary>
    private const int MaxTouches = 5;

    private const int LoadingTimeInterval = 5;

    /// <summary>
    /// Share of the price kept by the store: 0.3 means 70% is logged as revenue. Remote settings
    /// can replace it under the key below.
    /// </summary>
    private const float DefaultIAPRevenueCutRate = 0.3f;
    private const string IAPRevenueCutRateRemoteKey = "IAPRevenueCutRate";

    public static float IAPRevenueCutRate { get; private set; }

    public static MyAnalytics Instance { get; private set; }

    private int touchesCount = 0;

    private static DateTime installedTime;

    /// <summary>
    /// Loads lazily on first read, so static callers get a value even before Awake has run.
    /// </summary>
    public static DateTime InstalledTime {
        get {
            if (!loadedInstalledTime) {
                LoadInstalledTime();
            }
            return installedTime;
        }
    }

    /// <summary>
    /// Local wall-clock time since install, not time spent playing.
    /// </summary>
    public static TimeSpan RealTimeSinceInstalled { get { return DateTime.Now - InstalledTime; } }

    private static bool loadedInstalledTime = false;

    private bool loggedLoadingTime = false;

    /// <summary>
    /// Static and never reset, so the total keeps growing for the life of the process.
    /// </summary>
    private static int minutesInGame = 0;

    
    public void Awake() {
        // A later copy destroys its whole GameObject and returns before subscribing or starting
        // the coroutine.
        if (Instance != null) {
            Destroy(this.gameObject);
            return;
        }

        Instance = this;
        LoadInstalledTime();

        StartCoroutine(LogInGameTimeAsync());


        // The default holds until RemoteSettings.Updated fires; if the key is missing then,
        // GetFloat returns the default again.
        IAPRevenueCutRate = DefaultIAPRevenueCutRate;
        RemoteSettings.Updated += RemoteSettings_Updated;

        SoundManager.OnMusicIdChanged += SoundManager_OnMusicIdChanged;

        // Keeps the object across scene loads so the coroutine and event handlers stay alive.
        DontDestroyOnLoad(this.gameObject);
    }

    private void SoundManager_OnMusicIdChanged() {
        // Logs the new music ID with a count of 1 each time the track changes.
        Analytics.LogEvent("ChangedMusic", "MusicId", SoundManager.MusicId, 1);
    }

    private void RemoteSettings_Updated() {
        IAPRevenueCutRate = RemoteSettings.GetFloat(IAPRevenueCutRateRemoteKey, DefaultIAPRevenueCutRate);
    }

    public void Start() {
        LogRetentionDay();
    }

    // 모든 프레임에서 마지막에 수행
    public void LateUpdate() {
        // Only the first LateUpdate logs, sending the seconds since app start as the loading time.
        if (!loggedLoadingTime) {
            Analytics.LogEvent("LoadingTime", Time.realtimeSinceStartup);
            loggedLoadingTime = true;
        }
    }


    /*접속 일차*/
    private void LogRetentionDay() {
        // Compares calendar dates, not elapsed hours: installing at 23:59 and opening at 00:01
        // counts as day 1.
        double totalDays = (DateTime.Now.Date - InstalledTime.Date).TotalDays;

        var eventParameters = new Dictionary<string, object>() {
                { "day", (int)totalDays }
            };

        // The install day itself (day 0) is not logged.
        if (totalDays >= 1.0) {
            Analytics.LogEvent("Retention", 1, eventParameters);
        }
    }

    /*터치*/
    private void LogTouches() {
        // At five logged touches it returns right away; the break below counts at most one new
        // touch per call.
        if (touchesCount == MaxTouches) {
            return;
        }
        foreach (Touch t in Input.touches) {

            if (t.phase == TouchPhase.Began) {
                ++touchesCount;
                Dictionary<string, object> eventParameters = new Dictionary<string, object>() {
                    { "order", touchesCount }
                };

                // data, float = 0~1
                Analytics.LogEvent("Touch", 1, eventParameters);
                break;
            }
        }
    }

    /*접속 시간*/
    private System.Collections.IEnumerator LogInGameTimeAsync() {
        while (true) {
            // A real-time wait, so the minutes keep counting while Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(MinutesInGameStep * 60);
            LogInGameTime();
        }
    }

    private static void LogInGameTime() {
        minutesInGame += MinutesInGameStep;


        // After three ticks this reports a sessionLength of 6.
        Analytics.LogEvent("MinutesInGame", "sessionLength", minutesInGame, MinutesInGameStep);
    }

    // IO는 프로젝트 별로 다르다.

    private static void LoadInstalledTime() {
        // A missing key falls back to "0", which means first launch; a non-numeric stored string
        // would make Int64.Parse throw.
        var savedTicks = Int64.Parse(PlayerPrefs.GetString(InstalledTimeKey, "0"));

        if (savedTicks == 0) {
            // First launch stamps the current time and stores it for later sessions.
            SaveInstalledTime();
            return;
        }

        installedTime = new DateTime(savedTicks);
        loadedInstalledTime = true;
    }

    private static void SaveInstalledTime() {
        installedTime = DateTime.Now;
        // Stored as a string because PlayerPrefs has no long type for the ticks.
        PlayerPrefs.SetString(InstalledTimeKey, DateTime.Now.Ticks.ToString());

        loadedInstalledTime = true;
    }

    public static void LogUseFreeUpgrade() {
        Analytics.LogEvent("UseFreeUpgrade");
    }

    public static void LogAddFreeUpgrade() {
        Analytics.LogEvent("AddFreeUpgrade");
    }

    public static void LogActivateTapx10() {
        Analytics.LogEvent("ActivateTapx10");
    }

    public static void LogActivatePowerx2() {
        Analytics.LogEvent("ActivatePowerx2");
    }

    public static void LogActivateCollectx2() {
        Analytics.LogEvent("ActivateCollectx2");
    }

    public static void LogUseReduceHealth() {
        Analytics.LogEvent("ReduceHealthPercentage");
    }

    public static void LogPlayerLevel(int level) {
        Dictionary<string, object> eventParameters = new Dictionary<string, object>() {
                { "level", level }
            };

        Analytics.LogEvent("PlayerLevel", 1, eventParameters);
    }

    public static void LogShowTargetLevelPopup() {
        Analytics.LogEvent("ShowTargetLevel");
    }

    public static void LogCollectBackgroundX2() {
        Analytics.LogEvent("CollectBackgroundX2");
    }

    public static void LogStickmanDied() {
        Analytics.LogEvent("Stickman_Died");
    }

    public static void LogDropHat() {
        Analytics.LogEvent("DropHat");
    }

    public static void LogCollectHat() {
        Analytics.LogEvent("CollectHat");
    }

    public static void LogUnlockBall(int ballId) {
        // Ball unlocks go through the achieved-level event, with the ball ID as the level.
        Analytics.LogSE_AchievedLevel(ballId);
    }

    public static void LogPurchase(string itemId, Product product) {
        // Price and currency come from the Purchaser's store metadata for itemId; product is only
        // passed on to the event.
        var metadata = FMod.Purchaser.Instance.GetProduct(itemId).metadata;

        // localizedPrice is converted to float before the cut is applied.
        float amount = (float) metadata.localizedPrice;

        var currency = metadata.isoCurrencyCode;

        // publish - 구글 , 애플 수수료를 뺀 금액 산출
        amount *= (1 - IAPRevenueCutRate);
        // With the default rate, a price of 4.99 is logged as 4.99 × 0.7 ≈ 3.49.
        Analytics.LogSE_Purchase(amount, currency, itemId, product);
    }

    public static void LogRecenterStickman() {
        Analytics.LogEvent("RecenterStickman");
    }

    public static void LogCollectDebris() {
        Analytics.LogEvent("CollectDebris");
    }

    public static void LogTapOnResetButton() {
        Analytics.LogEvent("TapResetButton");
    }

    public static void LogResetSucceeded() {
        Analytics.LogEvent("ResetSucceeded");
    }

    public static void LogSpinLuckyWheel(float betPercent) {
        // The bet percent is sent as the event's value.
        Analytics.LogEvent("Spin", betPercent);
    }

    public static void LogShowTimedBonusOffer(int bonusId) {
        // Single-parameter events pass the event name, the parameter key, its value and a count of
        // 1.
        Analytics.LogEvent("TimedBonusOffer", "BonusID", bonusId, 1);
    }

    public static void LogTimeBonusAccepted(int bonusId) {
        Analytics.LogEvent("TimedBonusAccepted", "BonusID", bonusId, 1);
    }

    public static void LogTimeBonusPlayed(int bonusId) {
        Analytics.LogEvent("TimedBonusPlayed", "BonusID", bonusId, 1);
    }

    public static void LogUpgradeBall(int ballId, long levelsCount, long level) {
        // Multi-parameter events send a dictionary with a count of 1; the key names here are the
        // ones stored in the analytics data.
        Dictionary<string, object> eventParameters = new Dictionary<string, object>() {
                { "ballId", ballId },
                { "levelsCount", levelsCount },
                { "level", level }
            };

        Analytics.LogEvent("UpgradeBall", 1, eventParameters);
    }

    public static void LogBallCorrupted() {
        Analytics.LogEvent("BallCorrupted");
    }

    public static void LogBallRecovered() {
        Analytics.LogEvent("BallRecovered");
    }

    public static void LogShowBuyBloodTrail() {
        Analytics.LogEvent("ShowBuyBloodTrail");
    }

    public static void LogPurchasedBloodTrail() {
        Analytics.LogEvent("PurchasedBloodTrail");
    }

    public static void LogTapOnHoldStoreItem() {
        Analytics.LogEvent("TapOnHoldStoreItem");
    }

    public static void LogUpgradeHold() {
        Analytics.LogEvent("UpgradeHold");
    }

    public static void LogClearAllCorruption() {
        Analytics.LogEvent("ClearAllCorruption");
    }

    public static void LogUnlockTapSkin(int skinId) {
        Analytics.LogEvent("UnlockTapSkin", "skinId", skinId, 1);
    }

    public static void LogUseTapSkin(int skinId) {
        Analytics.LogEvent("UseTapSkin", "skinId", skinId, 1);
    }

    public static void LogUnlockDebugUI() {
        Analytics.LogEvent("UnlockDebugUI");
    }

    public static void LogAddAdCoinsByRewardedAds() {
        Analytics.LogEvent("WatchAdForAdCoin");
    }

    public static void LogTapOnSocialButton() {
        Analytics.LogEvent("TapSocialButton");
    }

    public static void LogShowInvitePopup() {
        Analytics.LogEvent("ShowInvitePopup");
    }

    public static void LogShowNotificationCenter() {
        Analytics.LogEvent("ShowNotifCenter");
    }

    public static void LogShowSharableCenter() {
        Analytics.LogEvent("ShowSharableCenter");
    }

    public static void LogTapOnSharableItem() {
        Analytics.LogEvent("TapOnSharableItem");
    }

    public static void LogShareSharableItem() {
        Analytics.LogEvent("ShareSharableItem");
    }

    public static void LogShareSharableFailed(string contentId, int errorCode) {
        // The content ID and error code are sent together so failures can be grouped by item.
        var eventParameters = new Dictionary<string, object>() {
            {"contentId",  contentId },
            {"error" , errorCode }
        };
        Analytics.LogEvent("ShareFailed", 1, eventParameters);
    }

    public static void LogShareSharableItemSucceeded(string contentId) {
        var eventParameters = new Dictionary<string, object>() {
            {"contentId", contentId }
        };

        Analytics.LogEvent("ShareSharableItemSucceeded", 1, eventParameters);
    }

    public static void LogCollectDailyReward(int day) {
        Analytics.LogEvent("CollectDailyReward", "day", day, 1);
    }

    public static void LogInitedGetSocial() {
        Analytics.LogEvent("InitedGetSocial");
    }

    public static void LogTakenPromotionAdCoins() {
        Analytics.LogEvent("TakenPromotion");
    }

    public static void LogPromotionFound() {
        Analytics.LogEvent("PromotionFound");
    }

    public static void LogFoundNewVersion(int currentVersion, int latestVersion) {
        // Both version numbers are sent so gaps between installed and latest builds can be
        // compared.
        var eventParameters = new Dictionary<string, object>() {
            { "currentVersion", currentVersion},
            { "latestVersion" , latestVersion}
        };

        Analytics.LogEvent("NewVersionFound", 1, eventParameters);
    }

    public static void LogAcceptNewVersion(int currentVersion, int latestVersion) {
        var eventParameters = new Dictionary<string, object>() {
            { "currentVersion", currentVersion},
            { "latestVersion" , latestVersion}
        };

        Analytics.LogEvent("NewVersionAccepted", 1, eventParameters);
    }

    public static void LogUpdatedNewVersion(int currentVersion) {
        var eventParameters = new Dictionary<string, object>() {
            { "currentVersion", currentVersion}
        };

        Analytics.LogEvent("NewVersionUpdated", 1, eventParameters);
    }

    public static void LogSummonStickman(int stickmanId) {
        Analytics.LogEvent("SummonStickman", "stickmanId", stickmanId, 1);
    }
}
