/*
 * Fills a UI image with the stickman manager's health ratio and eases the shown value toward the
 * latest ratio each frame instead of jumping.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickmanAnimatedHealthBar : MonoBehaviour
{
    [SerializeField] private Image healthBar;

    [SerializeField] private float timeToFull = 1;

    private StickmanManager stickmanMan;

    private float currentDisplayValue;
    /// <summary>
    /// Starts at -1, so the first ratio read is always taken.
    /// </summary>
    private float lastValue = -1;

    public void Awake()
    {
        stickmanMan = Entry.Instance.stickmanMan;
    }

    public void Update()
    {
        UpdateLastValue();
        UpdateDisplayImage();
    }

    private void UpdateLastValue()
    {
        var newValue = (float)(stickmanMan.CurrentHealth / stickmanMan.CurrentMaxHealth);

        if (!Mathf.Approximately(newValue, lastValue))
        {
            lastValue = newValue;
        }
    }

    private void UpdateDisplayImage()
    {
        // The step is divided by the gap. With timeToFull 1 and deltaTime 0.02, a gap of 0.5 gives
        // step 0.04 and a gap of 0.1 gives 0.2, which MoveTowards clamps at the target. A zero gap
        // skips the division.
        var step = 1 / timeToFull * Time.deltaTime;

        var delta = Mathf.Abs(currentDisplayValue - lastValue);

        if (delta != 0)
            step /= delta;


        currentDisplayValue = Mathf.MoveTowards(currentDisplayValue, lastValue, step);
        healthBar.fillAmount = currentDisplayValue;
    }
}
