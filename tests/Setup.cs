using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh data folder and a session started in it as the player starts the game.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>What the game logs (the stand-ins log what reaches the outside services).</summary>
        protected readonly StringWriter Log = new StringWriter();
        readonly TextWriter stderr = Console.Error;

        protected GameTest() => Console.SetError(Log);

        /// <summary>Starts the game; on the first launch the consent is answered, reaching the main scene.</summary>
        protected Session Start(bool storySeen = true)
        {
            var session = Restart();
            // The tutorial's checkers are made once a process and keep the player data that they were made with: the test's
            // main scene gets fresh ones, made once Entry is set as in a new process (a restart within the test keeps them).
            Host.SceneBuilder = name =>
            {
                Scenes.Build(name);
                if (name != GameConst.MainSceneName) return;
                typeof(Entry).GetProperty(nameof(Entry.Instance)).SetValue(null, UnityEngine.Object.FindObjectsOfType<Entry>().Single());
                TutorialConditionCheckers.checkers = TutorialConditionCheckers.checkers.ToDictionary(c => c.Key, c => (ConditionChecker)Activator.CreateInstance(
                    c.Value.GetType(), c.Value.GetType().GetField("ballsCount", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(c.Value)));
            };
            // The story of the first launch stops taps until it is read; a test starts past it unless it asks.
            if (storySeen) PlayerPrefs.SetInt("StoryControllerKey", 1);
            session.Click("Accept");
            session.Wait(0.1f);
            return session;
        }

        /// <summary>
        /// Starts the game in the test's data folder as a new process would: the tests share one process, so the game's
        /// statics are set back and its static events keep no handlers of an earlier session's objects (those kept for the
        /// whole run, as the music, never let theirs go).
        /// </summary>
        protected Session Restart()
        {
            Host.Reset();
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var (field, handlers) in StaticEventHandlers())
                field.SetValue(null, Delegate.Combine(handlers.Where(d => !(d.Target is UnityEngine.Object o) || o != null).ToArray()));
            void Set(Type type, string name, object value) => type.GetField(name, flags).SetValue(null, value);
            Set(typeof(InternetTime), "isUpdating", false);
            Set(typeof(FMod.InterstitialAds), "lastShowTime", float.NegativeInfinity);
            Set(typeof(UnlockGetSocial), "inited", false);
            Set(typeof(UnlockGetSocial), "unlocked", false);
            Set(typeof(MultiLeaderboard), "sentOnce", false);
            typeof(BS.NewVersionDetector).GetProperty(nameof(BS.NewVersionDetector.IsChecking)).SetValue(null, false);
            return new Session(DataDir);
        }

        /// <summary>The handlers on each static event of the game's classes and the stand-ins'.</summary>
        protected static IEnumerable<(FieldInfo field, Delegate[] handlers)> StaticEventHandlers()
        {
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var type in typeof(Entry).Assembly.GetTypes().Concat(typeof(RemoteSettings).Assembly.GetTypes()))
                foreach (var e in type.GetEvents(flags))
                    if (type.GetField(e.Name, flags) is { } field && field.GetValue(null) is Delegate handlers)
                        yield return (field, handlers.GetInvocationList());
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
            Console.SetError(stderr);
            var errors = Host.Errors.ToArray();
            Host.Reset();
            Directory.Delete(DataDir, true);
            Assert.Empty(errors);
        }
    }
}
