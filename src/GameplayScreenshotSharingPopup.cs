/*
 * Captures a gameplay screenshot, shows it as a preview, then shares it natively or to the
 * GetSocial community feed. CaptureAndShow starts the capture, and OnCaptured stores the texture
 * and activates this object. Disabling the object destroys the texture and allows another capture.
 */
using GetSocialSdk.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameplayScreenshotSharingPopup : MonoBehaviour
{
    [SerializeField]
    private ShareGamePhoto shareGamePhoto;

    [SerializeField]
    private Image previewImage;

    [Space]
    [SerializeField]
    private UnityEvent onSucceededSharing;
    [SerializeField]
    private UnityEvent onFailedSharing;

    /// <summary>
    /// Blocks repeated captures until the popup is disabled, not merely until the capture finishes.
    /// </summary>
    private bool isInProcess;

    private Texture2D currentScreenshot;

    public void OnDisable()
    {
        ReleaseTextures();

        isInProcess = false;
    }

    public void CaptureAndShow()
    {
        if (isInProcess)
        {
            return;
        }

        isInProcess = true;

        shareGamePhoto.TakeScreenshot(OnCaptured);
    }

    public void ShareNative()
    {
        shareGamePhoto.ShareWithTexture(currentScreenshot);
    }

    public void ShareToCommunity()
    {
        // The success callback receives the created activity post, which is then opened in the
        // social popups. The failure callback only raises onFailedSharing.
        GetSocialSharer.ShareToScreenshot(
            currentScreenshot,
            (ActivityPost post) =>
            {
                onSucceededSharing?.Invoke();

                // Show activity post screen
                Entry.Instance.socialPopups.ShowActivityPost(post);

                MyAnalytics.LogShareSharableItemSucceeded("GameplayScreenshot");
            },
            () =>
            {
                onFailedSharing?.Invoke();
            });
    }

    private void OnCaptured(Texture2D texture2D)
    {
        // The popup takes this texture over from the sharer and destroys it in ReleaseTextures.
        currentScreenshot = texture2D;

        SetPreviewImage();

        gameObject.SetActiveExtend(true);
    }

    private void SetPreviewImage()
    {
        previewImage.sprite = SpriteToTexture2D.GetQuickSprite(currentScreenshot);
    }

    private void ReleaseTextures()
    {
        Destroy(currentScreenshot);
    }
}
