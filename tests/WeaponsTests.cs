/*
 * Checks weapon unlock and upgrade costs, the tap upgrade, the coin storage and the offline
 * earnings. Each purchase goes through a named card with the exact coins taken from GameBalance.
 * Coins are compared to six decimals because they are doubles.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WeaponsTests : GameTest
    {
        static GameBalance Balance => Entry.Instance.gameBalance;

        [Fact]
        public void CardsUnlockAndUpgradeAWeaponOnlyWithEnoughCoinsAndTheMultiplierBuysMoreLevels()
        {
            var session = Start();
            Assert.False(session.Click("Unlock Bounce Ball"));
            // Exactly enough coins for the unlock plus the first upgrade, so both succeed and
            // leave zero, while Throwing Ball stays out of reach.
            Data.AddCoins(Balance.GetBallUnlockCost(0) + Balance.GetBallUpgradeCost(0, 0));
            session.Wait(0.05f);
            Assert.False(session.Click("Unlock Throwing Ball"));
            Assert.True(session.Click("Unlock Bounce Ball"));
            Assert.Equal(1, Data.BallsCount);
            Assert.Equal(Balance.GetBallUpgradeCost(0, 0), Data.Coins, 6);

            Assert.True(session.Click("Upgrade Bounce Ball"));
            Assert.Equal(1, Data.GetBallLevel(0));
            Assert.Equal(0, Data.Coins, 6);
            Assert.Contains("UpgradeCost: " + BigNumberStringUnited.ToLargeNumberString(Balance.GetBallUpgradeCost(0, 1)), Show(session));
            // With zero coins the next upgrade fails and the level stays 1.
            Assert.False(session.Click("Upgrade Bounce Ball"));
            Assert.Equal(1, Data.GetBallLevel(0));

            // The multiplier switches to buying five levels at once, priced by
            // UpgradeMultiplierHelper from level 1 for 5 levels. The upgrade takes the ball from 1
            // to 6 and spends every coin.
            session.Click("Multiplier");
            double fiveLevels = UpgradeMultiplierHelper.GetBallUpgradeCost(0, 1, 5);
            Data.AddCoins(fiveLevels);
            session.Wait(0.05f);
            Assert.Contains("Multiplier: Buy x5", Show(session));
            Assert.True(session.Click("Upgrade Bounce Ball"));
            Assert.Equal(6, Data.GetBallLevel(0));
            Assert.Equal(0, Data.Coins, 6);
        }

        [Fact]
        public void TapUpgradeRaisesTheDamageOfTheNextTap()
        {
            var session = Start();
            session.Wait(0.6f);
            Data.AddCoins(Balance.GetTapUpgradeCost(0));
            session.Wait(0.05f);
            double tap = Data.TapValue;
            Assert.True(session.Click("Upgrade Tap"));
            Assert.Equal(1, Data.TapLevel);
            Assert.True(Data.TapValue > tap);

            var manager = Entry.Instance.stickmanMan;
            double health = manager.CurrentHealth;
            session.Hold(Camera.main.WorldToScreenPoint(manager.CurrentStickman.body.transform.position), 0f);
            // The next tap takes exactly the new TapValue off the health.
            Assert.Equal(health - Data.TapValue, manager.CurrentHealth, 6);
        }

        [Fact]
        public void CollectingTheStorageMovesItsCoinsToTheBalance()
        {
            var session = Start();
            Data.coinsStorage = 120;
            // The wait lets the storage label refresh to 120.
            session.Wait(0.1f);
            Assert.Contains("Storage: 120", Show(session));
            Assert.True(session.Click("Collect"));
            Assert.Equal(120, Data.Coins);
            Assert.Equal(0, Data.coinsStorage);
        }

        [Fact]
        public void TimeAwayShowsTheOfflineEarningsAndCollectingPaysThem()
        {
            var session = Start();
            Data.UnlockBall(0);
            // Setting the last save to an hour ago and refocusing makes the game work out the
            // offline earnings.
            Data.LastTimeSaved = DateTime.Now.AddHours(-1).Ticks;
            UnityEngine.Host.Focus(true);
            session.Wait(0.1f);

            // The expected sum is the coin value of ball 0 at level 0, times 3600 seconds, times
            // ballHitPerSecond, with 0.1% tolerance for the time spent in the test.
            double expected = Balance.GetBallCoinsValue(0, 0) * 3600 * Balance.ballHitPerSecond;
            Assert.InRange(Data.backgroundStorage, expected, expected * 1.001);
            Assert.True(session.Click("CollectOffline"));
            Assert.InRange(Data.Coins, expected, expected * 1.001);
            Assert.Equal(0, Data.backgroundStorage);
            // Once collected, the offline button can no longer be clicked.
            Assert.False(session.Click("CollectOffline"));

            // Or twice the offline coins after a rewarded ad.
            Data.LastTimeSaved = DateTime.Now.AddHours(-1).Ticks;
            UnityEngine.Host.Focus(true);
            Assert.True(session.Click("CollectOfflineX2"));
            // Another hour away, collected through the ad, pays twice the amount, so coins go from
            // expected to three times expected.
            Assert.InRange(Data.Coins, 3 * expected, 3 * expected * 1.001);
        }
    }
}
