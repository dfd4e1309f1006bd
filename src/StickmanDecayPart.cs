/*
 * Grows a decay visual with the stickman's decay timer. The scale runs from 0 up to a maximum
 * picked at the start of each decay spell, in proportion to remaining decay over MaxDecayTime, and
 * returns to 0 when the timer ends.
 */
using FMod;
using UnityEngine;

public class StickmanDecayPart : MonoBehaviour
{
    [SerializeField] private Stickman stickman;

    [SerializeField] private RandomFloat maxScaleRange = new RandomFloat(1, 1.2f);

    private bool decayLastFrame;

    private float maxScale;

    public void Awake()
    {
        SetScale(0);
    }

    public void Update()
    {
        bool decay = stickman.CurrentDecayTime > 0;

        if (decay)
        {
            if (!decayLastFrame)
            {
                // Picked once per spell, so the size does not jitter. For example, max 1.1 with
                // 2.5 of 5 seconds left gives 0.55.
                maxScale = maxScaleRange;
            }

            SetScale(
                Mathf.Lerp(0, maxScale,
                    stickman.CurrentDecayTime / stickman.MaxDecayTime)
            );
        }
        else if (decayLastFrame)
        {
            SetScale(0);
        }

        decayLastFrame = decay;
    }

    private void SetScale(float scale)
    {
        transform.localScale = new Vector3(scale, scale, scale);
    }
}
