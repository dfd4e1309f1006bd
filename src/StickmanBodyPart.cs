/*
 * Handles one limb's death. When its stickman raises OnDie, an active part that is still attached
 * moves itself and its colliders to the DiedStickman layer. It takes the died physics material and
 * gravity scale, turns off its animator and joint, then shrinks to zero over a time drawn from
 * dyingTimeRange. While shrinking it holds the stickman's DyingParts count up by one, which keeps
 * the stickman object alive. Die can also be called on its own to drop a single limb before the
 * body dies.
 */
using System.Collections;
using System.Collections.Generic;
using FMod;
using UnityEngine;
using UnityEngine.Events;

public class StickmanBodyPart : MonoBehaviour
{
    [SerializeField] private Stickman stickman;

    [Header("Blow to center")] [SerializeField]
    private float blowForceMagnitude = 500;

    [SerializeField] private float blowDelay = 0.1f;

    [SerializeField] private RandomFloat dyingTimeRange;

    [SerializeField] [Space] private UnityEvent onDie = new UnityEvent();

    private bool detached;

    public bool Detached
    {
        get => detached;
        private set => detached = value;
    }

    private void Start()
    {
        stickman.OnDie += Stickman_OnDie;
    }

    private void Stickman_OnDie()
    {
        // Inactive or already detached parts are skipped, so a limb is not counted or shrunk
        // twice.
        if (!gameObject.activeInHierarchy || Detached)
        {
            return;
        }

        Die();
    }

    [ContextMenu("Die")]
    public void Die()
    {
        DetachFromStickman();

        StartCoroutine(DieAsync());

        onDie.Invoke();
    }

    [ContextMenu("BlowToPlayfieldCenter")]
    public void BlowToPlayfieldCenter()
    {
        StartCoroutine(BlowToPlayfieldCenterDelay());
    }

    private IEnumerator BlowToPlayfieldCenterDelay()
    {
        // The push waits blowDelay seconds. A part without a Rigidbody2D gets no push.
        yield return new WaitForSeconds(blowDelay);

        var rigidbody2D = GetComponent<Rigidbody2D>();

        if (rigidbody2D != null)
        {
            var force = Entry.Instance.playField.GetInwardVector(transform.position) * blowForceMagnitude;
            rigidbody2D.AddForce(force);
        }
    }

    [ContextMenu("DetachFromStickman")]
    private void DetachFromStickman()
    {
        var DiedStickmanLayer = LayerMask.NameToLayer("DiedStickman");

        gameObject.layer = DiedStickmanLayer;

        var rigidbody2D = GetComponent<Rigidbody2D>();

        if (rigidbody2D != null)
        {
            rigidbody2D.sharedMaterial = stickman.diedPhysicsMaterial;
            rigidbody2D.gravityScale = stickman.dieGravityScale;
        }

        // Child colliders move to the same layer, so the whole limb changes collision layer
        // together.
        foreach (var collider2D in GetComponentsInChildren<Collider2D>())
            collider2D.gameObject.layer = DiedStickmanLayer;

        var animator = GetComponent<Animator>();

        if (animator != null)
            animator.enabled = false;

        var joint2D = GetComponent<Joint2D>();

        if (joint2D != null)
            joint2D.enabled = false;

        Detached = true;
    }

    private IEnumerator DieAsync()
    {
        // Raised before shrinking and lowered after it, so the stickman's Update keeps the object
        // until every part has finished.
        stickman.DyingParts++;
        yield return StartCoroutine(Decay());
        stickman.DyingParts--;
    }

    private IEnumerator Decay()
    {
        var startScale = transform.localScale;
        var dyingTime = (float)dyingTimeRange;

        float t = 0;

        var stickmanMan = Entry.Instance.stickmanMan;

        while (t < dyingTime)
        {
            transform.localScale = Vector3.Lerp(startScale, Vector3.zero, t / dyingTime);

            // The speed rises with crowding. With dyingTime 2 and 5 of a threshold of 10, Lerp(1,
            // 2, 0.5) gives 1.5. At or above the threshold the ratio clamps to 1, the multiplier
            // equals dyingTime, and the shrink lasts about one second.
            var speedMultiplier =
                Mathf.Lerp(1, dyingTime, (float)stickmanMan.ExistingStickmanCount / stickmanMan.ExistingStickmanThreshold);

            t = Mathf.MoveTowards(t, dyingTime, Time.deltaTime * speedMultiplier);

            yield return null;
        }
    }
}
