/*
 * Attaches a phone object to the current stickman's right hand, waits chargeTime, then detaches it
 * and blows the stickman away from the play field center. A live stickman is pushed by the body
 * and also takes the ball's damage. A dead one is pushed by the right arm only. Because the
 * stickman can be destroyed while the phone is attached, the OnBeforeDestroy subscription detaches
 * the phone first. SleepAndUnstick removes that subscription on every exit path.
 */
using UnityEngine;
using System.Collections;
using FMod;

public class GalaxyNo7Ball : PeriodicBall
{
    [Header("GalaxyNo7Ball")]
    [SerializeField]
    private GameObject phoneObject;
    [SerializeField]
    private float chargeTime = 3.0f;
    [SerializeField]
    private RandomFloat forceMagnitudeRange;

    [Space]
    [SerializeField]
    private UnityEngine.Events.UnityEvent onExplode = new UnityEngine.Events.UnityEvent();

    private Stickman attachedStickman;

    protected override void OnActivate()
    {
        base.OnActivate();

        StartCoroutine(ActivateSingle());
    }

    public void TryFinishNow()
    {
        if (!IsBallActive)
        {
            return;
        }

        SleepAndUnstick();
        Finish();
    }

    private IEnumerator ActivateSingle()
    {
        // The stickman is captured at activation, so a stickman that appears during the charge is
        // not the one affected.
        attachedStickman = Entry.Instance.stickmanMan.CurrentStickman;
        WakeupAndStick();
        yield return new WaitForSeconds(chargeTime);
        SleepAndUnstick();
        // The null check passes over a stickman that was destroyed during the wait, and in that
        // case there is no force, damage or explosion event.
        if (attachedStickman != null)
        {
            if (attachedStickman.DiedFlag)
            {
                BlowDiedStickman();
            }
            else
            {
                BlowAliveStickman();
            }

            onExplode.Invoke();
        }
        Finish();
    }

    private void WakeupAndStick()
    {
        Transform attachTransform = attachedStickman.rightHandlingPoint.transform;
        phoneObject.SetActive(true);
        // Passing false keeps the local values, which are then reset so the phone sits exactly on
        // the hand point.
        phoneObject.transform.SetParent(attachTransform, false);
        phoneObject.transform.localPosition = Vector3.zero;
        phoneObject.transform.localScale = Vector3.one;
        phoneObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
        attachedStickman.OnBeforeDestroy += AttachedStickman_OnBeforeDestroy;
    }

    private void AttachedStickman_OnBeforeDestroy()
    {
        SleepAndUnstick();
    }

    private void SleepAndUnstick()
    {
        phoneObject.SetActive(false);
        // Passing true keeps the phone's world position when it is unparented, so it does not jump
        // before it is hidden.
        phoneObject.transform.SetParent(null, true);
        if (attachedStickman != null)
        {
            attachedStickman.OnBeforeDestroy -= AttachedStickman_OnBeforeDestroy;
        }
    }

    private void BlowDiedStickman()
    {
        BlowRigidbody(attachedStickman.rightArm.GetComponent<Rigidbody2D>());
    }

    private void BlowAliveStickman()
    {
        BlowRigidbody(attachedStickman.body.GetComponent<Rigidbody2D>());
        CauseDamage();
    }

    private void BlowRigidbody(Rigidbody2D rigidbody2D)
    {
        Vector2 addforce = Entry.Instance.playField.transform.position - rigidbody2D.transform.position;
        // The push points away from the play field center, and its size comes from
        // forceMagnitudeRange.
        addforce = addforce.normalized * forceMagnitudeRange;
        rigidbody2D.AddForce(addforce);
    }
}
