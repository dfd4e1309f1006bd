using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Contains the callback methods to check if hits player
/// </summary>
[DisallowMultipleComponent]
public class HitPlayerTriggerer : MonoBehaviour
{
    /// <summary>
    /// Separate events for solid colliders and for trigger colliders.
    /// </summary>
    [SerializeField] UnityEvent onCollisionEnter = new UnityEvent();

    [SerializeField] UnityEvent onTriggerEnter = new UnityEvent();

    /// <summary>
    /// Called by Unity when colliding with another object; fires when it is the player.
    /// </summary>
    public void OnCollisionEnter2D(UnityEngine.Collision2D collision)
    {
        // Only objects tagged "stickman" fire the events. All other hits are ignored.
        if(collision.gameObject.CompareTag("stickman"))
            onCollisionEnter.Invoke();

    }

    public void OnTriggerEnter2D(UnityEngine.Collider2D collision)
    {
        if (collision.CompareTag("stickman"))
            onTriggerEnter.Invoke();
    }
}
