/*
 * Feeds the base ValueDisplayer the player's ball boost flag and turns each displayed value into
 * one of two UnityEvents.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using FMod;

public class WeaponBoostDisplayer : ValueDisplayer<bool>
{
    [SerializeField]
    private UnityEvent onBoosted = new UnityEvent();
    [SerializeField]
    private UnityEvent onNotBoosted = new UnityEvent();

    private PlayerData playerData;

    public void Awake()
    {
        // Cached once; GetCurrentValue reads IsBallBoosted from this instance.
        playerData = Entry.Instance.playerDataObject.Data;
    }

    protected override bool GetCurrentValue()
    {
        return playerData.IsBallBoosted;
    }

    protected override void Display(bool currentValue)
    {
        if (currentValue)
        {
            onBoosted.Invoke();
        }
        else
        {
            onNotBoosted.Invoke();
        }
    }
}
