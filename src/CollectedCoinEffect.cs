/*
 * Plays a countdown on a counting text, from the collected amount down to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectedCoinEffect : MonoBehaviour
{
    [SerializeField] CountingText text;

    public void CollectCoins(double value)
    {
        text.SetValueRange(value, 0d);
    }
}
