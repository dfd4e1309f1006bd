/*
 * Keeps a static hit count that AddHit increments and that all instances share.
 */
using UnityEngine;

public class TapHitsCounter : MonoBehaviour
{
    public static int Count { get; private set; } = 0;

    public void AddHit()
    {
        Count++;
    }
}
