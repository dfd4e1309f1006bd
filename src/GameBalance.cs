using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Contains the game economy settings and helper methods.
/// </summary>
[CreateAssetMenu(fileName = "GameBalance", menuName = "Idle Balls/GameBalance")]
public class GameBalance : ScriptableObject
{
    /// <summary>
    /// Both hold arrays hold five entries, read by hold level 0 to HoldLevelMax.
    /// </summary>
    [Header("Hold")]
    public int[] holdPrices = new int[] { 70, 80, 90, 120, 150 };

    /// <summary>
    /// Defines the damage multiplier at a hold level.
    /// </summary>
    public float[] holdLevelRateByLevel = { 2,4,8,16,32 }; 

    /// <summary>
    /// Damage multiplier factor for each raw pres coins.
    /// </summary>
    [Header("Prestige")]
    public float extraProfitPerPresCoin = .05f;

    /// <summary>
    /// How much an ball should be upgraded to get 1 raw pres coin.
    /// </summary>
    public long ballLevelsPerRawPresCoin = 200;

    /// <summary>
    /// How many minutes should players be idle to prest number of raw pres coins.
    /// </summary>
    public int minutesIdlePerRawPresCoin = 60;
    public const int RawPresCoinsPerUnlock = 1;
    public const int RawPresCoinPerMaxedLevel = 2;

    /// <summary>
    /// Percentage of raw pres coins of current total should at least be reached to allow reset.
    /// </summary>
    public const int MinRawPresCoinsPercentageToReset = 25;

    public const long LevelsPerStar = 50; 
    
    /// <summary>
    /// How long after the time of last login should player get a ball corruption raw pres coins reward.
    /// </summary>
    public const float BallCorruptionCoinsRewardInOfflineSeconds = 600; // = 10 mins

    /// <summary>
    /// How many raw pres coins a player should get when his ball corrupt.
    /// </summary>
    public const long BallCorruptionRawPresCoins = 1;  

    /// <summary>
    /// Highest hold level, matching the last index of holdPrices and holdLevelRateByLevel.
    /// </summary>
    public const int HoldLevelMax = 4;
    public const int AdCoinPerAdImpression = 1;
    public const int BloodTrailAdCoinsCost = 50;
    public const int BossCoinsPerGift = 100;

    [Header("Free upgrade")]
    /// <summary>
    /// how many unused free upgrades can a player accumulated.
    /// </summary>
    public int maxUnusedFreeUpgrades = 5;

    /// <summary>
    /// When using a free upgrade, how many level of ball should be upgraded.
    /// </summary>
    public int freeUpgradeLevelCount = 5; 
        
    [Header("Free multiplier")]
    /// <summary>
    /// Damage multiplier of one free multiplier.
    /// </summary>
    public float freeMultiplierFactor = 1.5f;
           
    [Header("Exp")]
    /// <summary>
    /// Exp needed to level up at level 0
    /// </summary>
    public double baseExp = 5;

    /// <summary>
    /// Next Player Level Exp Need = Player Level Exp Need * expGrowthRate
    /// </summary>
    public double expGrowthRate = 1.2;

    [Header("Stickman health")]
    /// <summary>
    /// Default stickman health
    /// </summary>
    public double initialMaxHealth = 20f;

    [Header("Other boosts")]
    public float reduceHealthPercentage = 1;

    [Header("Inter ads reward")]
    public double  interAdsRewardPercentage = 0.05;
    public double interAdsRewardMin = 20;

    [Header("Level up reward")]
    /// <summary>
    /// Level upgrade reward could only be used after player level reach this level.
    /// </summary>
    public int minLevelToGetFreeUpgrade = 10; 
    public int minLevelToGetFreeMultiplier = 60;
    public int minLevelToGetAdCoins = 70;
    public int levelToGetTrialAdCoins = 30;
    public int trialAdCoinsReward = 5;
    public int freeUpgradeLevelUpReward = 3;
    public int freeMultiplierLevelUpReward = 1;
    public int adCoinsLevelUpReward = 2;

    [Header("Tap")]
    public double tapBoostPower = 10d;
    public double tapBoostDuration = 20;
    public double tapBaseValue = 1f;
    public double tapValueMutiplier = 3;
    public double tapBaseUpgradeCost = 10f;
    public double tapUpgradeCostGrowthRate = 1.08f;

    [Header("Balls")]
    public double ballBoostPower = 2f;
    public double ballBoostDuration = 60f;
    public double ballHitPerSecond = 0.5f;

    [Header("Collect")]
    public float colllectBoostPower = 2f;
    public float collectBoostDuration = 240f;
    
    [Header("Custom balls unlock cost")]
    /// <summary>
    /// Customize the cost of a ball by multipling this factor to the cost of upgrading the ball.
    /// </summary>
    public List<double> customBallsCostFactor = new List<double>();

    //Ball 0
    public double firstBallBaseValue;
    public double firstBallValueMultiplier;
    public double firstBallBaseCost;
    public double firstBallCostGrowthRate;

    //  - Ball Growth factors
    public double ballBaseValueGrowth;
    public double ballValueMultiplierGrowth;
    public double ballBaseCostGrowth;
    public double ballCostGrowthRateGrowth;
    public double ballUnlockCostFactor;


    #region Test Data
    [Header("Test")]
    [SerializeField] double test_EasyFactor = 1;
    #endregion

