/*
 * Grants raw prestige coins whenever a ball or the tap is upgraded. It converts the old and new
 * levels to a coin total and awards the positive difference through the add-coins effect.
 * Subscriptions live from Awake to OnDestroy.
 */
using UnityEngine;

public class RewardRawPresCoinOnUpgrade : MonoBehaviour
{
    private const long MaxedLevelsThreshold = 1200L;
    public void Awake()
    {
        PlayerData.OnBallUpgraded += PlayerData_OnBallUpgraded;
        PlayerData.OnTapUpgraded += PlayerData_OnTapUpgraded;
    }

    public void OnDestroy()
    {
        PlayerData.OnBallUpgraded -= PlayerData_OnBallUpgraded;
        PlayerData.OnTapUpgraded -= PlayerData_OnTapUpgraded;
    }

    private void PlayerData_OnTapUpgraded(long oldLevel, long newLevel)
    {
        this.OnUpgrade(oldLevel, newLevel);
    }

    private void PlayerData_OnBallUpgraded(int ballId, long oldLevel, long newLevel)
    {
        this.OnUpgrade(oldLevel, newLevel);
    }    
        
    private void OnUpgrade(long oldLevel, long newLevel)
    {
        // this is count of levels
        long oldLevelsCount = oldLevel + 1;
        long newLevelsCount = newLevel + 1;

        long oldCount = GetPresCoins(oldLevelsCount);
        long newCount = GetPresCoins(newLevelsCount);
        // For example, with 10 levels per coin, going from level 18 (19 levels, 1 coin) to level
        // 19 (20 levels, 2 coins) awards 1. Both totals come from the same formula, so upgrades
        // that stay inside a coin step award nothing.
        long value = newCount - oldCount;
        if (value > 0L)
        {
            Entry.Instance.addRawPresCoinsEffect.AddRawPresCoins(value);
        }

    }

    /// <summary>
    /// Integer division counts the coins for up to 1200 levels. Each level beyond that adds
    /// RawPresCoinPerMaxedLevel. For example, with 10 levels per coin, 1205 levels gives 120 plus 5
    /// × RawPresCoinPerMaxedLevel. A ballLevelsPerRawPresCoin of zero throws DivideByZeroException.
    /// </summary>
    public static long GetPresCoins(long levelsCount)
    {
        long ballLevelsPerRawPresCoins = Entry.Instance.gameBalance.ballLevelsPerRawPresCoin;
        long normalLevels = levelsCount > MaxedLevelsThreshold ? MaxedLevelsThreshold : levelsCount;
        long maxedLevels = levelsCount > MaxedLevelsThreshold ? levelsCount - MaxedLevelsThreshold : 0;

        return (normalLevels / ballLevelsPerRawPresCoins) + (maxedLevels * GameBalance.RawPresCoinPerMaxedLevel);
    }
}
