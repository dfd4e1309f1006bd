/*
 * Checks reward features through the session. The lucky wheel takes a bet and pays by slot after
 * its interstitial, and one stickman multiplies the slots for five spins. The daily reward follows
 * the date fetched from local web services, which the game reaches through an environment variable
 * restored at the end. A timed bonus pays after its ad, and a boss fight ends in a gift popup paid
 * in boss coins.
 */
using System;
using System.Linq;
using System.Threading;
using Xunit;
using UnityEngine.UI;

namespace Game.Tests
{
    public class RewardsTests : GameTest
    {
        /// <summary>
        /// Text of the first active and enabled Text component with that name; inactive copies with
        /// the same name are skipped.
        /// </summary>
        static string Shown(string name) => UnityEngine.Object.FindObjectsOfType<Text>().First(t => t.name == name && t.isActiveAndEnabled).text;

        [Fact]
        public void ASpinTakesTheBetAndAfterTheInterstitialPaysTheSlotsMultipleOrNothing()
        {
            var session = Start();
            Data.AddCoins(1000);
            session.Click("LuckyWheel");
            // Half the slider on 1000 coins bets 500, which is why 500 coins remain.
            session.Slide("BetSlider", 0.5f);
            session.Click("Spin");
            session.Click("Spin"); // the turning wheel takes no second bet
            Assert.Equal(500, Data.Coins);

            // The wheel stops and the interstitial closes; the result waits for its coins popup.
            session.Wait(4f);
            Assert.Equal(0, Data.LuckyWheelSpinsCount);
            // The interstitial popup shows its coin amount as text, which is parsed so its share
            // can be taken out of the payout.
            double interCoins = double.Parse(Shown("InterAdsCoins"));
            session.Click("GetInterAdsCoins");

            // The payout is 500 times one plus the slot's change. For example, 2150 coins in all
            // with 150 from the popup give (2150 - 500 - 150) / 500 - 1 = 2, shown on a slot as
            // +200%. A lost bet gives -1, shown as -100%.
            double slot = (Data.Coins - 500 - interCoins) / 500 - 1;
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.name.StartsWith("Slot") && t.text == ((int)(slot * 100)).ToString("+#;-#;0") + "%");
            // A positive change counts as a win; zero or less counts as a loss.
            Assert.Equal(slot > 0 ? 1 : 0, Data.LuckyWheelWinCount);
            Assert.Equal(slot > 0 ? 0 : 1, Data.LuckyWheelLoseCount);
        }
    
        [Fact]
        public void TheLawfulEvilStickmanRaisesTheSlotsFiveTimesForFiveSpinsEvenWhileTheWheelIsClosed()
        {
            var session = Start();
            // The prototype's index becomes the next stickman's id, so the kill that follows
            // brings this stickman on.
            Data.NextStickmanId = Entry.Instance.stickmanPrototypesManager.Stickmans.FindIndex(s => s.name == "Lawful Evil Stickman");
            Entry.Instance.stickmanMan.KillNow();
            session.Wait(0.5f);
            session.Click("LuckyWheel");
            // Closing and reopening the wheel shows that the raised factor holds while the wheel
            // is closed.
            session.Click("CloseLuckyWheel");
            session.Click("LuckyWheel");

            Assert.Equal(5f, Entry.Instance.luckyWheelSpinner.SlotFactor);
            // Slot9 reads +1000% under the factor of 5 and +200% once the factor is back to 1.
            Assert.Equal("+1000%", Shown("Slot9"));

            // Each spin's result waits for the interstitial's coins popup; after the fifth the slots are back to normal.
            Data.AddCoins(1000);
            // Coins are topped up once for all five bets; each spin counts only after the popup's
            // collect button is pressed.
            for (int spins = 0; spins < 5; spins++)
            {
                Assert.Equal(5f, Entry.Instance.luckyWheelSpinner.SlotFactor);
                Assert.True(session.Click("Spin"));
                session.Wait(4f);
                Assert.True(session.Click("GetInterAdsCoins"));
            }
            Assert.Equal(5, Data.LuckyWheelSpinsCount);
            Assert.Equal(1f, Entry.Instance.luckyWheelSpinner.SlotFactor);
            Assert.Equal("+200%", Shown("Slot9"));
        }

