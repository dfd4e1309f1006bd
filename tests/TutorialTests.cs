/*
 * Covers the start-up flow: the story and first hint for a new player, the rating prompt, taking
 * over an old save, and rebuilding missing pres coins. Several tests end with Host.Quit and a
 * Restart to check what was kept.
 */
using System;
using System.IO;
using FENRADEX.Core.Architecture.WritableData;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests : GameTest
    {
        [Fact]
        public void HintShowsUntilItsBallsAreUnlockedAndStoryAdvancesOnTaps()
        {
            // With storySeen false the game starts as for a new player: the story shows and the
            // brick thrower stays off until the story ends.
            var session = Start(storySeen: false);
            Assert.Contains("TutorialHintUnlock_1_Ball", Show(session));
            Assert.False(Entry.Instance.brickThrower.enabled);
            Assert.True(session.Click("StoryNext"));
            Assert.Contains("StoryText: Throw bricks at him.", Show(session));
            session.Click("StoryNext");
            // The third StoryNext press ends the story and enables the thrower.
            session.Click("StoryNext");
            Assert.DoesNotContain("StoryText", Show(session));
            Assert.True(Entry.Instance.brickThrower.enabled);

            // Unlocking ball 0 moves the hint on to the second ball.
            Data.UnlockBall(0);
            session.Wait(0.1f);
            Assert.DoesNotContain("TutorialHintUnlock_1_Ball", Show(session));
            Assert.Contains("TutorialHintUnlock_2_Ball", Show(session));
            Host.Quit();

            var again = Restart();
            Assert.DoesNotContain("TutorialHintUnlock_1_Ball", Show(again));
            Assert.DoesNotContain("StoryText", Show(again));
        }

        [Fact]
        public void RatingPromptAppearsAtItsBallsThresholdOnceAndRateOpensTheStore()
        {
            var session = Start();
            // Rate cannot be clicked before three balls are unlocked.
            Assert.False(session.Click("Rate"));
            for (int i = 0; i < 3; i++) Data.UnlockBall(i);
            session.Wait(0.1f);

            Assert.True(session.Click("Rate"));
            Assert.Contains("OpenURL market://details?id=", Log.ToString());
            session.Wait(0.1f);
            // After one rating the prompt does not come back.
            Assert.False(session.Click("Rate"));
        }

        [Fact]
        public void OldSaveIsTakenOverOnceWithItsCappedCoins()
        {
            // The old game wrote its data with the same data manager, under its own key.
            Directory.CreateDirectory(DataDir);
            // The old save is written into the same data path under TutorialScene.OldSaveKey
            // before Start, so the first start finds it.
            Host.DataPath = DataDir;
            var old = JsonUtility.FromJson<PlayerData>("{\"adCoinsMobile\":50,\"rawPresCoins\":300,\"presCoins\":400,\"hatsCount\":[0,30]}");
            WritableDataManagerProvider.GetManager().SaveData(TutorialScene.OldSaveKey, old);

            Start();
            // After the takeover, ad coins stay at 50, raw pres coins end at 500 from the old 300
            // raw and 400 pres coins, and the second hat count drops from 30 to 20.
            Assert.Equal(50, Data.AdCoins);
            Assert.Equal(500, Data.RawPresCoins);
            Assert.Equal(20, Data.HatsCount[1]);
            // The old file is deleted, so the next start does not take it over again.
            Assert.False(File.Exists(Path.Combine(DataDir, TutorialScene.OldSaveKey + ".dat")));
            Host.Quit();

            Restart();
            // After the restart the value is still 50, not raised by a second takeover.
            Assert.Equal(50, Data.AdCoins);
        }

        [Fact]
        public void SaveWithBallsButNoPresCoinsGetsThemRebuiltAtStart()
        {
            Start();
            Data.UnlockBall(0);
            Data.UnlockBall(1);
            Assert.Equal(0, Data.RawPresCoins);
            Host.Quit();

            var session = Restart();
            session.Wait(0.1f);
            // Two unlocked balls with no raw pres coins get them rebuilt at start: 2 plus twice
            // the pres coins for level 1.
            Assert.Equal(2 + 2 * RewardRawPresCoinOnUpgrade.GetPresCoins(1), Data.RawPresCoins);
        }
    }
}
