/*
 * Keeps a UI image showing the current tap skin's icon and tint. It sets the image in Awake and
 * again whenever player data reports a skin change.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapSkinDisplayer : MonoBehaviour
{
    [SerializeField]
    private Image image;

    public void Awake()
    {
        UpdateImage();

        // The handler is removed in OnDestroy.
        PlayerData.OnCurrentTapSkinIdChanged += PlayerData_OnCurrentTapSkinIdChanged;
    }

    public void OnDestroy()
    {
        PlayerData.OnCurrentTapSkinIdChanged -= PlayerData_OnCurrentTapSkinIdChanged;
    }

    /// <summary>
    /// The passed id is not used; UpdateImage reads the current id from player data.
    /// </summary>
    private void PlayerData_OnCurrentTapSkinIdChanged(int currentSkinId)
    {
        UpdateImage();
    }

    private void UpdateImage()
    {
        int skinId = Entry.Instance.playerDataObject.Data.CurrentTapSkinId;
        TapSkinInfo info = Entry.Instance.tapSkinsSetting.GetSkin(skinId);

        image.sprite = info.icon;
        image.color = info.iconColor;
    }
}
