/*
 * Keeps a ball in motion by pushing it toward the play field's center, first on enable and then
 * after each random interval. Coroutines start in OnEnable and stop in OnDisable, so a disabled
 * ball stops being pushed and starts again when it is re-enabled.
 */
using System.Collections;
using System.Collections.Generic;
using FMod;
using UnityEngine;

public class BounceBall : Ball
{
    [Header("BounceBall")]
    [SerializeField]
    private RandomFloat addForceIntervalRange;
    [SerializeField]
    private RandomFloat forceMagnitudeRange;
    private Rigidbody2D rigidbody2D;

    public void OnEnable()
    {
        if (rigidbody2D == null)
        {
            // The Rigidbody2D is looked up once and cached for later enables.
            rigidbody2D = GetComponent<Rigidbody2D>();
        }
        StartCoroutine(AddForceLoop());
    }

    public void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator AddForceLoop()
    {
        while (true)
        {
            AddRandomForce();
            yield return new WaitForSeconds(addForceIntervalRange);
        }
    }

    private void AddRandomForce()
    {
        // The direction is normalized before scaling, so the force size comes from
        // forceMagnitudeRange alone and not from the distance.
        Vector3 dir = Entry.Instance.playField.transform.position - transform.position;
        dir = dir.normalized * forceMagnitudeRange;
        rigidbody2D.AddForce(dir);
    }
}
