/*
 * Tints a sprite by its rigidbody's speed, mapping speeds from 0 to maxSpeed onto a hue between
 * colorMinH and colorMaxH.
 */
using UnityEngine;

public class ColorBySpeed : MonoBehaviour
{
    [SerializeField] Rigidbody2D rigidbody2D;
    [SerializeField] SpriteRenderer spriteRenderer;
    [SerializeField] float maxSpeed;
    [SerializeField] float colorMinH;
    [SerializeField] float colorMaxH;
    [SerializeField] float colorS;
    [SerializeField] float colorV;

    public void Update()
    {
        float speed = rigidbody2D.velocity.magnitude;
        // Lerp clamps t, so speeds above maxSpeed keep colorMaxH; e.g. a speed of 5 with maxSpeed
        // 10 gives the middle hue.
        float colorH = Mathf.Lerp(colorMinH, colorMaxH, speed / maxSpeed);
        spriteRenderer.color = Color.HSVToRGB(colorH, colorS, colorV);
    }
}
