/*
 * Shows the notifications button only when NotificationCenter has any notification. Inside it, a
 * badge shows the unread count, capped at "99+". It refreshes on Awake and on every change until
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class UnreadNotificationDisplayer : MonoBehaviour
{
    [SerializeField]
    private GameObject button;
    [SerializeField]
    private GameObject badge;
    [SerializeField]
    private Text text;
    
    public void Awake()
    {
        UpdateNotifications(NotificationCenter.AllCount, NotificationCenter.UnreadCount);
        NotificationCenter.OnNotificationsChanged += NotificationCenter_OnNotificationsChanged;
    }

    public void OnDestroy()
    {
        NotificationCenter.OnNotificationsChanged -= NotificationCenter_OnNotificationsChanged;
    }
    
    private void NotificationCenter_OnNotificationsChanged()
    {
        UpdateNotifications(NotificationCenter.AllCount, NotificationCenter.UnreadCount);
    }

    void UpdateNotifications(int allCount, int unreadCount)
    {
        if (allCount > 0)
        {
            button.SetActiveExtend(true);
            // The badge is only refreshed while the button is shown.
            UpdateCurrentUnreadNotifications(unreadCount);
        }
        else
        {
            button.SetActiveExtend(false);
        }
    }

    private void UpdateCurrentUnreadNotifications(int count)
    {
        if (count <= 0)
        {
            badge.SetActiveExtend(false);
        }
        else
        {
            badge.SetActiveExtend(true);
            // Counts above 99 show as "99+", so 120 unread shows "99+".
            text.text = count <= 99 ? count.ToString() : "99+";
        }
    }
}
