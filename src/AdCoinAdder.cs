/*
 * Forwards the given amount to the static AddAdCoinForPC.Add entry point.
 */
using FMod;
using UnityEngine;

public class AdCoinAdder : MonoBehaviour
{
    public void AddForPC(int amount)
    {
        AddAdCoinForPC.Add(amount);
    }
}
