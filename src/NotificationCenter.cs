/*
 * Keeps a static, in-memory copy of the user's read and unread GetSocial notifications and counts
 * those that need highlighting. Once the SDK is ready, Awake installs a listener and fetches up to
 * 100 notifications. An incoming push triggers a refetch, while a tapped notification runs its
 * action and is marked visited. Visited ids are filtered out of the list locally and sent as
 * consumed by ConsumeVisitedNotifications. Every finished processing pass raises
 * OnNotificationsChanged.
 */
using System.Collections.Generic;
using GetSocialSdk.Core;
using UnityEngine;

public class NotificationCenter : MonoBehaviour
{
    public static event System.Action OnNotificationsChanged;

    private const int NotificationsLimit = 100;

    public static int AllCount { get; private set; } = 0;
    /// <summary>
    /// This counts highlighted notifications, not only those with unread status; see
    /// ShouldHighlight.
    /// </summary>
    public static int UnreadCount { get; private set; } = 0;

    private static List<Notification> notifications;
    /// <summary>
    /// Blocks overlapping fetches; a request made while one runs is dropped, not queued.
    /// </summary>
    private static bool isRetrieving = false;
    /// <summary>
    /// This is held only in memory, so visits made since the last ConsumeVisitedNotifications are
    /// lost when the app closes.
    /// </summary>
    private static HashSet<string> visitedNotificationIds = new HashSet<string>();

    public void Awake()
    {
        if (InitGetSocial.IsInited)
        {
            OnGetSocialInited();
        }
        else
        {
            InitGetSocial.OnInitedGetSocial += OnGetSocialInited;
        }
    }

    public void OnDestroy()
    {
        InitGetSocial.OnInitedGetSocial -= OnGetSocialInited;
    }

    private static void RegisterNotificationsListener()
    {
        GetSocial.SetNotificationListener((notification, wasClicked) =>
        {
            if (!wasClicked)
            {
                TryRetrieveNotifications();
                Debug.Log("Handled unclicked notification");
            }
            else
            {
                SocialActionHandler.Handle(notification);

                TryAddToVisitedList(notification.Id);

                Debug.Log("Handled clicked notification");
            }

            return true;
        });
    }
    private void OnGetSocialInited()
    {
        RegisterNotificationsListener();
        TryRetrieveNotifications();
    }

    /// <summary>
    /// Return notification at index
    /// </summary>
    public static Notification TryGetNotification(int index)
    {
        if (notifications == null)
        {
            return null;
        }

        // Returns null before the first fetch and for an index at or past the end.
        if(notifications.Count <= index)
        {
            return null;
        }

        return notifications[index];
    }

    public static void TryAddToVisitedList(string notificationId)
    {
        if (!visitedNotificationIds.Contains(notificationId))
        {
            visitedNotificationIds.Add(notificationId);
        }
    }
    public static bool IsVisited(string notificationId)
    {
        return visitedNotificationIds.Contains(notificationId);
    }
    /// <summary>
    /// Check if a notification should be highlighted in notification list.
    /// </summary>
    public static bool ShouldHighlight(Notification notification)
    {
        bool ShouldHighlight_Unread = notification.Status == "unread" && !IsVisited(notification.Id);
        // A custom action stays highlighted, even on a read notification, until its reward is
        // consumed under the notification id.
        bool ShouldHighlight_Action = notification.NotificationAction.Type == "custom" 
            && !ConsumableActionsManager.IsSourceConsumed(notification.Id);
        return ShouldHighlight_Unread || ShouldHighlight_Action;
    }
    public static void ConsumeVisitedNotifications()
    {
        // The ids are copied and the set is cleared right away, so visits made during the request
        // start a new batch. On error, the batch is merged back for the next call; on success, a
        // refetch drops the consumed ones.
        List<string> consumedIds = new List<string>(visitedNotificationIds);
        GetSocial.User.SetNotificationsStatus(
            consumedIds,                                        //Notification ids
            "consumed",                                         //New status
            () => TryRetrieveNotifications(),                   //On success
            (GetSocialError error) => visitedNotificationIds.UnionWith(consumedIds) //On error, kept to consume later
        );

        visitedNotificationIds.Clear();
    }
    public static void ClearAllNotifications()
    {
        if (notifications == null)
        {
            return;
        }

        // Every listed notification becomes visited, so the processing pass below removes the read
        // and unread entries locally; only ConsumeVisitedNotifications updates the server.
        foreach (Notification notification in notifications)
        {
            TryAddToVisitedList(notification.Id);
        }

        ProcessNotifications(notifications);
        OnNotificationsChanged?.Invoke();
    }

    /// <summary>
    /// Refresh unread notifications count
    /// </summary>
    private static void RetrieveUnreadCountOnly()
    {
        GetSocial.User.GetNotificationsCount(NotificationsCountQuery.WithStatuses("unread"),
            notificationsCount =>
            {
                UnreadCount = notificationsCount;

                OnNotificationsChanged?.Invoke();
            },
            error =>
            {
                Debug.LogError($"Failed to get notifications count, error: {error.Message}");
            });
    }
    private static void TryRetrieveNotifications()
    {
        if (isRetrieving)
            return;

        isRetrieving = true;
        GetSocial.User.GetNotifications(
            NotificationsQuery.WithStatuses("read", "unread")
                .OfAllTypes()
                .WithLimit(NotificationsLimit),
            OnRetrievedNotifications,
            error =>
            {
                Debug.LogError("Failed to get notifications: " + error);
                isRetrieving = false;
            });
    }

    private static void OnRetrievedNotifications(List<Notification> notifications)
    {
        // Stores the SDK's list itself, which ProcessNotifications then trims in place.
        NotificationCenter.notifications = notifications;
        ProcessNotifications(notifications);
        OnNotificationsChanged?.Invoke();
        // This is cleared after the event, so a fetch requested by a subscriber during the event
        // is dropped.
        isRetrieving = false;
    }
    private static void ProcessNotifications(List<Notification> notifications)
    {
        UnreadCount = 0;
        // Walks backwards so RemoveAt does not shift entries not yet checked. For [A read and
        // visited, B unread], B is counted if highlighted and A is removed, leaving AllCount at 1.
        for (int i = notifications.Count - 1; i >= 0; i--)
        {
            Notification notification = notifications[i];
            switch (notification.Status)
            {
                case "unread":
                case "read":         //Keep unread notification
                    if (visitedNotificationIds.Contains(notification.Id))
                    {   //Remove visited notification
                        notifications.RemoveAt(i);
                    }
                    else
                    {   //Increase unread counter
                        if (ShouldHighlight(notification))
                        {
                            UnreadCount += 1;
                        }
                    }
                    break;
                case "ignored":   //Remove ignored notification
                case "consumed":
                    notifications.RemoveAt(i);
                    break;
            }
        }
        // Notifications with any other status are kept and included here, but never counted as
        // unread.
        AllCount = notifications.Count;
    }
}
