using System;
using System.IO;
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
            FMod.Ads.EnableInterAndBanner = false;

            var log = new StringWriter();
            var stderr = Console.Error;
            Console.SetError(log);
            try
            {
                foreach (var button in new[] { "PostToGlobalVideo", "ShareFb", "SendTenjinTestEvent", "ShowIDFA", "Ads",
                    "ShareWonLuckyWheel", "ShareCollectedHat", "ShareBeatSpecialStickman", "Schedule30sNotification" })
                    Assert.True(session.Click(button));
                session.Command("focus off", TextWriter.Null);
            }
            finally { Console.SetError(stderr); }

            Assert.Contains("GetSocial: posted", log.ToString());
            Assert.Contains("FB: feed share", log.ToString());
            Assert.Contains("Tenjin event: Test", log.ToString());
            Assert.Contains("Android Advertising ID:", log.ToString());
            Assert.Contains("scheduled in 00:00:30: Test Title", log.ToString());
            Assert.True(FMod.Ads.EnableInterAndBanner);
            var screen = new StringWriter();
            session.Show(screen);
            Assert.Contains("AdsState: Ads: True", screen.ToString());
            Assert.Matches(@"LogCounts: (\d+\+? - ){4}[1-9]", screen.ToString());
        }
    }
}
