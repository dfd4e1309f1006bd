/*
 * Supplies the player's PresCoins to FormattedDisplayer and formats the value with the
 * large-number formatter.
 */
using UnityEngine;

public class PresCoinDisplayer : FormattedDisplayer<double>
{
    private PlayerData playerData;

    public void Awake()
    {
        // This caches the PlayerData reference, which GetCurrentValue needs.
        playerData = Entry.Instance.playerDataObject.Data;
    }

    protected override double GetCurrentValue()
    {
        return playerData.PresCoins;
    }

    protected override string GetString(double value)
    {
        return BigNumberStringUnited.ToLargeNumberString(value);
    }
}
