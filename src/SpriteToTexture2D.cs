/*
 * Converts between textures and sprites: one method wraps a whole texture in a centered sprite at
 * 100 pixels per unit, and the other copies a sprite's texture rectangle into a new texture.
 */
using UnityEngine;

public static class SpriteToTexture2D
{
    public static Sprite GetQuickSprite(this Texture2D texture2D)
    {
        return Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f), 100);
    }

    public static Texture2D GetTexture2D(Sprite sprite)
    {
        Rect rect = sprite.textureRect;
        Texture2D texture2D = new Texture2D((int)rect.width, (int)rect.height);
        // GetPixels needs the source texture to be readable.
        texture2D.SetPixels(sprite.texture.GetPixels((int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height));
        texture2D.Apply();
        return texture2D;
    }
}
