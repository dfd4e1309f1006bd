/*
 * Supplies the player's ad-coin count to ValueDisplayer; the data reference is cached in Awake, so
 * values can be read only after Awake runs.
 */
using UnityEngine;
using TELRANOR;
using FMod;

public class AdCoinDisplayer : ValueDisplayer<int>
{
    private PlayerData playerData;

    public void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;
    }

    protected override int GetCurrentValue()
    {
        return playerData.AdCoins;
    }
}
