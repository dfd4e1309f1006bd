// Stand-in for the GetSocial SDK core: feeds, posts and notifications live in memory; identity calls succeed locally.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GetSocialSdk.Core
{
    public delegate bool NotificationListener(Notification notification, bool wasClicked);

    public static class GetSocial
    {
        internal const string GlobalFeed = "g-global";

        static bool initialized;
        static readonly List<Action> whenInitialized = new List<Action>();
        static readonly Dictionary<string, List<ActivityPost>> feeds = new Dictionary<string, List<ActivityPost>>();
        static readonly List<Notification> notifications = new List<Notification>();
        static NotificationListener notificationListener;

        /// <summary>The service answers over the network, so the callbacks run on a later frame than Init.</summary>
        public static void Init()
        {
            Host.NextFrame(() =>
            {
                if (initialized)
                    return;
                initialized = true;
                var actions = whenInitialized.ToList();
                whenInitialized.Clear();
                foreach (var action in actions)
                    action();
            });
        }

        public static void WhenInitialized(Action action)
        {
            if (initialized)
                action();
            else
                whenInitialized.Add(action);
        }

        /// <summary>
        /// This only logs, unlike the SDK, which registers the device with the push service.
        /// </summary>
        public static void RegisterForPushNotifications()
        {
            Debug.Log("GetSocial: registered for push notifications");
        }

        // Nothing here fails, so this listener is never called.
        public static void SetGlobalErrorListener(Action<GetSocialError> onError) { }

        public static bool SetNotificationListener(NotificationListener listener)
        {
            notificationListener = listener;
            return true;
        }

        /// <summary>What the service's side would do: a notification arrives, unread, and the listener hears of it.</summary>
        public static void ReceiveNotification(string title, string text, GetSocialAction action)
        {
            var notification = new Notification(Guid.NewGuid().ToString("N"), title, text, action);
            notifications.Add(notification);
            notificationListener?.Invoke(notification, false);
        }

        /// <summary>
        /// This only logs, while in the SDK this call carries out the action.
        /// </summary>
        public static void ProcessAction(GetSocialAction action)
        {
            Debug.Log("GetSocial: processed action " + action.Type);
        }

        /// <summary>
        /// Here onSuccess runs before this returns and onFailure is never called, unlike the SDK,
        /// which answers after a network round trip.
        /// </summary>
        public static void PostActivityToFeed(string feed, ActivityPostContent content, Action<ActivityPost> onSuccess, Action<GetSocialError> onFailure)
        {
            var post = new ActivityPost(Guid.NewGuid().ToString("N"), content);
            if (!feeds.TryGetValue(feed, out var posts))
                feeds[feed] = posts = new List<ActivityPost>();
            posts.Add(post);
            Debug.Log("GetSocial: posted " + post.Id + " to " + feed + ": " + content.Text);
            onSuccess?.Invoke(post);
        }

        public static void PostActivityToGlobalFeed(ActivityPostContent content, Action<ActivityPost> onSuccess, Action<GetSocialError> onFailure)
        {
            PostActivityToFeed(GlobalFeed, content, onSuccess, onFailure);
        }

        internal static int CountPosts(string feed) => Posts(feed).Count();

        /// <summary>A feed's posts, the newest first.</summary>
        internal static IEnumerable<ActivityPost> Posts(string feed) => feeds.TryGetValue(feed, out var posts) ? posts.AsEnumerable().Reverse() : Enumerable.Empty<ActivityPost>();

        internal static ActivityPost FindPost(string id) => feeds.Values.SelectMany(posts => posts).FirstOrDefault(post => post.Id == id);

        internal static void CommentOn(ActivityPost post, string text)
        {
            post.Comments.Add(text);
            Debug.Log("GetSocial: commented on " + post.Id + ": " + text);
        }

        public static class User
        {
            /// <summary>
            /// This always completes, unlike the SDK, which calls onConflict when the identity
            /// already belongs to another user and calls onFailure on errors.
            /// </summary>
            public static void AddAuthIdentity(AuthIdentity identity, Action onComplete, Action<GetSocialError> onFailure, Action<ConflictUser> onConflict)
            {
                Debug.Log("GetSocial: added " + identity.ProviderId + " identity");
                onComplete?.Invoke();
            }

            /// <summary>
            /// The name is only logged here, as are the avatar URL and the picture below, while the
            /// SDK saves them on the user's profile.
            /// </summary>
            public static void SetDisplayName(string displayName, Action onSuccess, Action<GetSocialError> onFailure)
            {
                Debug.Log("GetSocial: display name set to " + displayName);
                onSuccess?.Invoke();
            }

            public static void SetAvatarUrl(string avatarUrl, Action onSuccess, Action<GetSocialError> onFailure)
            {
                Debug.Log("GetSocial: avatar url set to " + avatarUrl);
                onSuccess?.Invoke();
            }

            public static void SetAvatar(Texture2D avatar, Action onSuccess, Action<GetSocialError> onFailure)
            {
                Debug.Log("GetSocial: avatar set");
                onSuccess?.Invoke();
            }

            public static void GetNotifications(NotificationsQuery query, Action<List<Notification>> onSuccess, Action<GetSocialError> onError)
            {
                onSuccess?.Invoke(notifications.Where(n => query.Statuses.Contains(n.Status)).Take(query.Limit).ToList());
            }

            public static void GetNotificationsCount(NotificationsCountQuery query, Action<int> onSuccess, Action<GetSocialError> onError)
            {
                onSuccess?.Invoke(notifications.Count(n => query.Statuses.Contains(n.Status)));
            }

            public static void SetNotificationsStatus(List<string> notificationIds, string newStatus, Action onSuccess, Action<GetSocialError> onError)
            {
                foreach (var notification in notifications.Where(n => notificationIds.Contains(n.Id)))
                    notification.Status = newStatus;
                onSuccess?.Invoke();
            }
        }
    }

    public class GetSocialError
    {
        public int ErrorCode { get; }
        public string Message { get; }
    }

    public class ConflictUser { }

    public class GetSocialAction
    {
        public string Type { get; }
        public Dictionary<string, string> Data { get; } = new Dictionary<string, string>();

        GetSocialAction(string type)
        {
            Type = type;
        }

        public static Builder CreateBuilder(string type) => new Builder(type);

        public class Builder
        {
            readonly string type;
            readonly Dictionary<string, string> data = new Dictionary<string, string>();

            internal Builder(string type)
            {
                this.type = type;
            }

            public Builder AddActionData(string key, string value)
            {
                data[key] = value;
                return this;
            }

            public GetSocialAction Build()
            {
                var action = new GetSocialAction(type);
                foreach (var pair in data)
                    action.Data[pair.Key] = pair.Value;
                return action;
            }
        }
    }

    public class Notification
    {
        public string Id { get; }
        public string Title { get; }
        public string Text { get; }
        public string Status { get; internal set; } = "unread";
        public GetSocialAction NotificationAction { get; }

        internal Notification(string id, string title, string text, GetSocialAction action)
        {
            Id = id;
            Title = title;
            Text = text;
            NotificationAction = action;
        }
    }

    public class NotificationsQuery
    {
        internal string[] Statuses;
        internal int Limit = int.MaxValue;

        public static NotificationsQuery WithStatuses(params string[] statuses) => new NotificationsQuery { Statuses = statuses };

        public NotificationsQuery OfAllTypes() => this;

        public NotificationsQuery WithLimit(int limit)
        {
            Limit = limit;
            return this;
        }
    }

    public class NotificationsCountQuery
    {
        internal string[] Statuses;

        public static NotificationsCountQuery WithStatuses(params string[] statuses) => new NotificationsCountQuery { Statuses = statuses };
    }

    public class ActivityPost
    {
        public string Id { get; }
        internal readonly ActivityPostContent Content;
        internal readonly List<string> Comments = new List<string>();

        internal ActivityPost(string id, ActivityPostContent content)
        {
            Id = id;
            Content = content;
        }
    }

    public class ActivityPostContent
    {
        internal string Text;
        internal string ButtonTitle;
        internal GetSocialAction ButtonAction;
        internal MediaAttachment Attachment;

        public class Builder
        {
            readonly ActivityPostContent content = new ActivityPostContent();

            public Builder WithText(string text)
            {
                content.Text = text;
                return this;
            }

            public Builder WithButton(string buttonTitle, GetSocialAction action)
            {
                content.ButtonTitle = buttonTitle;
                content.ButtonAction = action;
                return this;
            }

            public Builder WithMediaAttachment(MediaAttachment attachment)
            {
                content.Attachment = attachment;
                return this;
            }

            public ActivityPostContent Build() => content;
        }
    }

    public class MediaAttachment
    {
        internal Texture2D Texture;
        internal string Url;

        public static MediaAttachment Image(Texture2D image) => new MediaAttachment { Texture = image };
        public static MediaAttachment ImageUrl(string imageUrl) => new MediaAttachment { Url = imageUrl };
        /// <summary>
        /// A video URL goes into the same field as an image URL, so here a video can't be told from
        /// an image, unlike the SDK's attachment.
        /// </summary>
        public static MediaAttachment VideoUrl(string videoUrl) => new MediaAttachment { Url = videoUrl };
    }

    public class InviteContent
    {
        internal string Text;
        internal string Subject;
        internal MediaAttachment Attachment;

        public static Builder CreateBuilder() => new Builder();

        public class Builder
        {
            readonly InviteContent content = new InviteContent();

            internal Builder() { }

            public Builder WithText(string text)
            {
                content.Text = text;
                return this;
            }

            public Builder WithSubject(string subject)
            {
                content.Subject = subject;
                return this;
            }

            public Builder WithMediaAttachment(MediaAttachment attachment)
            {
                content.Attachment = attachment;
                return this;
            }

            public InviteContent Build() => content;
        }
    }

    public class LinkParams : Dictionary<string, object> { }

    public class AuthIdentity
    {
        internal string ProviderId;

        /// <summary>
        /// The access token is dropped here, while the SDK's identity carries it to the service.
        /// </summary>
        public static AuthIdentity CreateFacebookIdentity(string accessToken) => new AuthIdentity { ProviderId = "facebook" };

        public static AuthIdentity CreateCustomIdentity(string providerId, string userId, string accessToken) => new AuthIdentity { ProviderId = providerId };
    }
}
