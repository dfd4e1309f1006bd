/*
 * Opens the GetSocial invite view with a fixed link title, message, subject and image. If the SDK
 * is not ready, the method queues itself to run once initialization succeeds and starts
 * initialization with the waiting screen. IsShowing is set from whether the view opened, and each
 * of the sent, cancelled and failed callbacks clears it.
 */
using GetSocialSdk.Core;
using GetSocialSdk.Ui;
using UnityEngine;

public class InviteFriendsPopup : MonoBehaviour
{
    public static bool IsShowing { get; private set; }

    public void ShowInvitePopup()
    {
        if (!InitGetSocial.IsInited)
        {
            // This is queued as a once-subscriber, so it is dropped if initialization times out or
            // fails.
            InitGetSocial.OnInitedGetSocialOnce += () =>
            {
                ShowInvitePopup();
            };
            InitGetSocial.TryInitGetSocial();
            return;
        }

        var linkParams = new LinkParams();
        linkParams.Add("$title", "Beat Stickman: Infinity Clones");
        var inviteContent = InviteContent.CreateBuilder()
            .WithText("I can't stop playing! Get it here [APP_INVITE_URL]")
            .WithSubject("Check out this awesome game!")
            .WithMediaAttachment(MediaAttachment.ImageUrl("https://game.example/media/Icon_5.png"))
            .Build();
        IsShowing = GetSocialUi.CreateInvitesView()
            .SetLinkParams(linkParams)
            .SetCustomInviteContent(inviteContent)
            .SetInviteCallbacks(
            channelId =>
            {
                // A sent invite makes the next launch initialize GetSocial silently in Awake.
                InitGetSocial.AutoInitNextTime = true;
                UnlockGetSocial.Unlocked = true;

                Debug.Log($"Invitation was sent via {channelId}");
                IsShowing = false;
            },
            channelId =>
            {
                Debug.Log($"Invitation via {channelId} was cancelled");
                IsShowing = false;
            },
            (channelId, error) =>
            {
                Debug.LogError($"Invitation via{channelId}failed, error: {error.Message}");
                IsShowing = false;
            }
            )
            .Show();

        Debug.Log($"Smart Invites view was shown: {IsShowing}");

        MyAnalytics.LogShowInvitePopup();
    }
}
