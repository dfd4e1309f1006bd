/*
 * Creates SharableContent for game events: a collected hat, a lucky wheel win, a beaten special
 * stickman and a gameplay screenshot. Each item gets a content id, a display sprite and color, and
 * a sharing text. The first three post an image URL. The screenshot instead carries its texture
 * and has no display sprite, so SharableItemView shows the texture itself. Sharing fields that are
 * not used are set to null explicitly.
 */
using System.Collections.Generic;
using UnityEngine;

public class SharableContentBuilder : MonoBehaviour
{
    public const string ContentWonLuckyWheel = "WonLuckyWheel";
    public const string ContentBeatenStickman = "BeatenStickman";
    /// <summary>
    /// Collected hats reuse the beaten-stickman id, so the two cannot be told apart by contentId.
    /// </summary>
    public const string ContentCollectHat = ContentBeatenStickman;
    public const string ContentGameplayScreenshot = "GameplayScreenshot";
    
    [Header("Lucky wheels"), SerializeField]
    private Sprite wonLuckyWheelDisplayImage;
    [SerializeField]
    private string wonLuckyWheelSharingImageUrl;
    
    
    public SharableContent CollectedHat(int hatId)
    {
        HatInfo hatInfo = Entry.Instance.hatsSetting.hats[hatId];
        List<int> hats = Entry.Instance.playerDataObject.Data.HatsCount;
        // The owned count falls back to 0 when the player's list is shorter than hatId, so hatId 5
        // with three entries gives "(x0)".
        int count = hatId < hats.Count ? hats[hatId] : 0;


        var sharableContent = new SharableContent
        {
            contentId = ContentBeatenStickman,
            displaySpriteColor = Color.white,
            displaySprite = hatInfo.sprite,
            sharingText = $"collected {hatInfo.name} hat (x{count}). ",
            sharingImageUrl = hatInfo.sharingImageUrl,
            sharingSprite = null,
            sharingTexture2D = null
        };

        return sharableContent;
    }

    public SharableContent WonLuckyWheel(int percent, double amount)
    {
        var sharableContent = new SharableContent()
        {
            contentId = ContentWonLuckyWheel,
            displaySprite = wonLuckyWheelDisplayImage,
            displaySpriteColor = Color.white,
            sharingText = $"WON {amount.ToLargeNumberString()} ({percent}%) at the Lucky wheel.",
            sharingImageUrl = wonLuckyWheelSharingImageUrl,
            sharingSprite = null,
            sharingTexture2D = null
        };

        return sharableContent;
    }
    
    public SharableContent BeatSpecialStickman(int prototypeId, double maxHealth)
    {
        // This overload only looks up the stickman info by prototype id and delegates to the other
        // overload.
        StickmanInfo stickmanInfo = Entry.Instance.stickmanPrototypesManager.GetStickmanInfo(prototypeId);
        return BeatSpecialStickman(stickmanInfo, maxHealth);
    }
    
    public SharableContent BeatSpecialStickman(StickmanInfo stickmanInfo, double maxHealth)
    {
        var sharableContent = new SharableContent()
        {
            contentId = ContentBeatenStickman,
            
            displaySprite = stickmanInfo.icon,
            displaySpriteColor = stickmanInfo.iconColor,
            
            sharingText = $"has beaten {stickmanInfo.name}, health: {maxHealth.ToLargeNumberString()}.",
            sharingImageUrl = stickmanInfo.SharingImageUrl,
            sharingSprite = null, 
            sharingTexture2D = null
        };

        return sharableContent;
    }

    public SharableContent GameplayScreenshot(Texture2D screenshot)
    {
        // The text is empty and there is no image URL, so GetSocialSharer posts the texture with
        // only the roll line.
        var sharableContent = new SharableContent()
        {
            contentId = ContentGameplayScreenshot,
            
            displaySprite = null,
            displaySpriteColor = Color.white,
            
            sharingImageUrl = null, 
            sharingSprite = null, 
            sharingText = "",
            sharingTexture2D = screenshot
        };

        return sharableContent;
    }
}
