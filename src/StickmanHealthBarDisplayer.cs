/*
 * Fills a UI image with the current stickman's health as a fraction of its max health. It polls
 * each frame and writes to the image only when that fraction changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickmanHealthBarDisplayer : MonoBehaviour
{
    [SerializeField]
    private Image healthBar;

    /// <summary>
    /// Starts at -1 so that the first Update writes the fill for any non-negative health fraction.
    /// </summary>
    private float lastValue = -1f;

    private StickmanManager stickmanMan;

    public void Awake()
    {
        stickmanMan = Entry.Instance.stickmanMan;
    }

    public void Update()
    {
        float value = (float)(stickmanMan.CurrentHealth / stickmanMan.CurrentMaxHealth);

        if (!Mathf.Approximately(value, lastValue))
        {
            healthBar.fillAmount = value;
            lastValue = value;
        }       
    }
}
