/*
 * Scales a stun indicator by the stickman's remaining stun time, up to a random maximum chosen at
 * the start of each stun. It holds the indicator at zero scale when the stickman is not stunned.
 */
using FMod;
using UnityEngine;

public class StickmanStungPart : MonoBehaviour
{
    [SerializeField]
    private Stickman stickman;
    [SerializeField]
    private RandomFloat maxScaleRange = new RandomFloat(1f, 1.2f);

    private bool stungLastFrame;
    private float maxScale;

    public void Awake()
    {
        SetScale(0);
    }

    public void Update()
    {
        bool stunned = stickman.CurrentStungTime > 0;

        if (stunned)
        {
            if (!stungLastFrame)
            {
                // Rolled only on the first stunned frame, so the maximum stays fixed for the whole
                // stun.
                maxScale = maxScaleRange;
            }

            // The scale shrinks linearly as the stun runs down. With half the stun left and a
            // maximum of 1.1, the scale is 0.55.
            SetScale(Mathf.Lerp(0, maxScale, stickman.CurrentStungTime / stickman.MaxStungTime));
        }
        else if (stungLastFrame)
        {
            // Reset only on the frame the stun ends, not on every unstunned frame.
            SetScale(0);
        }

        stungLastFrame = stunned;
    }

    private void SetScale(float scale)
    {
        transform.localScale = new Vector3(scale, scale, scale);
    }
}
