/*
 * Reads the booster's health-reduction percentage once on awake, shows it, and applies it to the
 * current stickman when used.
 */
using TELRANOR;
using UnityEngine;

public class ReduceHealthBoosterController : MonoBehaviour
{
    [SerializeField]
    private FormatedText valueText = null;

    private float hpPercentage;

    public void Awake()
    {
        hpPercentage = Entry.Instance.gameBalance.reduceHealthPercentage;

        // The value is cast to int, so a percentage of 12.5 is displayed as "12".
        valueText.SetText(((int)hpPercentage).ToString());
    }


    public void ReduceHealth()
    {
        Entry.Instance.stickmanMan.ReduceHealthByPercentageOfTotal(hpPercentage);

        MyAnalytics.LogUseReduceHealth();
    }
    
}
