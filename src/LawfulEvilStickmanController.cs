/*
 * On start, initializes the lucky wheel spinner and sets a slot factor of 5 for 5 spins.
 */
using UnityEngine;

public class LawfulEvilStickmanController : MonoBehaviour {
    private const int SlotFactor = 5;
    private const int SpinsCount = 5;

    private void Start () {
        Entry.Instance.luckyWheelSpinner.TryInit ();
        Entry.Instance.luckyWheelSpinner.SetSlotFactor (SlotFactor, SpinsCount);
    }
}
