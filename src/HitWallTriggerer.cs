/*
 * Raises one inspector event on a 2D collision and another on a 2D trigger entry, each only when
 * the other object is tagged "wall".
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Contains the callback methods to check if hits wall
/// </summary>
public class HitWallTriggerer : MonoBehaviour
{
    [SerializeField] UnityEvent onCollisionEnter = new UnityEvent();

    [SerializeField] UnityEvent onTriggerEnter = new UnityEvent();

    public void OnCollisionEnter2D(UnityEngine.Collision2D collision)
    {
        if (collision.gameObject.CompareTag("wall"))
            onCollisionEnter.Invoke();

    }

    public void OnTriggerEnter2D(UnityEngine.Collider2D collision)
    {
        if (collision.CompareTag("wall"))
            onTriggerEnter.Invoke();
    }
}
