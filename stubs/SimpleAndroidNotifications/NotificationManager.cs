// Stand-in for Simple Android Notifications: keeps and logs what is scheduled; nothing is posted to a device.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { AppIcon }

    public static class NotificationManager
    {
        static readonly List<string> scheduled = new List<string>();

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            scheduled.Add(title + ": " + message);
            int id = scheduled.Count;
            Debug.Log("Notification " + id + " scheduled in " + delay + ": " + title + ": " + message);
            return id;
        }

        public static void CancelAll()
        {
            Debug.Log("Notifications cancelled: " + scheduled.Count);
            scheduled.Clear();
        }
    }
}
