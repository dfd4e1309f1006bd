/*
 * Builds the main scene's social parts: the Facebook service with its login prompt and share
 * button, GetSocial start-up and its community popup, and the leaderboards. Several button
 * handlers capture a local that is still null when the button is made and is assigned a line or
 * two later. This works because a click can only come after Build returns. The community popup
 * switches between a locked sign and its channels through two events built by Toggle.
 */
using System.Collections.Generic;
using BS;
using FENRADEX.Core.HelperComponent;
using FMod;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>The main scene's social parts: Facebook login, the community (GetSocial) and the leaderboards.</summary>
    public static class SocialScene
    {
        /// <summary>
        /// Reads entry.popupManager, so MainScene's Popups must have run first.
        /// </summary>
        public static void Build(Entry entry, Transform hud)
        {
            // Popups made with false start hidden, in the same way as the prestige popup that its
            // HUD button later activates.
            var popups = entry.popupManager.PopupRoot;

            // Facebook: the service, the login asked for by the social button, the player's name and picture.
            Add<FacebookService>(Obj("FacebookService"), new {
                readPermissions = new List<string> { "public_profile" }, publishPermissions = new List<string> { "publish_actions" } });
            var ask = Obj("AskLoginFacebookPopup", popups, false);
            // Left null here because the NeverAskAgain button has to exist before the controller,
            // which receives that button's object. The lambdas read the local only when clicked,
            // after the assignment below.
            AskLoginFacebookPopupController askController = null;
            // Each choice hides the prompt first and then tells the controller which answer was
            // given.
            Button(ask.transform, "LoginFacebook", () => { ask.SetActive(false); askController.OnTapLogin(); });
            Button(ask.transform, "NotNow", () => { ask.SetActive(false); askController.OnTapNo(); });
            var never = Button(ask.transform, "NeverAskAgain", () => { ask.SetActive(false); askController.OnTapNever(); });
            askController = Add<AskLoginFacebookPopupController>(ask, new { neverAskAgainButton = never.gameObject });
            entry.askLoginFacebookPopupController = askController;
            var social = Add<SocialButtonController>(Obj("SocialButtonController", hud));
            Button(hud, "Social", social.HandleTap);
            Add<LastKnownPlayerNameDisplayer>(Obj("PlayerNameDisplayer", hud), new {
                text = Label(hud, "PlayerName"), onNameEmpty = new UnityEvent(), onNameNotEmpty = new UnityEvent() });
            var avatar = Add<RawImage>(Obj("PlayerAvatar", hud)).gameObject;
            // A blank 4 by 4 texture is the default picture.
            Add<FacebookAvatars>(avatar, new { defaultTexture = new Texture2D(4, 4) });
            // The same capture pattern: the share component goes on the button's own object, so
            // the button must exist first.
            ShareFbForFreeUpgrade share = null;
            var shareButton = Button(hud, "ShareForFreeUpgrades", () => share.Share());
            share = Add<ShareFbForFreeUpgrade>(shareButton.gameObject, new { urlToShare = "https://game.example/" });

            // GetSocial: started on demand (or at once once the player has posted), logged in as the platform's user.
            var getSocial = Obj("GetSocial");
            // Parented to the scene root rather than the popup root, so MainScene's final scan of
            // popups never includes it.
            var waiting = Obj("GetSocialWaitingScreen", null, false);
            Add<WaitingScreen>(waiting, new { content = Obj("WaitingContent", waiting.transform) });
            Add<InitGetSocial>(getSocial, new { waitingScreen = waiting });
            Add<LogInToGetSocial>(getSocial);

            // The community popup: its channels locked until UnlockGetSocial opens them; invites, the fan page.
            var community = Obj("CommunityChannelsPopup", popups, false);
            var content = Obj("CommunityContent", community.transform);
            // Kept on Entry; the close button below calls this DumbPopup's Close.
            entry.communityChannelsPopup = Add<DumbPopup>(community, new { content });
            var locked = Label(content.transform, "CommunityLocked", "Unlock 5 weapons to join the community").gameObject;
            var channels = Obj("Channels", content.transform);
            var channel = Add<CommunityChannelButton>(Obj("ChannelGeneral", channels.transform), new {
                channelId = "Chanel-General", channelTitle = "Community", newPostsText = Formatted(channels.transform, "NewPosts", "{0} new") });
            Button(channels.transform, "OpenChannelGeneral", channel.ShowChanel);
            var invite = Add<InviteFriendsPopup>(Obj("InviteFriends", content.transform));
            Button(content.transform, "InviteFriends", invite.ShowInvitePopup);
            var fanPage = Add<UrlLauncher>(Obj("FanPage", content.transform), new { url = "https://game.example/community" });
            Button(content.transform, "OpenFanPage", fanPage.Launch);
            Button(content.transform, "CloseCommunity", entry.communityChannelsPopup.Close);
            // UnlockGetSocial sits on the content and raises one of the two events: the locked one
            // shows the sign and hides the channels, the unlocked one does the reverse.
            Add<UnlockGetSocial>(content, new {
                notUnlockedDelegate = Toggle(locked, channels, true), unlockedDelegate = Toggle(locked, channels, false) });

            // Leaderboards: the platform's sign-in, the scores reported, the button that shows them.
            var board = Obj("Leaderboards");
            Add<LoginToSocialPlatform>(board);
            Add<MultiLeaderboard>(board);
            Add<SocialScore>(board);
            // The launcher is added to the leaderboard object, and its method is wired straight to
            // the HUD button.
            Button(hud, "Leaderboard", Add<SocialUILauncher>(board).LaunchLeaderboardUI);
        }

        /// <summary>An event that shows the locked sign and hides the channels, or the other way round.</summary>
        static UnityEvent Toggle(GameObject locked, GameObject channels, bool isLocked)
        {
            var e = new UnityEvent();
            // isLocked true gives sign shown and channels hidden; false gives the opposite. Each
            // call captures its own flag.
            e.AddListener(() => { locked.SetActive(isLocked); channels.SetActive(!isLocked); });
            return e;
        }
    }
}
