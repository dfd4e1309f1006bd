/*
 * Supplies the player's RawPresCoins to FormattedDisplayer and formats the value with the
 * large-number formatter.
 */
using UnityEngine;

public class RawPresCoinDisplayer : FormattedDisplayer<double>
{
    private PlayerData playerData;

    public void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;
    }

    protected override double GetCurrentValue()
    {
        return playerData.RawPresCoins;
    }

    protected override string GetString(double value)
    {
        return BigNumberStringUnited.ToLargeNumberString(value);
    }
}
