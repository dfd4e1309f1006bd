/*
 * Rolls a random number against a chance and fires one of two events. Subclasses can override the
 * chance.
 */
using UnityEngine;
using UnityEngine.Events;

public class Dice : MonoBehaviour {
    [SerializeField]
    private float happeningChance = 0.5f;

    [Space]
    [SerializeField]
    private UnityEvent onHappened = new UnityEvent ();

    [SerializeField]
    private UnityEvent onNotHappened = new UnityEvent ();

    public virtual float HappeningChance => this.happeningChance;

    public void Roll () {
        // Random.value covers 0 to 1 inclusive, so a chance of 1 or more always fires onHappened.
        if (Random.value <= this.HappeningChance)
            this.onHappened.Invoke ();
        else
            this.onNotHappened.Invoke ();
    }
}
