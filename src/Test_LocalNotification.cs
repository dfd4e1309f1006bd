/*
 * Registers a handler that adds a test notification, delayed by 30 seconds, whenever the
 * notifications manager requests notifications.
 */
using System;
using UnityEngine;

public class Test_LocalNotification : MonoBehaviour {
    public void Schedule30sLocalNotif () {
        // Removing the handler first keeps repeated presses from subscribing it more than once.
        LocalNotificationsManager.Instance.OnRequestNotification -= this.Instance_OnRequestNotification;
        LocalNotificationsManager.Instance.OnRequestNotification += this.Instance_OnRequestNotification;
    }

    private void Instance_OnRequestNotification () {
        var newNotification = new LocalNotificationsManager.Notification {
            content = "Test body",
                delay = TimeSpan.FromSeconds (30),
                title = "Test Title"
        };

        LocalNotificationsManager.Instance.AddScheduledNotification (newNotification);
    }
}
