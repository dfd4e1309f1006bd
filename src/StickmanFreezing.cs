/*
 * Tints a sprite from the normal color toward the freeze color by remaining freeze over the
 * maximum. While frozen it makes the rigidbody kinematic and still, saving its velocities to
 * restore when the freeze ends.
 */
using UnityEngine;

public class StickmanFreezing : MonoBehaviour
{
    [SerializeField] private Stickman stickman;

    [SerializeField] private Rigidbody2D rigidbody2D;

    [SerializeField] private SpriteRenderer spriteRenderer;

    private bool isFreezing;

    private Vector2 savedVelocity;
    private float savedAngularVelocity;

    public void Update()
    {
        bool freeze = stickman.CurrentFreezeTime > 0;

        if (freeze)
        {
            // Worked example: 2.5 of 5 seconds left gives the color halfway between normal and
            // freeze.
            spriteRenderer.color = Color.Lerp(stickman.normalColor, stickman.freezeColor,
                stickman.CurrentFreezeTime / stickman.maxFreezeTime);

            // Velocities are saved only on the first frozen frame; saving again would record the
            // zeros set below.
            if (!isFreezing)
            {
                FreezeRigidbody();
            }
        }
        else if (isFreezing)
        {
            spriteRenderer.color = stickman.normalColor;

            UnfreezeRigidbody();
        }

        isFreezing = freeze;
    }

    private void FreezeRigidbody()
    {
        savedVelocity = rigidbody2D.velocity;
        savedAngularVelocity = rigidbody2D.angularVelocity;

        rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.angularVelocity = 0;
    }

    private void UnfreezeRigidbody()
    {
        rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
        rigidbody2D.velocity = savedVelocity;
        rigidbody2D.angularVelocity = savedAngularVelocity;
    }
}
