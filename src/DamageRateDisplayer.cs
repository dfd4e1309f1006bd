/*
 * Feeds the player's current damage rate into the generic ValueDisplayer and formats it as a
 * large-number string.
 */
using FMod;
using UnityEngine;

public class DamageRateDisplayer : ValueDisplayer<double>
{
    PlayerData playerData;

    public void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;
    }

    protected override double GetCurrentValue()
    {
        return playerData.CurrentDamageRate;
    }

    protected override string GetString(double value)
    {
        return BigNumberStringUnited.ToLargeNumberString(value);
    }
}
