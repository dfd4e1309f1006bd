/*
 * Turns an UpgradeMultiplier into a label, and into how many levels an upgrade buys at once and
 * what those levels cost, for balls and for the tap. Fixed multipliers sum per-level costs from
 * the game balance over 1, 5, 10 or 50 levels. Max instead adds levels while the running total
 * stays within the player's coins. The dispatching overloads return the cost and report the level
 * count through an out parameter.
 */
using UnityEngine;

public static class UpgradeMultiplierHelper
{
    public static string GetName(UpgradeMultiplier upgradeMultiplier)
    {
        string output = "";
        switch (upgradeMultiplier)
        {
            case UpgradeMultiplier.One:
                output = "x1";
                break;
            case UpgradeMultiplier.Five:
                output = "x5";
                break;
            case UpgradeMultiplier.Ten:
                output = "x10";
                break;
            case UpgradeMultiplier.Fifty:
                output = "x50";
                break;
            case UpgradeMultiplier.Max:
                output = "Max";
                break;
            default:
                // Only these five values have labels; any other value throws.
                throw new System.NotImplementedException();
        }
        return output;
    }

    public static double GetBallUpgradeCost(int ballId, long currentLevel, long levelsCount)
    {
        double cost = 0;
        long level = currentLevel;
        // Sums costs from currentLevel onward. For example, currentLevel 3 with levelsCount 5 adds
        // the costs of levels 3 to 7, and a count of 0 returns 0.
        for (int i = 0; i < levelsCount; i++)
        {
            cost += Entry.Instance.gameBalance.GetBallUpgradeCost(ballId, level);
            level++;
        }

        return cost;
    }

    public static double GetBallUpgradeCostMax(int ballId, long currentLevel, out long levelsCount)
    {
        GameBalance gameBalance = Entry.Instance.gameBalance;
        // The first level is counted even when the player cannot afford it, so levelsCount is at
        // least 1.
        double cost = gameBalance.GetBallUpgradeCost(ballId, currentLevel);
        levelsCount = 1;
        // Coins are read once, so the count reflects the balance at the moment of the call.
        double coins = Entry.Instance.playerDataObject.Data.Coins;
        // Adds one more level while the total stays within coins. For example, with 100 coins and
        // level costs 30, 40 and 50, the total goes 30, then 70, then 120, which exceeds the
        // coins. It returns 70 with levelsCount 2.
        while (true)
        {
            double newCost = cost + gameBalance.GetBallUpgradeCost(ballId, currentLevel + levelsCount);
            if (newCost > coins)
            {
                break;
            }
            else
            {
                cost = newCost;
                ++levelsCount;
            }
        }
        return cost;
    }

    public static double GetBallUpgradeCost(int ballId, long currentLevel, out long levelsCount, UpgradeMultiplier upgradeMultiplier)
    {
        double cost = 0;

        switch (upgradeMultiplier)
        {
            case UpgradeMultiplier.One:
                levelsCount = 1;
                cost = GetBallUpgradeCost(ballId, currentLevel, levelsCount);
                break;
            case UpgradeMultiplier.Five:
                levelsCount = 5;
                cost = GetBallUpgradeCost(ballId, currentLevel, levelsCount);
                break;
            case UpgradeMultiplier.Ten:
                levelsCount = 10;
                cost = GetBallUpgradeCost(ballId, currentLevel, levelsCount);
                break;
            case UpgradeMultiplier.Fifty:
                levelsCount = 50;
                cost = GetBallUpgradeCost(ballId, currentLevel, levelsCount);
                break;
            case UpgradeMultiplier.Max:
                // For Max, the count is set by GetBallUpgradeCostMax through its own out
                // parameter.
                cost = GetBallUpgradeCostMax(ballId, currentLevel, out levelsCount);
                break;
            default:
                throw new System.NotImplementedException();
        }

        return cost;
    }


    public static double GetTapUpgradeCost(long currentLevel, long levelsCount)
    {
        double cost = 0;
        long level = currentLevel;
        // Same summing as the ball version, using tap upgrade costs.
        for (int i = 0; i < levelsCount; i++)
        {
            cost += Entry.Instance.gameBalance.GetTapUpgradeCost(level);
            level++;
        }

        return cost;
    }

    public static double GetTapUpgradeCostMax(long currentLevel, out long levelsCount)
    {
        GameBalance gameBalance = Entry.Instance.gameBalance;
        // As with balls, the first level is included regardless of the player's coins.
        double cost = gameBalance.GetTapUpgradeCost(currentLevel);
        levelsCount = 1;
        double coins = Entry.Instance.playerDataObject.Data.Coins;
        while (true)
        {
            double newCost = cost + gameBalance.GetTapUpgradeCost(currentLevel + levelsCount);
            if (newCost > coins)
            {
                break;
            }
            else
            {
                cost = newCost;
                ++levelsCount;
            }
        }
        return cost;
    }

    public static double GetTapUpgradeCost(long currentLevel, out long levelsCount, UpgradeMultiplier upgradeMultiplier)
    {
        double cost = 0;

        // Mirrors the ball dispatcher: a fixed 1, 5, 10 or 50 levels, or for Max as many levels as
        // the player can afford.
        switch (upgradeMultiplier)
        {
            case UpgradeMultiplier.One:
                levelsCount = 1;
                cost = GetTapUpgradeCost(currentLevel, levelsCount);
                break;
            case UpgradeMultiplier.Five:
                levelsCount = 5;
                cost = GetTapUpgradeCost(currentLevel, levelsCount);
                break;
            case UpgradeMultiplier.Ten:
                levelsCount = 10;
                cost = GetTapUpgradeCost(currentLevel, levelsCount);
                break;
            case UpgradeMultiplier.Fifty:
                levelsCount = 50;
                cost = GetTapUpgradeCost(currentLevel, levelsCount);
                break;
            case UpgradeMultiplier.Max:
                cost = GetTapUpgradeCostMax(currentLevel, out levelsCount);
                break;
            default:
                throw new System.NotImplementedException();
        }

        return cost;
    }
}
