/*
 * Decides whether the player's raw prestige coins are enough for a worthwhile reset, and fires
 * onShouldReset or onShouldNotReset on each display. The static ShouldReset overloads let other
 * code make the same check without this component.
 */
using FMod;
using UnityEngine;
using UnityEngine.Events;

public class ShouldResetNotification : ValueDisplayer<double>
{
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
        if (ShouldReset(currentValue, playerData.PresCoins))
        {
            onShouldReset.Invoke();
        }
        else
        {
            onShouldNotReset.Invoke();
        }
    }

    public static bool ShouldReset(double rawPresCoins, double presCoins)
    {
        // When PresCoins is 0, any raw coins count as 100% and none count as 0%. Otherwise, for
        // example, 50 raw coins against 400 PresCoins gives a truncated 12.
        int percentProgress = presCoins == 0 ?
                ((rawPresCoins == 0) ? 0 : 100)
                : (int)(rawPresCoins / presCoins * 100);

        float progressFill = percentProgress / (float)GameBalance.MinRawPresCoinsPercentageToReset;
        // Progress has to reach at least the threshold percentage. For example, with a threshold
        // of 10, a progress of 12 gives 1.2, so the check returns true.
        return progressFill >= 1.0f;
    }

    /// <summary>
    /// Reads the live player data, which lets callers such as the reset button check the state at
    /// the moment of the press.
    /// </summary>
    public static bool ShouldReset()
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        return ShouldReset(playerData.RawPresCoins, playerData.PresCoins);
    }
}
