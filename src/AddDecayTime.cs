/*
 * Adds decay time to whichever stickman is current when the call is made.
 */
using UnityEngine;

public class AddDecayTime : MonoBehaviour
{
    public void AddTime(float duration)
    {
        Entry.Instance.stickmanMan.CurrentStickman.AddDecayTime(duration);
    }
}
