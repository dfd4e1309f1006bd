/*
 * Checks that player data is made on first launch and survives a quit, a loss of focus, or an end
 * without any quit. Each test starts the game, changes Data and reads it back after Restart.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartAndSaveTests : GameTest
    {
        [Fact]
        public void FirstLaunchMakesTheSaveAndTheNextStartAfterAQuitLoadsIt()
        {
            var session = Start();
            Assert.Equal("main", SceneManager.GetActiveScene().name);
            Assert.True(Entry.Instance.IsFirstLaunch);
            long installTime = Data.InstallTime;
            // The install time is set on first launch and must stay the same across starts.
            Assert.True(installTime > 0);
            Assert.True(File.Exists(Path.Combine(DataDir, "PlayerData.dat")));
            Data.AddCoins(1234);
            Data.LastKnownPlayerName = "Zoë Łukasz"; // as a social platform names the player
            session.Command("quit", TextWriter.Null);

            // Restart loads the save written on quit, so IsFirstLaunch is now false and the
            // non-ASCII player name comes back unchanged.
            session = Restart();
            Assert.Equal("main", SceneManager.GetActiveScene().name);
            Assert.False(Entry.Instance.IsFirstLaunch);
            Assert.Equal(installTime, Data.InstallTime);
            Assert.Equal(1234, Data.Coins);
            Assert.Contains("PlayerName: Zoë Łukasz", Show(session));
        }

        [Fact]
        public void PlayerDataSurvivesLosingFocus()
        {
            var session = Start();
            Data.AddCoins(1234);
            // Losing focus alone must write the save, since the following Restart comes without a
            // quit.
            session.Command("focus off", TextWriter.Null);

            Restart();
            Assert.Equal(1234, Data.Coins);
        }

        [Fact]
        public void AdCoinsAreSavedTheFrameTheyAreEarnedWithThePlayTime()
        {
            var session = Start();
            session.Wait(1f);
            Assert.True(session.Click("WatchAdForAdCoin"));
            int adCoins = Data.AdCoins;
            Assert.True(adCoins > 0);

            // The game ends without a quit: only what was saved is there.
            Restart();
            Assert.Equal(adCoins, Data.AdCoins);
            // The play time is saved too, and covers at least the one second waited.
            Assert.True(Data.TimeSpentInGame >= 1f);
        }
    }
}
