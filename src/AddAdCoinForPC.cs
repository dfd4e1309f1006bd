/*
 * Exposes an Awake hook and a static Add entry point, neither of which runs any statements.
 */
using FMod;
using UnityEngine;

public class AddAdCoinForPC : MonoBehaviour
{
    public void Awake()
    {
    }

    public static void Add(int amount)
    {
    }
}
