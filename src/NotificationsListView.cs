/*
 * Feeds NotificationCenter's notifications into an EnhancedScroller as cells of one fixed height.
 * Start runs Init once; Init hides the prototype cell, installs this object as the delegate, loads
 * the data and subscribes to changes. Because Unity calls OnEnable before Start, the first enable
 * does nothing, and later enables reload and subscribe again. OnDisable consumes the visited
 * notifications and unsubscribes, so each enable and disable pair adds and removes exactly one
 * handler.
 */
using EnhancedUI.EnhancedScroller;
using GetSocialSdk.Core;
using UnityEngine;
using UnityEngine.UI;

public class NotificationsListView : MonoBehaviour, IEnhancedScrollerDelegate
{
    [SerializeField]
    private float notificationItemViewHeight = 40;
    [SerializeField]
    private NotificationItemView notificationItemViewPrototype;
    [Space, SerializeField]
    private EnhancedScroller enhancedScroller;

    private bool inited;

    public void OnEnable()
    {
        // Every opening of the list is logged, including the first one before Init.
        MyAnalytics.LogShowNotificationCenter();
        if (inited)
        {
            enhancedScroller.ReloadData();
            NotificationCenter.OnNotificationsChanged += NotificationCenter_OnNotificationsChanged;
        }
    }

    public void OnDisable()
    {
        // Notifications tapped while the list was open are consumed on close, not on tap.
        NotificationCenter.ConsumeVisitedNotifications();
        NotificationCenter.OnNotificationsChanged -= NotificationCenter_OnNotificationsChanged;
    }

    public void Start()
    {
        if (!inited)
        {
            Init();   
        }
    }

    public void ClearAllNotifications()
    {
        NotificationCenter.ClearAllNotifications();
    }

    private void Init()
    {
        // The prototype stays inactive; the scroller creates or reuses copies of it.
        notificationItemViewPrototype.gameObject.SetActiveExtend(false);
        enhancedScroller.Delegate = this;
        enhancedScroller.ReloadData();
        NotificationCenter.OnNotificationsChanged += NotificationCenter_OnNotificationsChanged;
        inited = true;
    }

    private void NotificationCenter_OnNotificationsChanged()
    {
        enhancedScroller.ReloadData();
    }

    #region Implementation of IEnhancedScrollerDelegate

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        NotificationItemView cellView = scroller.GetCellView(notificationItemViewPrototype) as NotificationItemView;

        // This may return null; SetData then hides the cell's content.
        var notification = NotificationCenter.TryGetNotification(dataIndex);
        cellView.SetData(notification);
        // Copies of the inactive prototype start inactive, so each returned cell is switched on.
        cellView.gameObject.SetActiveExtend(true);

        return cellView;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return notificationItemViewHeight;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // The cell count is the total count, not the unread count.
        return NotificationCenter.AllCount;
    }

    #endregion
}
