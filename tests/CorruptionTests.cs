/*
 * Checks weapon corruption by driving the game through a session. A launch after hours away
 * corrupts one weapon, which stops feeding the coin storage until taps on its card clean it. The
 * clear-all button then cleans every corrupted weapon. A second test corrupts a weapon in the
 * saved data before launch and checks that, once tapped clean, it deals damage again. Each test
 * starts once, unlocks weapons and quits, so the next start reads the saved state.
 */
using System;
using Xunit;

namespace Game.Tests
{
    public class CorruptionTests : GameTest
    {
        [Fact]
        public void TimeAwayCorruptsAWeaponThatStopsUntilTapsCleanItAndTheClearAllAdCleansEveryOne()
        {
            Start();
            Data.UnlockBall(0);
            Data.UnlockBall(1);
            UnityEngine.Host.Quit();
            var session = Start();
            // Setting the last save three hours back before focus returns makes the game see time
            // away; with two weapons unlocked, exactly one must then be corrupted.
            Data.LastTimeSaved = DateTime.Now.AddHours(-3).Ticks;
            UnityEngine.Host.Focus(true);
            session.Wait(0.1f);

            Assert.Equal(1, Entry.Instance.ballsCorruptionManager.CorruptedBallsCount);
            // Which weapon was picked is not fixed, so id is read from the data and the other
            // weapon's switch is pressed.
            int id = Data.IsBallCorrupted(0) ? 0 : 1;
            var balls = Entry.Instance.ballsSetting.Balls;
            Assert.True(session.Click("Switch " + balls[1 - id].name));
            session.Wait(5f);
            // The storage read here must stay flat for ten more seconds, showing the corrupted
            // weapon earns nothing.
            double storage = Data.coinsStorage;
            session.Wait(10f);
            Assert.Equal(storage, Data.coinsStorage);
            double coins = Data.Coins, raw = Data.RawPresCoins;
            // Cleaning must pay this background reward for 600 and one raw prestige coin, so both
            // baselines are read before the taps.
            double reward = Entry.Instance.backgroundMiner.GetBackgroundCoins(600f, true);
            string card = "Corrupted " + balls[id].name;
            for (int taps = 0; taps < 25 && Data.IsBallCorrupted(id); taps++) Assert.True(session.Click(card));
            Assert.False(Data.IsBallCorrupted(id));
            Assert.True(Data.IsBallEnable(id));
            Assert.Equal(coins + reward, Data.Coins, 6);
            Assert.Equal(raw + 1, Data.RawPresCoins);
            Assert.False(session.Click(card));
            // A weapon bouncing at random may miss for a while, so storage growth is awaited for
            // up to 60 seconds.
            WaitFor(session, () => Data.coinsStorage > storage, 60f);
            Assert.True(Data.coinsStorage > storage);

            Entry.Instance.ballsCorruptionManager.CorruptAllBalls();
            session.Wait(0.05f);
            Assert.True(session.Click("ClearAllCorruption"));
            Assert.False(Data.IsBallCorrupted(0) || Data.IsBallCorrupted(1));
            Assert.False(session.Click("ClearAllCorruption"));
        }

        [Fact]
        public void WeaponCorruptedBeforeTheStartHurtsAgainOnceTappedClean()
        {
            Start();
            Data.UnlockBall(0);
            Data.CorruptBall(0, 0);
            UnityEngine.Host.Quit();
            var session = Start();
            for (int taps = 0; taps < 25 && Data.IsBallCorrupted(0); taps++) session.Click("Corrupted " + Entry.Instance.ballsSetting.Balls[0].name);
            Assert.False(Data.IsBallCorrupted(0));
            Assert.True(Entry.Instance.activeBallsManager.GetComponentsInChildren<Ball>()[0].EffectiveDamage > 0);
        }
    }
}
