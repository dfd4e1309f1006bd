/*
 * A persistent singleton that manages Android local notifications. It cancels pending
 * notifications at startup and whenever the app regains focus. When focus is lost, it empties its
 * list and raises OnRequestNotification so subscribers can add entries through
 * AddScheduledNotification. It then sends each entry with its delay.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Assets.SimpleAndroidNotifications;

public class LocalNotificationsManager : MonoBehaviour
{
    public delegate void NotificationScheduler();

    [Serializable]
    public struct Notification
    {
        public string title;
        public string content;
        /// <summary>
        /// Not serialized, so only the title and content are kept in serialized data; whoever
        /// schedules the notification sets the delay.
        /// </summary>
        [NonSerialized] public TimeSpan delay;
    }

    public static LocalNotificationsManager Instance { get; private set; }

    private List<Notification> scheduledNotifications = new List<Notification>();
    public event NotificationScheduler OnRequestNotification;

    public void Awake()
    {
        // A second instance destroys its own object, so only the first instance survives scene
        // loads.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);

        RequestUserPermission();
        ClearAllNotifications();
    }

    public void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            ClearAllNotifications();
        }
        else
        {
            // Cleared before subscribers are asked for entries, so every focus loss rebuilds the
            // list instead of adding to the previous one.
            scheduledNotifications.Clear();
            if (OnRequestNotification != null)
            {
                // Subscribers must add their entries during this call. Anything added later is
                // discarded by the next focus loss before it can be sent.
                OnRequestNotification();
            }
            ScheduleAllNotifications();
        }
    }

    public void AddScheduledNotification(Notification notification)
    {
        scheduledNotifications.Add(notification);
    }

    private void RequestUserPermission()
    {
        RequestAndroidUserPermission();
    }

    private void RequestIosUserPermission()
    {

    }

    private void RequestAndroidUserPermission()
    {

    }

    private void ClearAllNotifications()
    {
        ClearAllAndroidNotification();
    }

    private void ClearAllIosNotifications()
    {

    }

    private void ClearAllAndroidNotification()
    {
        NotificationManager.CancelAll();
    }

    private void ScheduleAllNotifications()
    {
        foreach (Notification notification in scheduledNotifications)
        {
            ScheduleNotification(notification);
        }
    }

    private void ScheduleNotification(Notification notification)
    {
        ScheduleAndroidNotification(notification);
    }

    private void ScheduleIosNotification(Notification notification)
    {

    }

    private void ScheduleAndroidNotification(Notification notification)
    {
        // The delay is measured from the moment this is sent.
        NotificationManager.SendWithAppIcon(notification.delay, notification.title, notification.content, new Color(0, 0.6f, 1), NotificationIcon.AppIcon);
    }
}
