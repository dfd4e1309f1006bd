// Stand-in for the GetSocial SDK UI: a view that is shown logs and opens. A feed or an activity stays shown, one view at a time,
// until the player closes it, and the player posts, comments and taps a post's action in it (play's social command);
// the invites view closes on the next frame with nothing sent.
using System;
using System.Linq;
using GetSocialSdk.Core;
using UnityEngine;

namespace GetSocialSdk.Ui
{
    public enum UiAction { PostActivity, PostComment }

    public delegate void UiActionListener(UiAction action, Action pendingAction);

    public delegate bool ActionListener(GetSocialAction action);

    public static class GetSocialUi
    {
        public static ActivityFeedViewBuilder CreateGlobalActivityFeedView() => new ActivityFeedViewBuilder(GetSocial.GlobalFeed);
        public static ActivityFeedViewBuilder CreateActivityFeedView(string feed) => new ActivityFeedViewBuilder(feed);
        public static ActivityDetailsViewBuilder CreateActivityDetailsView(string activityId) => new ActivityDetailsViewBuilder(activityId);
        public static InvitesViewBuilder CreateInvitesView() => new InvitesViewBuilder();
    }

    /// <summary>A view as the player sees it once shown.</summary>
    public abstract class ViewBuilder
    {
        /// <summary>The feed or activity view on screen, null when none is.</summary>
        public static ViewBuilder Shown { get; protected set; }

        static ViewBuilder() => Host.Resetting += () => Shown = null;

        protected UiActionListener uiActionListener;
        protected ActionListener actionListener;

        /// <summary>Posts to the shown feed; false where there is none to post to.</summary>
        public virtual bool Post(string text) => false;

        /// <summary>Comments on the shown activity or the feed's newest post; false where there is none.</summary>
        public virtual bool Comment(string text) => false;

        /// <summary>Taps the action button of the shown activity or of the feed's newest post that has one; false where there is none.</summary>
        public virtual bool TapAction() => false;

        public abstract void Close();

        /// <summary>The SDK asks the listener first: the pending action posts, and a listener that does not call it cancels the post.</summary>
        protected void Ask(UiAction action, Action pendingAction)
        {
            if (uiActionListener != null)
                uiActionListener(action, pendingAction);
            else
                pendingAction();
        }

        protected bool CommentOn(ActivityPost post, string text)
        {
            if (post == null)
                return false;
            Ask(UiAction.PostComment, () => GetSocial.CommentOn(post, text));
            return true;
        }

        /// <summary>The game's listener handles the action; one that does not leaves it to the SDK.</summary>
        protected bool Tap(ActivityPost post)
        {
            var action = post?.Content.ButtonAction;
            if (action == null)
                return false;
            Debug.Log("GetSocial UI: tapped " + post.Content.ButtonTitle + " on " + post.Id);
            if (actionListener == null || !actionListener(action))
                GetSocial.ProcessAction(action);
            return true;
        }
    }

    public abstract class ViewBuilder<T> : ViewBuilder where T : ViewBuilder<T>
    {
        string title;
        Action onOpen;
        Action onClose;

        public T SetWindowTitle(string title)
        {
            this.title = title;
            return (T)this;
        }

        public T SetUiActionListener(UiActionListener listener)
        {
            uiActionListener = listener;
            return (T)this;
        }

        public T SetViewStateCallbacks(Action onOpen, Action onClose)
        {
            this.onOpen = onOpen;
            this.onClose = onClose;
            return (T)this;
        }

        public bool Show()
        {
            Shown?.Close();
            Debug.Log("GetSocial UI: showing " + Describe() + (title != null ? " titled " + title : ""));
            onOpen?.Invoke();
            if (StaysShown)
            {
                Shown = this;
                return true;
            }
            // The caller stores Show's result, so the view closes only once Show has returned.
            Host.NextFrame(Close);
            return true;
        }

        public override void Close()
        {
            if (Shown == this)
                Shown = null;
            Debug.Log("GetSocial UI: closed " + Describe());
            OnClosing();
            onClose?.Invoke();
        }

        protected virtual bool StaysShown => true;

        protected abstract string Describe();

        protected virtual void OnClosing() { }
    }

    public class ActivityFeedViewBuilder : ViewBuilder<ActivityFeedViewBuilder>
    {
        readonly string feed;

        internal ActivityFeedViewBuilder(string feed)
        {
            this.feed = feed;
        }

        public ActivityFeedViewBuilder SetActionListener(ActionListener listener)
        {
            actionListener = listener;
            return this;
        }

        public override bool Post(string text)
        {
            Ask(UiAction.PostActivity, () => GetSocial.PostActivityToFeed(feed, new ActivityPostContent.Builder().WithText(text).Build(), null, null));
            return true;
        }

        public override bool Comment(string text) => CommentOn(GetSocial.Posts(feed).FirstOrDefault(), text);

        public override bool TapAction() => Tap(GetSocial.Posts(feed).FirstOrDefault(post => post.Content.ButtonAction != null));

        protected override string Describe() => "activity feed " + feed + " (" + GetSocial.CountPosts(feed) + " posts)";
    }

    public class ActivityDetailsViewBuilder : ViewBuilder<ActivityDetailsViewBuilder>
    {
        readonly string activityId;

        internal ActivityDetailsViewBuilder(string activityId)
        {
            this.activityId = activityId;
        }

        public ActivityDetailsViewBuilder SetActionListener(ActionListener listener)
        {
            actionListener = listener;
            return this;
        }

        public override bool Comment(string text) => CommentOn(GetSocial.FindPost(activityId), text);

        public override bool TapAction() => Tap(GetSocial.FindPost(activityId));

        protected override string Describe() => "activity " + activityId + " (" + (GetSocial.FindPost(activityId)?.Comments.Count ?? 0) + " comments)";
    }

    public class InvitesViewBuilder : ViewBuilder<InvitesViewBuilder>
    {
        InviteContent content;
        Action<string> onCancel;

        internal InvitesViewBuilder() { }

        public InvitesViewBuilder SetLinkParams(LinkParams linkParams) => this;

        public InvitesViewBuilder SetCustomInviteContent(InviteContent content)
        {
            this.content = content;
            return this;
        }

        public InvitesViewBuilder SetInviteCallbacks(Action<string> onComplete, Action<string> onCancel, Action<string, GetSocialError> onFailure)
        {
            this.onCancel = onCancel;
            return this;
        }

        protected override string Describe() => "invites" + (content != null ? ": " + content.Subject + " / " + content.Text : "");

        // Nobody acts in the invites view.
        protected override bool StaysShown => false;

        // Nothing is sent to anyone, so the invite ends as cancelled.
        protected override void OnClosing() => onCancel?.Invoke("none");
    }
}