        [Fact]
        public void WithTheWebServicesTheDailyRewardIsDuePaysThatDayAndTheNextIsDueTheDayAfter()
        {
            // Serves the versions file copied next to the test binaries on port 8766. The
            // variable's prior value is kept so that finally can put it back.
            var services = WebServices.Start("8766", System.IO.Path.Combine(AppContext.BaseDirectory, "versions.json"));
            var prior = Environment.GetEnvironmentVariable("GAME_WEB_SERVICES");
            Environment.SetEnvironmentVariable("GAME_WEB_SERVICES", "http://127.0.0.1:8766");
            try
            {
                // The first launch counts as collected; the date comes from the stand-in.
                var session = Start();
                // Polls up to 500 times, sleeping 10 ms and playing 0.02 s each time, until the
                // internet time has been fetched once and LastUpdated is no longer negative.
                for (int i = 0; i < 500 && InternetTime.LastUpdated < 0; i++) { Thread.Sleep(10); session.Wait(0.02f); }
                Assert.False(session.Click("DailyReward"));
                UnityEngine.Host.Quit();

                // Restart reuses the test's data folder without answering the consent, so the
                // first launch's saved data carries over.
                session = Restart();
                Assert.True(session.Click("DailyReward"));
                Assert.True(session.Click("CollectDailyReward"));
                // Day 0's amount is paid in ad coins, and the collect date is the fetched date's
                // day.
                Assert.Equal(Entry.Instance.dailyRewardDataSetting.GetRewardData(0).amount, Data.AdCoins);
                Assert.Equal(InternetTime.UpdatedDateTime.Date, Data.LastTimeCollectedDailyReward);
                Assert.False(session.Click("DailyReward"));

                // A day later, the next day's reward is due.
                Data.LastTimeCollectedDailyReward = Data.LastTimeCollectedDailyReward.AddDays(-1);
                UnityEngine.Host.Quit();
                session = Restart();
                Assert.Equal(DailyRewardStatus.NotCollected, DailyRewardTracker.Status);
                Assert.Equal(1, DailyRewardTracker.CurrentConsecutiveDay);
                Assert.True(session.Click("DailyReward"));

                // A later answer that is no date (here the version file) keeps the date already known.
                var known = InternetTime.UpdatedDateTime;
                Environment.SetEnvironmentVariable("GAME_WEB_SERVICES", "http://127.0.0.1:8766/sys/androidvers.json?");
                UnityEngine.Host.Quit();
                session = Restart();
                // Fifty polls of 10 ms give the request time to be answered before the known date
                // is compared.
                for (int i = 0; i < 50; i++) { Thread.Sleep(10); session.Wait(0.02f); }
                Assert.Equal(known, InternetTime.UpdatedDateTime);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_WEB_SERVICES", prior);
                services.Stop();
            }
        }
    
        [Fact]
        public void ATimedBonusIsOfferedAndAcceptedAfterItsAdPays()
        {
            var session = Start();
            // One level's worth of experience reaches level 1; after 91 seconds of play, a timed
            // bonus must be on offer.
            Data.AddExp(Entry.Instance.gameBalance.GetLevelMaxExp(0));
            session.Wait(91f);
            var manager = Entry.Instance.timedBonusManager;
            Assert.NotNull(manager.ActiveBonus);
            double storage = Data.coinsStorage, health = Entry.Instance.stickmanMan.CurrentHealth;

            Assert.True(session.Click("AcceptTimedBonus"));
            session.Wait(0.1f);
            // Accepting pays into the coin storage and hurts the stickman; the bonus is then
            // cleared, so its button no longer responds.
            Assert.True(Data.coinsStorage > storage);
            Assert.True(Entry.Instance.stickmanMan.CurrentHealth < health);
            Assert.Null(manager.ActiveBonus);
            Assert.False(session.Click("AcceptTimedBonus"));
        }
    
        [Fact]
        public void ABossFightEndsAfterItsDurationAndOpensTheRewardPopupWhereAGiftCostsBossCoins()
        {
            var session = Start();
            // Gifts cost 100 boss coins each, so 250 drops to 150 after the first pick.
            Data.BossCoins = 250;
            Assert.True(session.Click("StartBossfight"));
            session.Wait(2.5f);
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.name == "BossfightTitle" && t.isActiveAndEnabled);
            // The gift boxes do not respond during the fight; twenty more seconds end it and open
            // the reward popup.
            Assert.False(session.Click("PickGiftBox1"));

            session.Wait(20f);
            Assert.True(session.Click("PickGiftBox1"));
            Assert.Equal(150, Data.BossCoins);
            session.Wait(5.1f);
            double coins = Data.Coins;
            Assert.True(session.Click("GetTheGift"));
            Assert.InRange(Data.Coins - coins, 55, 75); // 50 and a share of the first weapon's 50

            Assert.True(session.Click("PickGiftBox1"));
            session.Wait(5.1f);
            coins = Data.Coins;
            Assert.True(session.Click("DoubleGift")); // after its ad, the gift doubled
            Assert.InRange(Data.Coins - coins, 110, 150);
            // After the doubled gift is paid, the plain collect button no longer responds.
            Assert.False(session.Click("GetTheGift"));

            // Torn down during its preparation, the scene keeps the main camera's mask and is not set up later.
            int mask = UnityEngine.Camera.main.cullingMask;
            Assert.True(session.Click("StartBossfight"));
            session.Wait(1f);
            Entry.Instance.bossfightSceneSetup.UnsetupBossfightScene();
            Assert.Equal(mask, UnityEngine.Camera.main.cullingMask);
            session.Wait(2f);
            Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.name == "BossfightTitle" && t.isActiveAndEnabled);
            Assert.Equal(mask, UnityEngine.Camera.main.cullingMask);
        }
    }
}
