/*
 * Blinks a sprite between two sorting orders while the stickman's electric-shock timer is above
 * zero. Update watches the timer's edges: a rise starts the blink coroutine, and a fall stops it
 * and restores the normal order. OnEnable rebuilds the state from the timer, so a re-enabled part
 * resumes blinking. OnDisable stops the coroutines and resets the order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StickmanElectricShockedPart : MonoBehaviour
{
    [SerializeField] private Stickman stickman;

    [SerializeField] private SpriteRenderer spriteRenderer;

    [SerializeField] private int normalSortingOrder;

    [SerializeField] private int shockedSortingOrder;

    [SerializeField] private float blinkInterval;

    private Coroutine getShockedRoutine;

    private bool shockedLastFrame;

    private void OnEnable()
    {
        // Seeded from the timer, so Update does not start a second coroutine for the same shock.
        shockedLastFrame = stickman.CurrentElectricShockTime > 0;

        if (shockedLastFrame)
        {
            getShockedRoutine = StartCoroutine(GetShocked());
        }
    }

    private void OnDisable()
    {
        StopAllCoroutines();
        // StopAllCoroutines has already ended the blink, so the handle is cleared before
        // StopShocking, which then only restores the order.
        getShockedRoutine = null;
        StopShocking();
    }

    public void Update()
    {
        bool shocked = stickman.CurrentElectricShockTime > 0;

        if (shocked)
        {
            if (!shockedLastFrame)
            {
                getShockedRoutine = StartCoroutine(GetShocked());
            }
        }
        else if (shockedLastFrame)
        {
            StopShocking();
        }

        shockedLastFrame = shocked;
    }

    private IEnumerator GetShocked()
    {
        while (true)
        {
            // Each order holds for blinkInterval; an interval of 0.1 gives one full blink every
            // 0.2 seconds.
            spriteRenderer.sortingOrder = shockedSortingOrder;

            yield return new WaitForSeconds(blinkInterval);

            spriteRenderer.sortingOrder = normalSortingOrder;

            yield return new WaitForSeconds(blinkInterval);
        }
    }

    private void StopShocking()
    {
        if (getShockedRoutine != null)
        {
            StopCoroutine(getShockedRoutine);
            getShockedRoutine = null;
        }

        spriteRenderer.sortingOrder = normalSortingOrder;
    }

    /// <summary>
    /// Editor Reset fills the references from the parent stickman and this object's renderer.
    /// </summary>
    public void Reset()
    {
        stickman = GetComponentInParent<Stickman>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
}
