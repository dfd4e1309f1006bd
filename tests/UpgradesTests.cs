/*
 * Checks free upgrades, free multipliers and ad-bought boosts by clicking buttons by name and
 * comparing Data with the values in GameBalance. A short Wait after changing Data lets the cards
 * refresh before they are clicked.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class UpgradesTests : GameTest
    {
        static GameBalance Balance => Entry.Instance.gameBalance;

        [Fact]
        public void FreeUpgradesFromAnAdRaiseAWeaponByTheFreeLevelsAndAFreeMultiplierMultipliesTheTap()
        {
            var session = Start();
            Data.AddCoins(Balance.GetBallUnlockCost(0));
            session.Wait(0.05f);
            Assert.True(session.Click("Unlock Bounce Ball"));
            Assert.True(session.Click("WatchAdForFreeUpgrades"));
            // The ad grants two free upgrades.
            Assert.Equal(2, Data.UnusedFreeUpgradesCount);
            Assert.True(session.Click("UseFreeUpgrade"));
            Assert.True(session.Click("FreeUpgrade Bounce Ball"));
            // Using one on the newly unlocked Bounce Ball lifts it from level 0 to 5 and leaves
            // one unused.
            Assert.Equal(5, Data.GetBallLevel(0));
            Assert.Equal(0, Data.FreeUpgradesCount);
            Assert.Equal(1, Data.UnusedFreeUpgradesCount);

            double tap = Data.TapValue;
            Data.AddFreeMultiplier(1);
            session.Wait(0.05f);
            Assert.True(session.Click("FreeMultiplier Tap"));
            // The tap value is multiplied by freeMultiplierFactor, compared to six decimal places,
            // and the free multiplier is used up.
            Assert.Equal(tap * Balance.freeMultiplierFactor, Data.TapValue, 6);
            Assert.Equal(0, Data.FreeMultiplerCount);
        }

        [Fact]
        public void BoostsBoughtWithAnAdMultiplyTapsWeaponsAndCollectingAlsoWhileTheirCardsAreHidden()
        {
            var session = Start();
            session.Wait(0.6f);
            Data.UnlockBall(0);
            Assert.True(session.Click("BoostsTab"));
            Assert.True(session.Click("Boost Tap x10"));
            Assert.True(session.Click("Boost Weapons x2"));
            Assert.True(session.Click("Boost Collect x2"));
            Assert.True(session.Click("WeaponsTab"));
            // The flag is cleared by hand while the boost cards are hidden behind the Weapons tab;
            // a moment later it is true again, so the boost holds without its card.
            Data.IsTapBoosted = false;
            session.Wait(0.05f);
            Assert.True(Data.IsTapBoosted);

            double hit = 0;
            // Keeps only the first hit's amount, since later hits see hit above zero and leave it
            // as it is.
            StickmanManager.TakeDamageHandler first = (damage, taken) => hit = hit > 0 ? hit : damage.amount;
            StickmanManager.OnTakeDamage += first;
            session.Hold(Camera.main.WorldToScreenPoint(Entry.Instance.stickmanMan.CurrentStickman.body.transform.position), 0f);
            StickmanManager.OnTakeDamage -= first;
            Assert.Equal(Data.TapValue * Balance.tapBoostPower, hit, 6);

            var ball = Entry.Instance.activeBallsManager.GetComponentsInChildren<Ball>()[0];
            // Ball damage lies between 80% and 100% of its max times ballBoostPower.
            Assert.InRange(ball.EffectiveDamage, ball.MaxDamageValue * 0.8 * Balance.ballBoostPower, ball.MaxDamageValue * Balance.ballBoostPower);
            Data.coinsStorage = 100;
            session.Wait(0.1f);
            double coins = Data.Coins;
            Assert.True(session.Click("Collect"));
            // With the boost, 100 stored coins are collected as 100 times colllectBoostPower.
            Assert.Equal(coins + 100 * Balance.colllectBoostPower, Data.Coins, 6);
        }
    }
}
