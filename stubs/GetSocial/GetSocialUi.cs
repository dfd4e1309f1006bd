// Stand-in for the GetSocial SDK UI: a view that is shown logs, opens, and closes on the next frame; nobody acts in it.
using System;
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

    public abstract class ViewBuilder<T> where T : ViewBuilder<T>
    {
        string title;
        Action onOpen;
        Action onClose;

        public T SetWindowTitle(string title)
        {
            this.title = title;
            return (T)this;
        }

        // Nobody acts inside a stand-in view, so the action listeners are never called.
        public T SetUiActionListener(UiActionListener listener) => (T)this;

        public T SetViewStateCallbacks(Action onOpen, Action onClose)
        {
            this.onOpen = onOpen;
            this.onClose = onClose;
            return (T)this;
        }

        public bool Show()
        {
            Debug.Log("GetSocial UI: showing " + Describe() + (title != null ? " titled " + title : ""));
            onOpen?.Invoke();
            // The caller stores Show's result, so the view closes only once Show has returned.
            Action close = null;
            close = () =>
            {
                Host.BeforeUpdate -= close;
                Debug.Log("GetSocial UI: closed " + Describe());
                OnClosing();
                onClose?.Invoke();
            };
            Host.BeforeUpdate += close;
            return true;
        }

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

        public ActivityFeedViewBuilder SetActionListener(ActionListener listener) => this;

        protected override string Describe() => "activity feed " + feed + " (" + GetSocial.CountPosts(feed) + " posts)";
    }

    public class ActivityDetailsViewBuilder : ViewBuilder<ActivityDetailsViewBuilder>
    {
        readonly string activityId;

        internal ActivityDetailsViewBuilder(string activityId)
        {
            this.activityId = activityId;
        }

        public ActivityDetailsViewBuilder SetActionListener(ActionListener listener) => this;

        protected override string Describe() => "activity " + activityId;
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

        // Nothing is sent to anyone, so the invite ends as cancelled.
        protected override void OnClosing() => onCancel?.Invoke("none");
    }
}