    /// <summary>
    /// Caches filled on first request and never cleared. The cached values depend only on this
    /// asset's fields, so changing those fields at runtime leaves stale entries.
    /// </summary>
    private Dictionary<long, double> ballsCostDictionary = new Dictionary<long, double>();//key = ballId + level * 100
    private Dictionary<long, double> ballsConstantCoinsValueDictionay = new Dictionary<long, double>();//key = ballId + level * 100
    private Dictionary<long, double> tapCostDictionary = new Dictionary<long, double>();//key = tap level
    private Dictionary<long, double> tapConstantCoinsValueDictionary = new Dictionary<long, double>();

    /// <summary>
    /// Coins value produced by tapped by one time in current player's state.
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public double GetTapValue(long level)
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        double damageMultiplier = playerData.TapMultiplier;
        // Each pres coin adds extraProfitPerPresCoin to the result: 10 pres coins at 0.05 give
        // +50%.
        double prestigeExtraProfit = playerData.PresCoins * extraProfitPerPresCoin;

        // Linear in level. With base 1 and multiplier 3, level 2 gives 1 + 2*3*1 = 7 before the
        // tap multiplier.
        double result = (tapBaseValue + level * tapValueMutiplier * tapBaseValue) * damageMultiplier;
        return result + result * prestigeExtraProfit;
    }

    /// <summary>
    /// The amount of exp needed to level up at a player level.
    /// </summary>
    /// <param name="playerLevel"></param>
    /// <returns></returns>
    public double GetLevelMaxExp(double playerLevel)
    {
        // Exponential growth: 5 * 1.2^2 = 7.2 exp at player level 2.
        double result = baseExp * Math.Pow(expGrowthRate, playerLevel);
        return GetEasedValue(result);
    }

    /// <summary>
    /// Coins generated by a ball at a level given a specific player state
    /// </summary>
    /// <param name="ballId"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public double GetBallCoinsValue(int ballId, long level)
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        double damageMultiplier = playerData.GetBallFinalMultiplier(ballId);
        double prestigeExtraProfit = playerData.PresCoins * extraProfitPerPresCoin;

        // The cached part is independent of player state. Multipliers and prestige are applied on
        // every call.
        double result = GetBallConstantCoinsValue(ballId, level) * damageMultiplier;
        return result + result * prestigeExtraProfit;
    }
    private double GetBallConstantCoinsValue(int ballId, long level)
    {
        double result = 0;
        long ballLevelId = GetBallLevelId(ballId, level); //ballLevelId = ballId + level * 100

        if (ballsConstantCoinsValueDictionay.TryGetValue(ballLevelId, out result))
            return result;

        double baseValue = firstBallBaseValue * Math.Pow(ballBaseValueGrowth, ballId);
        double valueMultiplier = firstBallValueMultiplier * Math.Pow(ballValueMultiplierGrowth, ballId);
        // With baseValue 2 and valueMultiplier 3, level 4 gives 2 + 4*3*2 = 26.
        result = baseValue + level * valueMultiplier * baseValue;

        // Add cannot hit a duplicate key here, because TryGetValue has already missed.
        ballsConstantCoinsValueDictionay.Add(ballLevelId, result);
        return result;
    }

    /// <summary>
    /// cost to upgrade the tap to the upgrade
    /// </summary>
    /// <param name="tapLevel"></param>
    /// <returns></returns>
    public double GetTapUpgradeCost(long tapLevel)
    {
        double result = 0;
        if (!tapCostDictionary.TryGetValue(tapLevel, out result))
        {
            // 10 * 1.08^10 is about 21.59 at tap level 10.
            result = tapBaseUpgradeCost * Math.Pow(tapUpgradeCostGrowthRate, tapLevel);
            tapCostDictionary[tapLevel] = result;
        }

        return GetEasedValue(result);
    }

    /// <summary>
    /// Cost to unlock a ball.
    /// </summary>
    /// <param name="ballId"></param>
    /// <returns></returns>
    public double GetBallUnlockCost(int ballId)
    {
        // Unlocking is priced as the level-0 upgrade cost, including the custom factor, scaled by
        // ballUnlockCostFactor.
        return GetBallUpgradeCost(ballId, 0) * ballUnlockCostFactor;
    }

    /// <summary>
    /// Cost to upgrade a ball to a level.
    /// </summary>
    /// <param name="ballId"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public double GetBallUpgradeCost(int ballId, long level)
    {
        long ballLevelId = GetBallLevelId(ballId, level);
        double result = 0;

        if (!ballsCostDictionary.TryGetValue(ballLevelId, out result))
        {
            double baseCost = firstBallBaseCost * Math.Pow(ballBaseCostGrowth, ballId);
            double costGrowthRate = firstBallCostGrowthRate * Math.Pow(ballCostGrowthRateGrowth, ballId);
            // customBallsCostFactor needs an entry for every ballId, or the index throws
            // ArgumentOutOfRangeException.
            result = baseCost * Math.Pow(costGrowthRate, level) * customBallsCostFactor[ballId];

            ballsCostDictionary.Add(ballLevelId, result);
        }

        // The cache stores the value before easing, so GetEasedValue runs on every call.
        return GetEasedValue(result);
    }
    private long GetBallLevelId(int ballId, long level)
    {
        // Example: ballId 3 at level 7 gives 703. The key stays unique only while ballId is below
        // 100.
        return level * 100 + ballId;
    }

    private double GetEasedValue(double value)
    {
        // Returns the value unchanged. Exp, tap cost and ball cost all pass through here.
        return value;
    }
}
