/*
 * A scroller cell for one SharableContent with confirm, share and delete actions; UnityEvents let
 * the scene react to each stage. A private static event links every initialized cell: when one
 * cell shows its confirmation, each other cell raises onOtherConfirmationShowed. A cell subscribes
 * lazily on its first SetData and unsubscribes in OnDestroy. A successful share removes the item
 * from SharableCenter, which makes the list reload.
 */
using System;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SharableItemView : EnhancedScrollerCellView
{
    [Space, SerializeField]
    private Text text;
    [SerializeField]
    private RawImage rawImage;
    [SerializeField]
    private Image image;
    [Space, SerializeField]
    private UnityEvent onSetData;
    [SerializeField]
    private UnityEvent onOtherConfirmationShowed;
    [SerializeField]
    private UnityEvent onStartSharing;
    [SerializeField]
    private UnityEvent onSucceededSharing;
    [SerializeField]
    private UnityEvent onFailedSharing;

    private static event Action<SharableItemView> onAnyConfirmationShowed;
    private bool inited;
    private SharableContent sharableContent;

    /// <summary>
    /// SetData runs each time the scroller reuses this cell, so the inited flag keeps the static
    /// event subscription to one per instance.
    /// </summary>
    private void TryInit()
    {
        if (inited)
        {
            return;
        }
        
        onAnyConfirmationShowed += SharableItemView_onAnyConfirmationShowed;
        inited = true;
    }

    private void OnDestroy()
    {
        onAnyConfirmationShowed -= SharableItemView_onAnyConfirmationShowed;
    }

    private void SharableItemView_onAnyConfirmationShowed(SharableItemView obj)
    {
        // The cell that raised the event ignores it.
        if (obj != this)
        {
            onOtherConfirmationShowed?.Invoke();
        }
    }

    public void SetData(SharableContent sharableContent)
    {
        TryInit();
        this.sharableContent = sharableContent;
        text.text = sharableContent.sharingText;
        // A display sprite takes precedence. Otherwise the raw sharingTexture2D field is shown,
        // not the SharingTexture2D property, so a sprite-only sharing image is not converted here.
        if (sharableContent.displaySprite != null)
        {
            image.sprite = sharableContent.displaySprite;
            image.color = sharableContent.displaySpriteColor;
            rawImage.gameObject.SetActiveExtend(false);
            image.gameObject.SetActiveExtend(true);
        }
        else
        {
            rawImage.texture = sharableContent.sharingTexture2D;
            rawImage.gameObject.SetActiveExtend(true);
            image.gameObject.SetActiveExtend(false);
        }
        
        onSetData?.Invoke();
    }

    public void Share()
    {
        onStartSharing?.Invoke();
        // The shared item, as the cell may show another one by the time the share finishes.
        SharableContent content = sharableContent;
        
        // The roll line is always appended for list shares, and on success the captured item is
        // removed and the posted activity is opened.
        GetSocialSharer.ShareToGameActivities(sharableContent, true, post =>
        {
            onSucceededSharing?.Invoke();
            
            Entry.Instance.socialPopups.ShowActivityPost(post);
            SharableCenter.RemoveSharableContent(content);
            MyAnalytics.LogShareSharableItemSucceeded(content.contentId);
        }, () =>
        {
            onFailedSharing?.Invoke();
        });
        // This is logged right after the request starts, before any result.
        MyAnalytics.LogShareSharableItem();
    }
    
    public void OnShowConfirmation()
    {
        onAnyConfirmationShowed?.Invoke(this);
        MyAnalytics.LogTapOnSharableItem();
    }

    public void Delete()
    {
        // Removal raises SharableCenter.OnChanged, and the list then reloads without this item.
        SharableCenter.RemoveSharableContent(sharableContent);
    }
}
