/*
 * Stops the device screen from dimming or sleeping once this component awakes.
 */
using UnityEngine;

public class SetScreenNeverSleep : MonoBehaviour
{
    public void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
