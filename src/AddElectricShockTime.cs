/*
 * Adds electric-shock time to whichever stickman is current when the call is made.
 */
using UnityEngine;

public class AddElectricShockTime : MonoBehaviour
{
    public void AddTime(float duration)
    {
        Entry.Instance.stickmanMan.CurrentStickman.AddElectricShockTime(duration);
    }
}
