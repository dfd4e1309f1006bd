/*
 * Applies the currently selected tap skin's icon sprite and tint to a sprite renderer, and does so
 * only when Set is called.
 */
using UnityEngine;

public class SetTapSkinForSpriteRenderer : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer spriteRenderer;

    public void Set()
    {
        int skinId = Entry.Instance.playerDataObject.Data.CurrentTapSkinId;
        TapSkinInfo info = Entry.Instance.tapSkinsSetting.GetSkin(skinId);

        spriteRenderer.sprite = info.icon;
        spriteRenderer.color = info.iconColor;
    }
}
