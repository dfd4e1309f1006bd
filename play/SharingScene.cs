/*
 * Builds the sharing features of the main scene. These are the sharable content builder and
 * sharable centre, which are stored on entry; a scrolling popup of sharable items; a screenshot
 * popup fed by a photo sharer on the main camera; and the notification centre with its list and
 * unread badge. Both list popups come from ListPopup, which returns the popup and hands back its
 * EnhancedScroller. A prototype cell is then built under that scroller and passed to the list
 * view. HUD buttons open each popup by activating it, and each popup's own close button
 * deactivates it.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>The main scene's sharing: the sharable centre and its list, gameplay photos, and the notification centre.</summary>
    public static class SharingScene
    {
        public static void Build(Entry entry, Transform hud)
        {
            var popups = entry.popupManager.PopupRoot;
            var sharing = Obj("Sharing");
            entry.sharableContentBuilder = Add<SharableContentBuilder>(sharing, new {
                wonLuckyWheelDisplayImage = Blank("WonLuckyWheel"), wonLuckyWheelSharingImageUrl = "" });
            entry.sharableCenter = Add<SharableCenter>(sharing);
            Add<AddStickmanToSharable>(sharing);

            // The sharable centre: a popup listing what can be shared, opened by a button shown while there is any.
            var center = ListPopup(popups, "SharableCenterPopup", out var scroller);
            // The item is a prototype cell placed under the scroller. SharableListView receives it
            // as sharableItemViewPrototype, so its label, images and buttons are set up before
            // that call.
            var item = Add<SharableItemView>(Obj("SharableItem", scroller.transform));
            Set(item, new {
                text = Label(item.transform, "SharableText"), rawImage = Add<RawImage>(Obj("SharableTexture", item.transform)),
                image = Add<Image>(Obj("SharableImage", item.transform)), onSetData = new UnityEvent(), onOtherConfirmationShowed = new UnityEvent(),
                onStartSharing = new UnityEvent(), onSucceededSharing = new UnityEvent(), onFailedSharing = new UnityEvent() });
            // Every sharing event on the cell starts with no listeners, so only these Share and
            // Delete buttons act on it from this builder.
            Button(item.transform, "ShareItem", item.Share);
            Button(item.transform, "DeleteItem", item.Delete);
            Add<SharableListView>(scroller.gameObject, new { enhancedScroller = scroller, sharableItemViewPrototype = item });
            // The open control is a HUD object holding both the button child and the count label.
            // Its controller receives the whole object as button.
            var open = Obj("OpenSharableCenter", hud);
            Button(open.transform, "SharableCenter", () => center.SetActive(true));
            Add<OpenSharableCenterButtonController>(open, new { button = open, countText = Label(open.transform, "SharableCount") });

            // A photo of the play field, previewed, then shared to the community or natively (with the app's hashtag).
            var photoPopup = Obj("GameplayScreenshotSharingPopup", popups, false);
            // Camera.main is read once here, so a camera tagged MainCamera must already exist when
            // Build runs. Otherwise the sharer is given null.
            var photo = Add<GameplayPhotoSharer>(Obj("GameplayPhotoSharer"), new {
                screenShotcamera = Camera.main, startTakingScreenShot = new UnityEvent(), finishTakingScreenShot = new UnityEvent() });
            // The popup takes the sharer through its ShareGamePhoto type and shows the preview in
            // an Image under the popup.
            var screenshot = Add<GameplayScreenshotSharingPopup>(photoPopup, new {
                shareGamePhoto = (ShareGamePhoto)photo, previewImage = Add<Image>(Obj("ScreenshotPreview", photoPopup.transform)),
                onSucceededSharing = new UnityEvent(), onFailedSharing = new UnityEvent() });
            // Only the HUD button starts a capture. The popup's own buttons share what was
            // captured or hide the popup.
            Button(hud, "TakeScreenshot", screenshot.CaptureAndShow);
            Button(photoPopup.transform, "ShareScreenshotToCommunity", screenshot.ShareToCommunity);
            Button(photoPopup.transform, "ShareScreenshot", screenshot.ShareNative);
            Button(photoPopup.transform, "CloseScreenshot", () => photoPopup.SetActive(false));

            // The notification centre: its list, the unread badge, and the handler of the actions they carry.
            Add<NotificationCenter>(Obj("NotificationCenter"));
            Add<SocialActionHandler>(Obj("SocialActionHandler"));
            // scroller is reused here, so the sharable list must be fully wired before this call
            // overwrites it with the notifications scroller.
            var notifications = ListPopup(popups, "NotificationsPopup", out scroller);
            var cell = Add<NotificationItemView>(Obj("NotificationItem", scroller.transform));
            // The cell's visible parts sit under a NotificationContent object, passed as
            // wrappedView, with an Unread child passed as highlightedBackground.
            var wrapped = Obj("NotificationContent", cell.transform);
            Set(cell, new {
                wrappedView = wrapped, highlightedBackground = Obj("Unread", wrapped.transform),
                titleText = Label(wrapped.transform, "NotificationTitle"), contentText = Label(wrapped.transform, "NotificationText") });
            Button(wrapped.transform, "OpenNotification", cell.HandleTap);
            var list = Add<NotificationsListView>(scroller.gameObject, new { notificationItemViewPrototype = cell, enhancedScroller = scroller });
            // Clearing is a button on the popup itself, not on a cell, and it acts through the
            // list view.
            Button(notifications.transform, "ClearNotifications", list.ClearAllNotifications);
            var bell = Obj("Notifications", hud);
            Button(bell.transform, "OpenNotifications", () => notifications.SetActive(true));
            // The badge and its count label are children of the bell. The displayer is given the
            // bell as button and the badge to show.
            var badge = Obj("UnreadBadge", bell.transform);
            Add<UnreadNotificationDisplayer>(bell, new { button = bell, badge, text = Label(badge.transform, "UnreadCount") });
        }

        /// <summary>An inactive popup holding a list view, with a button that closes it.</summary>
        static GameObject ListPopup(Transform popups, string name, out EnhancedScroller scroller)
        {
            // For "NotificationsPopup" this makes an inactive popup with a NotificationsPopupList
            // scroller and a CloseNotificationsPopup button. Closing only deactivates the popup,
            // so its list stays in place.
            var popup = Obj(name, popups, false);
            scroller = Add<EnhancedScroller>(Obj(name + "List", popup.transform));
            Button(popup.transform, "Close" + name, () => popup.SetActive(false));
            return popup;
        }

    }
}
