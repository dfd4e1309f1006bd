/*
 * Checks levelling. Experience is added through the player data, and the resulting level, leftover
 * experience and level-up rewards are compared with the game balance.
 */
using Xunit;

namespace Game.Tests
{
    public class LevelTests : GameTest
    {
        /// <summary>
        /// Sums the cap of every level below level, giving the total experience from level 0 up to
        /// it; for level 0 the sum is 0.
        /// </summary>
        static double ExpToReach(int level)
        {
            double exp = 0;
            for (int l = 0; l < level; l++) exp += Entry.Instance.gameBalance.GetLevelMaxExp(l);
            return exp;
        }

        [Fact]
        public void ExpPastTheCapRaisesTheLevelAndPaysTheLevelUpRewards()
        {
            var session = Start();
            // A reload of the scene leaves the rewards paid once.
            Assert.True(session.Click("ReloadMainScene"));
            var balance = Entry.Instance.gameBalance;
            // One point over that total reaches the trial-ad-coins level with 1 experience left
            // over.
            Data.AddExp(ExpToReach(balance.levelToGetTrialAdCoins) + 1);
            session.Wait(0.1f);

            Assert.Equal(balance.levelToGetTrialAdCoins, Data.PlayerLevel);
            Assert.Equal(1, Data.PlayerExp, 6);
            Assert.Equal(balance.trialAdCoinsReward, Data.AdCoins);
            Assert.Equal(balance.freeUpgradeLevelUpReward, Data.UnusedFreeUpgradesCount);
            Assert.Equal(0, Data.FreeMultiplerCount);
            Assert.Equal(balance.minLevelToGetFreeMultiplier, Entry.Instance.targetLevel.CurrentTargetLevel);
            Assert.Contains("Level: Level " + balance.levelToGetTrialAdCoins, Show(session));
        }

        [Fact]
        public void RewardsPastTheirThresholdsRepeatButTrialAdCoinsDoNot()
        {
            Start();
            var balance = Entry.Instance.gameBalance;
            Data.AddExp(ExpToReach(balance.minLevelToGetAdCoins));
            // Adding exactly the current level's cap gives one more level. The two level-ups past
            // the ad-coins threshold pay its rewards twice, while free upgrades stop at their
            // maximum.
            Data.AddExp(balance.GetLevelMaxExp(Data.PlayerLevel));

            Assert.Equal(balance.minLevelToGetAdCoins + 1, Data.PlayerLevel);
            Assert.Equal(2 * balance.adCoinsLevelUpReward, Data.AdCoins);
            Assert.Equal(2 * balance.freeMultiplierLevelUpReward, Data.FreeMultiplerCount);
            Assert.Equal(balance.maxUnusedFreeUpgrades, Data.UnusedFreeUpgradesCount);
        }
    }
}
