/*
 * Renders a camera into an off-screen texture at a set resolution. The result goes either to a
 * callback or to the native share sheet with the app's hashtags. TakeScreenshot runs only the
 * capture coroutine; Share captures, shares and destroys the texture in one step. Subclasses
 * adjust the scene or the resolution in SetupScene, which runs before the render texture is sized.
 */
using EasyMobile;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShareGamePhoto : MonoBehaviour
{
    [Header("ShareGamePhoto")]
    [SerializeField]
    private TextureFormat textureFormat = TextureFormat.RGB24;
    [SerializeField]
    private RenderTextureFormat renderTextureFormat;

    [SerializeField]
    protected Camera screenShotcamera;

    /// <summary>
    /// Read only when a capture starts, after SetupScene, so subclasses can change it there.
    /// </summary>
    [SerializeField]
    protected Vector2 resolution = new Vector2(2048, 2048);

    [SerializeField]
    private string photoFileName = "BeatStickman.png";

    [SerializeField]
    private string additionalHashtag;

    [Space]
    [SerializeField]
    private UnityEvent startTakingScreenShot;
    [SerializeField]
    private UnityEvent finishTakingScreenShot;

    [Header("Debug")]
    [SerializeField]
    private RawImage test_rawImage;

    /// <summary>
    /// Guards Share only; TakeScreenshot can still start overlapping captures.
    /// </summary>
    private bool isSharing;

    private Texture2D capturedScreenshot;

    protected virtual void SetupScene() { }

    protected virtual void OnFinishTakingScreenShot() { }

    public void Share()
    {
        if (isSharing)
        {
            return;
        }

        isSharing = true;

        StartCoroutine(ShareAsync());
    }

    public void TakeScreenshot(FinishedCapturingDelegate finishCallback)
    {
        StartCoroutine(TakeScreenshotAsync(finishCallback));
    }

    public void ShareWithTexture(Texture2D texture2D)
    {
        Sharing.ShareTexture2D(texture2D, photoFileName, FMod.AppInfo.Instance.appHashTag + " " + additionalHashtag);
    }

    private IEnumerator TakeScreenshotAsync(FinishedCapturingDelegate finishCallback)
    {
        startTakingScreenShot.Invoke();

        SetupScene();

        RenderTexture renderTexture = new RenderTexture((int)resolution.x, (int)resolution.y, 24, renderTextureFormat);

        screenShotcamera.targetTexture = renderTexture;

        yield return new WaitForEndOfFrame();

        screenShotcamera.Render();

        Texture2D newScreenShot = new Texture2D(renderTexture.width, renderTexture.height, textureFormat, false);

        // ReadPixels copies from the active render texture, so it is set just for the copy and
        // cleared afterwards. Apply uploads the read pixels to the GPU.
        RenderTexture.active = renderTexture;
        newScreenShot.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        newScreenShot.Apply();

        RenderTexture.active = null;
        screenShotcamera.targetTexture = null;
        renderTexture.Release();
        // The render texture is released and destroyed here. The returned Texture2D belongs to the
        // callback's receiver.
        Destroy(renderTexture);

        finishTakingScreenShot.Invoke();

        finishCallback?.Invoke(newScreenShot);
    }

    private IEnumerator ShareAsync()
    {
        // Waits for the whole capture coroutine, so capturedScreenshot is set before sharing
        // starts.
        yield return StartCoroutine(TakeScreenshotAsync((Texture2D texture2D) => 
        {
            capturedScreenshot = texture2D;
        }));

        ShareWithTexture(capturedScreenshot);

        isSharing = false;

        Destroy(capturedScreenshot);
    }

    public delegate void FinishedCapturingDelegate(Texture2D texture2D);
}
