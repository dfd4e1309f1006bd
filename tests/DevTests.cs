/*
 * Checks the developer panel and scene reloading. Each dev button is pressed, then the log and the
 * show output are searched for what its action reports. After a reload of the main scene, no
 * static event of the game may still hold a handler whose Unity object was destroyed.
 */
using System;
using System.IO;
using System.Linq;
using Play;
using Xunit;

namespace Game.Tests
{
    public class DevTests : GameTest
    {
        [Fact]
        public void DevPanelButtonsRunTheirTestActions()
        {
            var session = Start();
            Assert.True(FMod.DevMode.IsInDevMode);
            // Switched off here so that pressing the Ads button can be seen to turn it back on.
            FMod.Ads.EnableInterAndBanner = false;

            foreach (var button in new[] { "PostToGlobalVideo", "ShareFb", "SendTenjinTestEvent", "ShowIDFA", "Ads",
                "ShareWonLuckyWheel", "ShareCollectedHat", "ShareBeatSpecialStickman", "Schedule30sNotification" })
                Assert.True(session.Click(button));
            session.Command("focus off", TextWriter.Null);

            Assert.Contains("GetSocial: posted", Log.ToString());
            Assert.Contains("FB: feed share", Log.ToString());
            Assert.Contains("Tenjin event: Test", Log.ToString());
            Assert.Contains("Android Advertising ID:", Log.ToString());
            Assert.Contains("scheduled in 00:00:30: Test Title", Log.ToString());
            Assert.True(FMod.Ads.EnableInterAndBanner);
            var screen = Show(session);
            Assert.Contains("AdsState: Ads: True", screen);
            // The last log count must be nonzero, while the four before it may be any number, with
            // an optional plus.
            Assert.Matches(@"LogCounts: (\d+\+? - ){4}[1-9]", screen);
        }

        [Fact]
        public void ReloadingTheMainSceneLeavesNoOldObjectOnTheGamesStaticEvents()
        {
            var session = Start();
            Assert.True(session.Click("ReloadMainScene"));
            session.Wait(0.5f);

            // A destroyed Unity object compares equal to null through its overloaded operator
            // while the reference stays set, so this finds handlers left from the scene before the
            // reload. Each is named by field and handler class for the failure message.
            var dead = StaticEventHandlers().SelectMany(e => e.handlers.Where(d => d.Target is UnityEngine.Object o && o == null)
                .Select(d => e.field.DeclaringType.Name + "." + e.field.Name + ": " + d.Method.DeclaringType.Name));
            Assert.Empty(dead);
        }
    }
}
