/*
 * Shared constants and small data types. They cover scene, tag and layer names, currency and
 * purchase IDs, leaderboard IDs for two platforms, and limits.
 */
using UnityEngine;

/// <summary>
/// These values are the same as the Mobile leaderboard IDs in GameConst.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_kills = "LEADERBOARD_KILLS_ID";
    public const string leaderboard_level = "LEADERBOARD_LEVEL_ID";
    public const string leaderboard_debris = "LEADERBOARD_DEBRIS_ID";
    public const string leaderboard_hats = "LEADERBOARD_HATS_ID";
}
/// <summary>
/// Three states for a daily reward, in declaration order 0–2.
/// </summary>
public enum DailyRewardStatus
{
    Unvailable,
    NotCollected,
    Collected,
}
public enum DailyRewardType
{
    AdCoin,
    RawPrescoin,
    Prescoin,
}
public enum IAPAnalyticsName
{
    RemoveAds
}
/// <summary>
/// Choices for an upgrade step, with Max last; the enum values are 0–4.
/// </summary>
public enum UpgradeMultiplier
{
    One,
    Five,
    Ten,
    Fifty,
    Max,
}
/// <summary>
/// Serializable, so arrays of these structs can be edited in the inspector.
/// </summary>
[System.Serializable]
public struct MusicInfo
{
    public string name;
    public AudioClip audioClip;
}
/// <summary>
/// Carries a double amount plus three flags for how the damage is applied.
/// </summary>
[System.Serializable]
public struct StickmanDamage
{
    public double amount;
    public bool toStorage;
    public bool overrideImmortality;
    public bool notCountInDamageRate;
}
[System.Serializable]
public struct TapSkinInfo
{
    public string name;
    public Sprite icon;
    public Color iconColor;
    public int cost;
}
public static class GameConst
{
    /// <summary>
    /// Scene names must match the scenes listed in the build settings for SceneManager to load
    /// them.
    /// </summary>
    public const string MainSceneName = "main";
    public const string SplashSceneName = "splash";

    /// <summary>
    /// Tags and layers have to exist under these exact names in the project settings.
    /// </summary>
    public const string TagStickman = "stickman";
    public const string TagWall = "wall";

    public const string LayerDiedStickman = "DiedStickman";
    public const string LayerStickman = "Stickman";
    public const string LayerWall = "Wall";
    public const string LayerStickmanShield = "StickmanShield";

    /// <summary>
    /// Currency codes are plain strings that must match wherever currencies are defined.
    /// </summary>
    public const string AdCoinCurrency = "AdCoin";
    public const string PresCoinCurrency = "CD";
    public const string RawPresCoinCurrency = "RD";

    /// <summary>
    /// Purchase product IDs, five remove-ads variants and three coin packs.
    /// </summary>
    public const string IAPRemoveAds_0 = "beatstickman_removeads_0";
    public const string IAPRemoveAds_1 = "beatstickman_removeads_1";
    public const string IAPRemoveAds_2 = "beatstickman_removeads_2";
    public const string IAPRemoveAds_3 = "beatstickman_removeads_3";
    public const string IAPRemoveAds_4 = "beatstickman_removeads_4";

    public const string IAPAdCoin_1 = "beatstickman_adcoin_1";
    public const string IAPAdCoin_2 = "beatstickman_adcoin_2";
    public const string IAPAdCoin_3 = "beatstickman_adcoin_3";

    public const int AllBallsCount = 27;

    public const string MobileLevelLeaderboardId = "LEADERBOARD_LEVEL_ID";
    public const string MobileKillsLeaderboardId = "LEADERBOARD_KILLS_ID";
    public const string MobileHatLeaderboardId = "LEADERBOARD_HATS_ID";
    public const string MobileDebrisLeaderboardId = "LEADERBOARD_DEBRIS_ID";

    /// <summary>
    /// Names for the Steam leaderboards, which differ in case and style from the mobile IDs.
    /// </summary>
    public const string SteamLevelLeaderboardId = "Level";
    public const string SteamKillsLeaderboardId = "kills";
    public const string SteamHatLeaderboard = "Hat";
    public const string SteamDebrisLeaderboard = "Debris";

    /// <summary>
    /// Upper limits for weapon stars and rank.
    /// </summary>
    public const int MaxWeaponStars = 6;
    public const int MaxWeaponRank = 3; // rank 0, rank 1, rank 2; rank 3 is max

    public const int MaxDailyRewardConsecutiveDay = 29;
}
