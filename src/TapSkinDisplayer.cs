using UnityEngine;
using UnityEngine.UI;

public class TapSkinDisplayer : MonoBehaviour
{
    [SerializeField]
    private Image image;

    public void Awake()
    {
        UpdateImage();

        // The handler is never removed, so a destroyed displayer stays subscribed.
        PlayerData.OnCurrentTapSkinIdChanged += PlayerData_OnCurrentTapSkinIdChanged;
    }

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
