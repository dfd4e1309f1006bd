/*
 * Holds the data for one sharable item: an id, what to display in the list, and what to post.
 */
using System;
using UnityEngine;

[Serializable]
public class SharableContent
{
    public string contentId;
    
    // For displaying (Choose sprite or texture2d)
    public Sprite displaySprite;
    public Color displaySpriteColor;

    // For sharing
    public string sharingText;
    public string sharingImageUrl;
    public Sprite sharingSprite;
    public Texture2D sharingTexture2D;

    /// <summary>
    /// Returns the explicit texture if one is set; otherwise it converts the sharing sprite, or
    /// returns null when neither is set.
    /// </summary>
    public Texture2D SharingTexture2D
    {
        get
        {
            if (sharingTexture2D != null)
            {
                return sharingTexture2D;
            }

            if (sharingSprite == null)
            {
                return null;
            }
        
            return SpriteToTexture2D.GetTexture2D(sharingSprite);   
        }
    }
}
