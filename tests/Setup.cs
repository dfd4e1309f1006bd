using System;
using System.IO;
using System.Linq;
using Play;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh data folder and a session started in it as the player starts the game.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>Starts the game; on the first launch the consent is answered, reaching the main scene.</summary>
        protected Session Start(bool storySeen = true)
        {
            var session = new Session(DataDir);
            // The story of the first launch stops taps until it is read; a test starts past it unless it asks.
            if (storySeen) UnityEngine.PlayerPrefs.SetInt("StoryControllerKey", 1);
            session.Click("Accept");
            session.Wait(0.1f);
            return session;
        }

        /// <summary>Plays on until done holds, at most the given seconds: a weapon that bounces at random may miss a while.</summary>
        protected static void WaitFor(Session session, Func<bool> done, float seconds)
        {
            for (float waited = 0; waited < seconds && !done(); waited += 0.5f) session.Wait(0.5f);
        }

        protected static PlayerData Data => Entry.Instance.playerDataObject.Data;

        /// <summary>What the show command prints.</summary>
        protected static string Show(Session session)
        {
            var output = new StringWriter();
            session.Show(output);
            return output.ToString();
        }

        public void Dispose()
        {
            var errors = UnityEngine.Host.Errors.ToArray();
            UnityEngine.Host.Reset();
            Directory.Delete(DataDir, true);
            Assert.Empty(errors);
        }
    }
}
