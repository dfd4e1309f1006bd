/*
 * A scroller cell that shows one GetSocial notification as a title, a body text and a highlight
 * background. SetData with null hides the wrapped view and clears the stored notification, so a
 * later tap does nothing. A tap drops the highlight, records the notification's id as visited in
 * NotificationCenter, and hands the notification to SocialActionHandler.
 */
using EnhancedUI.EnhancedScroller;
using GetSocialSdk.Core;
using UnityEngine;
using UnityEngine.UI;

public class NotificationItemView : EnhancedScrollerCellView
{
    [Space, SerializeField]
    private GameObject wrappedView;
    [SerializeField]
    private GameObject highlightedBackground;
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text contentText;

    private Notification notification;
    private bool setAsRead;
    
    public void SetData(Notification notification)
    {
        // The list can ask for an index that has no notification, and the cell then shows nothing.
        if (notification == null)
        {
            wrappedView.SetActiveExtend(false);
            this.notification = null;
            return;
        }
        
        wrappedView.SetActiveExtend(true);
        this.notification = notification;

        setAsRead = false;
        UpdateView();
    }
    
    public void HandleTap()
    {
        if (notification == null)
        {
            return;
        }
        
        // The highlight is hidden at once, without waiting for the list to reload.
        highlightedBackground.SetActiveExtend(false);
        
        NotificationCenter.TryAddToVisitedList(notification.Id);
        SocialActionHandler.Handle(notification);
    }

    private void UpdateView()
    {
        if (notification == null)
        {
            return;
        }
        
        // NotificationCenter decides the highlight, so a reused cell shows the state of its new
        // notification.
        highlightedBackground.SetActiveExtend(NotificationCenter.ShouldHighlight(notification));
        titleText.text = notification.Title;
        contentText.text = notification.Text;
        // The title row is hidden when the title is null or empty.
        titleText.gameObject.SetActiveExtend(!string.IsNullOrEmpty(notification.Title));
    }
}
