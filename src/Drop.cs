/*
 * A pooled object that stores a damage value when started and applies it to the stickman only when
 * CauseDamage is called.
 */
using FMod;
using FENRADEX.Core.Architecture.Pool;
using UnityEngine;

public class Drop : GeneralPoolMember
{
    private double damage;

    public void StartWith(double damage)
    {
        this.damage = damage;
        gameObject.SetActive(true);
    }

    public void CauseDamage()
    {
        Entry.Instance.stickmanMan.TakeDamage(damage, true, false, false);
    }
}
