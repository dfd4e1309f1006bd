/*
 * A pooled projectile that is placed at a point and pushed toward the current stickman body. On
 * contact with the stickman it deals its stored damage. Collision handlers only set a flag;
 * LateUpdate acts on it, returning the brick to its pool or destroying it when it has none. A wall
 * hit removes the brick unless it has already hit the player and alwaysDisappearWhenHitWall is
 * off.
 */
using FENRADEX.Core.Architecture.Pool;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Brick : GeneralPoolMember
{
    [SerializeField] private float forceMagnitude = 10f;
    [SerializeField] private bool disappearWhenHitPlayer = true;
    [SerializeField] private bool alwaysDisappearWhenHitWall = true;
    [SerializeField] private bool lookAtTarget;

    [Space, SerializeField] private Rigidbody2D rigidbody2D;

    [Header("Events"), SerializeField] private UnityEvent onHitPlayer = new UnityEvent();

    [Header("Target")]
    [SerializeField] StickmanTargetProvider stickmanTarget;
    List<GameObject> stickmanParts = new List<GameObject>();


    double damage;
    Vector3 startPosition;
    bool toStorage;
    bool hitPlayer = false;
    bool disappearFlag = false;


    public void StartWith(Vector3 position, double damage, bool toStorage)
    {
        this.damage = damage;
        startPosition = position;
        this.toStorage = toStorage;

        this.gameObject.SetActive(true);
        this.transform.position = position;

        // The force is the raw offset to the body, not a normalized direction, so a farther start
        // point gets a stronger push; for example, offset (3,4) with magnitude 10 gives (30,40).
        // Converting to Vector2 drops z.
        Vector2 force = (Entry.Instance.stickmanMan.CurrentStickman.body.transform.position - position);

        force *= forceMagnitude;

        rigidbody2D.AddForce(force);

        if (lookAtTarget)
        {
            this.transform.up = force;
        }

        // Cleared on each launch because pooled instances are reused with their old field values.
        hitPlayer = false;
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("wall"))
        {
            // A brick that bounced off the player survives a wall hit only when
            // alwaysDisappearWhenHitWall is off.
            if (!hitPlayer || alwaysDisappearWhenHitWall)
            {
                SetDisappearFlag();
            }

            return;
        }

        if (collision.gameObject.CompareTag("stickman"))
        {
            hitPlayer = true;

            Entry.Instance.stickmanMan.TakeDamage(damage, toStorage, false, false);

            if (disappearWhenHitPlayer)
            {
                SetDisappearFlag();
            }
            else
            {
                onHitPlayer.Invoke();
            }

            return;
        }
    }

    public void SetDisappearFlag()
    {
        disappearFlag = true;
    }

    public void Disappear()
    {
        // A pooled brick is returned and deactivated; a brick without a pool is destroyed
        // outright.
        if (Pool != null)
        {
            TryReturnToPool();

            this.gameObject.SetActive(false);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Removal is deferred to LateUpdate, after the frame's collision callbacks. The flag is
    /// cleared after Disappear so that a reused instance starts unflagged.
    /// </summary>
    void LateUpdate()
    {
        if (disappearFlag)
        {
            Disappear();
            disappearFlag = false;
        }
    }

    Vector3 GetRandomTarget()
    {
        return stickmanTarget.GetRandomTransform().position;
    }
}
