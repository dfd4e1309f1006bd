/*
 * Drives the game through a test session to check its social features: the Facebook login prompt
 * and its one-time rewards, the community channels and their post limits, sharable content,
 * screenshots, notifications and leaderboards. Each test calls Start for a fresh session and acts
 * through session.Click, Command, Social and Wait. It then checks the shared Data, the singleton
 * Entry.Instance, the text returned by Show and the accumulated Log. The tests use a false result
 * from Click to assert that a button cannot be pressed at that moment, such as a reward already
 * taken. A quit command followed by a new Start carries saved state over within a test.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Facebook.Unity;
using Xunit;

namespace Game.Tests
{
    public class SocialTests : GameTest
    {
        [Fact]
        public void SocialButtonAsksToLogInThenLoginPaysOnceAndSharingGivesFreeUpgradesOnce()
        {
            var session = Start();
            Assert.True(session.Click("Social"));
            Assert.True(Entry.Instance.askLoginFacebookPopupController.gameObject.activeSelf);
            // The balances are captured before login, so the rewards below are checked as
            // differences of 5 ad coins and 10 upgrades rather than as absolute values.
            int adCoins = Data.AdCoins, upgrades = Data.UnusedFreeUpgradesCount;

            session.Click("LoginFacebook");
            Assert.True(FB.IsLoggedIn);
            Assert.Contains("PlayerName: " + Environment.UserName, Show(session));
            Assert.True(session.Click("GetRewardAdCoins"));
            // The second click on the reward returns false, so the login reward is taken once and
            // AdCoins grows by exactly 5.
            Assert.False(session.Click("GetRewardAdCoins"));
            Assert.Equal(adCoins + 5, Data.AdCoins);
            Assert.Equal(Entry.Instance.communityChannelsPopup, Entry.Instance.popupManager.ActivePopup);
            // After login the community channels popup is the active one, and the login button can
            // no longer be clicked there.
            Assert.False(session.Click("LoginWithFacebook"));

            // Logged in, the button goes straight to the community and pays nothing more.
            session.Click("CloseCommunity");
            session.Click("Social");
            // The reward popup stays hidden, which shows that a second Social press after login
            // pays nothing.
            Assert.False(Entry.Instance.rewardAdCoinPopup.gameObject.activeSelf);
            Assert.Equal(adCoins + 5, Data.AdCoins);

            Assert.True(session.Click("ShareForFreeUpgrades"));
            // Sharing pays once as well: the second press fails, the count rises by exactly 10 and
            // SharedFacebookForFreeUpgrade records the share.
            Assert.False(session.Click("ShareForFreeUpgrades"));
            Assert.Equal(upgrades + 10, Data.UnusedFreeUpgradesCount);
            Assert.True(Data.SharedFacebookForFreeUpgrade);

            // The login is kept on the device: after a restart the button still asks nothing and pays nothing.
            session.Command("quit", TextWriter.Null);
            session = Start();
            session.Click("Social");
            Assert.False(Entry.Instance.askLoginFacebookPopupController.gameObject.activeSelf);
            Assert.Equal(adCoins + 5, Data.AdCoins);
        }

        [Fact]
        public void NeverAskAgainShowsFromTheFourthAskAndThenTheSocialButtonGoesStraightToTheCommunity()
        {
            var session = Start();
            // Each of three rounds of Social, NotNow and CloseCommunity finds NeverAskAgain not
            // yet clickable; the fourth ask is the first to offer it.
            for (int i = 0; i < 3; i++)
            {
                session.Click("Social");
                Assert.False(session.Click("NeverAskAgain"));
                session.Click("NotNow");
                session.Click("CloseCommunity");
            }
            session.Click("Social");
            // Pressing it suppresses the login prompt from then on, yet leaves the player logged
            // out, as the last asserts check.
            Assert.True(session.Click("NeverAskAgain"));
            session.Click("CloseCommunity");
            session.Click("Social");
            Assert.False(Entry.Instance.askLoginFacebookPopupController.gameObject.activeSelf);
            Assert.Equal(Entry.Instance.communityChannelsPopup, Entry.Instance.popupManager.ActivePopup);
            Assert.False(FB.IsLoggedIn);
        }

        [Fact]
        public void CommunityUnlocksWithFiveWeaponsOpensItsFeedAndLimitsPosts()
        {
            var session = Start();
            session.Click("Social");
            session.Click("NotNow");
            Assert.Equal(Entry.Instance.communityChannelsPopup, Entry.Instance.popupManager.ActivePopup);
            // Before five weapons are unlocked, the community view is marked locked and its
            // channel button cannot be opened.
            Assert.Contains("CommunityLocked", Show(session));
            Assert.False(session.Click("OpenChannelGeneral"));

            // Unlocks the balls from the current count up to index 4. With 0 owned this unlocks 0
            // to 4, and that alone must set UnlockGetSocial.Unlocked.
            for (int i = Data.BallsCount; i < 5; i++) Data.UnlockBall(i);
            Assert.True(UnlockGetSocial.Unlocked);
            Assert.True(session.Click("OpenChannelGeneral"));
            Assert.Contains("showing activity feed Chanel-General", Log.ToString());

            // One post and three comments in 30 s; past them the game's alert, and nothing is posted.
            session.Social("post", "First");
            session.Social("post", "Second");
            Assert.Contains("Alert: Activity limited", Log.ToString());
            // All four comment calls return true, but only three reach the log as commented, so
            // the limit stops the fourth without failing the call.
            for (int i = 0; i < 4; i++) Assert.True(session.Social("comment", "Nice " + i));
            Assert.Contains("to Chanel-General: First", Log.ToString());
            Assert.DoesNotContain("to Chanel-General: Second", Log.ToString());
            Assert.Equal(3, Regex.Matches(Log.ToString(), "GetSocial: commented").Count);

            // A post's action button goes to the game's action handler.
            session.Click("PostToGlobalVideo");
            session.Click("OpenGlobalFeed");
            // A tap on the video post's action goes to the handler, which has no case for
            // get-extra-life and logs it as unhandled.
            Assert.True(session.Social("tap", ""));
            Assert.Contains("Unhandled action type: get-extra-life", Log.ToString());
        }

        [Fact]
        public void KilledSpecialStickmanWonWheelAndHatAreSharableAndSharingPostsAndRemovesThem()
        {
            var session = Start();
            // Content is only added while the social layer is unlocked, so the flag is set
            // directly instead of unlocking five weapons.
            UnlockGetSocial.Unlocked = true;
            // Counted before adding, because the center is shared state that earlier tests and
            // scenes may already have filled.
            int before = SharableCenter.Count;
            var manager = Entry.Instance.stickmanMan;
            manager.SpawnNewStickman(false, 1);
            // The special stickman gets a second to spawn before KillNow; the kill adds the
            // beaten-stickman content.
            session.Wait(1f);
            manager.KillNow();
            var builder = Entry.Instance.sharableContentBuilder;
            SharableCenter.TryAddSharableContent(builder.WonLuckyWheel(50, 1000));
            SharableCenter.TryAddSharableContent(builder.CollectedHat(0));
            // The newest first (earlier tests' scenes still listen for the kill, so it may be added more than once).
            Assert.StartsWith("collected", SharableCenter.GetSharableContent(0).sharingText);
            Assert.Contains("at the Lucky wheel", SharableCenter.GetSharableContent(1).sharingText);
            Assert.Contains("has beaten Big Stickman", SharableCenter.GetSharableContent(2).sharingText);
            int count = SharableCenter.Count;
            // There are at least three new items: the kill, the wheel and the hat, plus any extra
            // kill entries.
            Assert.True(count >= before + 3);

            Assert.True(session.Click("SharableCenter"));
            var shown = Show(session);
            Assert.Contains("SharableText: has beaten Big Stickman", shown);
            // The cell shows the kill entry's text, while the count label shows the center's full
            // count.
            Assert.Contains("SharableCount: " + count, shown);

            Assert.True(session.Click("ShareItem"));
            // Sharing removes exactly one item and posts it through GetSocial.
            Assert.Equal(count - 1, SharableCenter.Count);
            Assert.Contains("GetSocial: posted", Log.ToString());
            // The item logged as shared is the one shared (the newest, the hat), not the one its cell shows after the reload.
            Assert.Contains("ShareSharableItemSucceeded {valueToSum: 1, contentId: " + SharableContentBuilder.ContentCollectHat + "}", Log.ToString());
        }

        [Fact]
        public void NothingIsSharableWhileLockedAndAGameplayPhotoIsPostedAndSavedToShare()
        {
            var session = Start();
            int before = SharableCenter.Count;
            SharableCenter.TryAddSharableContent(Entry.Instance.sharableContentBuilder.WonLuckyWheel(50, 1000));
            // While the layer is locked, adding a lucky wheel win leaves the count unchanged.
            Assert.Equal(before, SharableCenter.Count);

            // A gameplay photo is taken, and after a short wait it can be posted to the community;
            // after that post Unlocked is true.
            Assert.True(session.Click("TakeScreenshot"));
            session.Wait(0.1f);
            Assert.True(session.Click("ShareScreenshotToCommunity"));
            Assert.Contains("GetSocial: posted", Log.ToString());
            Assert.True(UnlockGetSocial.Unlocked);
            Assert.True(session.Click("ShareScreenshot"));
            // Sharing the screenshot writes BeatStickman.png into the test data directory.
            Assert.True(File.Exists(Path.Combine(DataDir, "BeatStickman.png")));
        }

        [Fact]
        public void RewardNotificationTappedPaysOnceAndTheUnreadCountFalls()
        {
            var session = Start();
            session.Click("Social");
            session.Click("NotNow");
            // The notify command injects a notification with a title, a text and custom data whose
            // CustomType and Amount make it a reward of 7 ad coins.
            session.Command("notify Gift | Ad coins for you | custom CustomType=RewardAdCoin Amount=7", TextWriter.Null);
            int unread = NotificationCenter.UnreadCount, adCoins = Data.AdCoins;
            Assert.True(unread > 0);
            Assert.Contains("UnreadCount: " + unread, Show(session));

            Assert.True(session.Click("OpenNotifications"));
            Assert.Contains("NotificationText: Ad coins for you", Show(session));
            // Opening it shows the reward popup; once the reward is taken, opening the same
            // notification no longer shows the popup, so the 7 coins are paid once.
            Assert.True(session.Click("OpenNotification"));
            Assert.True(session.Click("GetRewardAdCoins"));
            session.Click("OpenNotification");
            Assert.False(Entry.Instance.rewardAdCoinPopup.gameObject.activeSelf);
            Assert.Equal(adCoins + 7, Data.AdCoins);
            session.Click("CloseNotificationsPopup");
            // After the notifications popup is closed, the unread count is exactly one lower.
            Assert.Equal(unread - 1, NotificationCenter.UnreadCount);
        }

        [Fact]
        public void ScoresReachTheLeaderboardsAndTheButtonShowsThem()
        {
            var session = Start();
            // After 10.5 seconds of play, the log holds a report to each of the four leaderboards,
            // found by their ids.
            session.Wait(10.5f);
            foreach (var board in new[] { "LEVEL", "KILLS", "HAT", "DEBRIS" })
                Assert.Contains("to LEADERBOARD_ID_" + board, Log.ToString());
            // A kill is reported to the kills board right away, as 1 for the first kill.
            Entry.Instance.stickmanMan.KillNow();
            Assert.Contains("Social: reported 1 to LEADERBOARD_ID_KILLS", Log.ToString());
            Assert.True(session.Click("Leaderboard"));
            Assert.Contains("Social: leaderboard UI shown", Log.ToString());
        }
    }
}
