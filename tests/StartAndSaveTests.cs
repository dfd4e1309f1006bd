using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartAndSaveTests : GameTest
    {
        [Fact]
        public void FirstLaunchMakesTheSaveAndTheNextStartLoadsIt()
        {
            Start();
            Assert.Equal("main", SceneManager.GetActiveScene().name);
            Assert.True(Entry.Instance.IsFirstLaunch);
            long installTime = Data.InstallTime;
            Assert.True(installTime > 0);
            Assert.True(File.Exists(Path.Combine(DataDir, "PlayerData.dat")));
            Host.Quit();

            var again = new Play.Session(DataDir);
            Assert.Equal("main", SceneManager.GetActiveScene().name);
            Assert.False(Entry.Instance.IsFirstLaunch);
            Assert.Equal(installTime, Data.InstallTime);
        }

        [Theory]
        [InlineData("quit")]
        [InlineData("focus off")]
        public void PlayerDataSurvivesASaveAndANewLoad(string saveBy)
        {
            var session = Start();
            Data.AddCoins(1234);
            Data.AddAdCoins(5);
            session.Command(saveBy, TextWriter.Null);

            new Play.Session(DataDir);
            Assert.Equal(1234, Data.Coins);
            Assert.Equal(5, Data.AdCoins);
        }

        [Fact]
        public void SaverWritesWhenAskedAndAddsPlayTime()
        {
            var session = Start();
            float played = Data.TimeSpentInGame;
            Data.AddCoins(7);
            Entry.Instance.playerDataSaver.SaveThisFrame = true;
            session.Wait(1f);
            Assert.True(Data.TimeSpentInGame >= played + 0.9f);
            Assert.False(Entry.Instance.playerDataSaver.SaveThisFrame);

            Host.Reset();
            new Play.Session(DataDir);
            Assert.Equal(7, Data.Coins);
        }
    }
}
