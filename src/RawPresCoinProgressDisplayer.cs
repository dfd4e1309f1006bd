/*
 * Shows how close the player's RawPresCoins are to the amount needed for a worthwhile reset. It
 * displays RawPresCoins as a percentage of the current PresCoins, fills an image relative to the
 * reset threshold percentage, and fires onShouldReset or onShouldNotReset each time the value is
 * displayed.
 */
using FMod;
using TELRANOR;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RawPresCoinProgressDisplayer : ValueDisplayer<double>
{
    [Header("PresCoinProgressDisplayer")]
    [SerializeField]
    private Image image = null;

    [SerializeField]
    private FormatedText formatedText = null;

    [Space]
    [SerializeField]
    private UnityEvent onShouldReset = new UnityEvent();

    [SerializeField]
    private UnityEvent onShouldNotReset = new UnityEvent();

    private PlayerData playerData;

    public void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;
    }

    protected override double GetCurrentValue()
    {
        return playerData.RawPresCoins;
    }

    protected override void Display(double currentValue)
    {
        // When PresCoins is 0, any raw coins count as 100% and none count as 0%, which avoids
        // dividing by zero. Otherwise, for example, 30 raw against 200 PresCoins gives 15,
        // truncated to an integer.
        int percentProgress = playerData.PresCoins == 0 ?
                ((currentValue == 0) ? 0 : 100)
                : (int)(currentValue / playerData.PresCoins * 100);

        this.formatedText.SetText(BigNumberStringUnited.ToLargeNumberString(percentProgress));

        // For example, with a threshold of 10, a progress of 15 gives a fill of 1.5, and
        // fillAmount itself is clamped to 1. This calculation matches
        // ShouldResetNotification.ShouldReset.
        float progressFill = percentProgress / (float)GameBalance.MinRawPresCoinsPercentageToReset;
        image.fillAmount = progressFill;

        // One of the two events fires on every display, so listeners must cope with the same state
        // being reported more than once.
        if (progressFill >= 1.0f)
        {
            this.onShouldReset.Invoke();
        }
        else
        {
            this.onShouldNotReset.Invoke();
        }
    }

}
