/*
 * Posts sharable content to a GetSocial activity feed. ShareToScreenshot builds content from a
 * texture, and ShareToGameActivities targets the general channel; both go through Share. If
 * GetSocial is not initialized, Share subscribes a one-time callback that repeats the same call
 * with the same arguments, then starts initialization. Once initialized, it builds a post from the
 * text, optionally followed by a roll line, and an image taken from a URL or from a texture. It
 * posts the result and reports success or failure to the callers.
 */
using System;
using EasyMobile;
using GetSocialSdk.Core;
using UnityEngine;

public static class GetSocialSharer
{
    public static void ShareToScreenshot(Texture2D screenshot, Action<ActivityPost> onSuccess,
        Action onFailed)
    {
        var gameplayScreenshot = Entry.Instance.sharableContentBuilder.GameplayScreenshot(screenshot);

        // Screenshots always get the roll line, so their empty text becomes just a newline
        // followed by the roll line.
        Share(FeedChanels.ChanelScreenShot, gameplayScreenshot, true, onSuccess, onFailed);
    }
    
    public static void ShareToGameActivities(SharableContent sharableContent, bool addRoll, Action<ActivityPost> onSuccess,
        Action onFailed)
    {
        Share(FeedChanels.ChanelGeneral, sharableContent, addRoll, onSuccess, onFailed);
    }

    public static void Share(string channelId, SharableContent sharableContent, bool addRoll, Action<ActivityPost> onSuccess,
        Action onFailed)
    {
        if (!InitGetSocial.IsInited)
        {
            // The replayed call happens inside the init callback, when IsInited should already be
            // true, so it takes the posting branch.
            InitGetSocial.OnInitedGetSocialOnce += () =>
            {
                Share(channelId, sharableContent, addRoll, onSuccess, onFailed);
            };
            InitGetSocial.TryInitGetSocial();
        }
        else
        {
            string text = addRoll ? RollContent.AddRollContent(sharableContent.sharingText) : sharableContent.sharingText;
            var builder = new ActivityPostContent.Builder().WithText(text);
        
            // An image URL takes precedence; the texture is only used when no URL is set, and a
            // post with neither has text only.
            if (!string.IsNullOrEmpty(sharableContent.sharingImageUrl))
            {
                var attachment = MediaAttachment.ImageUrl(sharableContent.sharingImageUrl);
                builder = builder.WithMediaAttachment(attachment);   
            }
            else
            {
                var texture2D = sharableContent.SharingTexture2D;
                if (texture2D != null)
                {
                    builder = builder.WithMediaAttachment(MediaAttachment.Image(texture2D));
                }
            }
        
            var postContext = builder.Build();
            // The requested channel is used only while Reporter.LockedUI is true; otherwise every
            // post goes to the global channel.
            GetSocial.PostActivityToFeed(Reporter.LockedUI ? channelId : FeedChanels.ChanelGlobal, postContext, post =>
            {
                onSuccess?.Invoke(post);
                // A successful post also flips the GetSocial unlock flag, which persists it and
                // lets SharableCenter start accepting content.
                InitGetSocial.AutoInitNextTime = true;
                UnlockGetSocial.Unlocked = true;
            }, error =>
            {
                onFailed?.Invoke();
                // Failures are logged with the content id and the SDK error code.
                MyAnalytics.LogShareSharableFailed(sharableContent.contentId, error.ErrorCode);
            });
        }
    }
}
