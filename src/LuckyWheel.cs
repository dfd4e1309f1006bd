/*
 * Spins this transform around Z with constant deceleration over duration seconds of unscaled time,
 * stopping at baseRounds full turns plus the chosen slot's angle. Each time slotAngle degrees of
 * rotation pass, it fires onHitNewSlot and plays a rate-limited sound. When the spin ends, it
 * calls the finish handler and then onFinishSpinning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class LuckyWheel : MonoBehaviour
{
    public delegate void FinishSpinHandler(int targetSlot, double betCoins);

    [SerializeField] private int baseRounds = 10;
    [SerializeField] private float duration = 3f;

    [Space, SerializeField] private float slotAngle = 36;
    [SerializeField] private List<float> slotAngles = new List<float>();

    [Header("Hit slot sound fx")]
    [SerializeField] private AudioSource hitSlotAudioSource;
    [SerializeField] private float hitSlotSoundFxMinInterval;

    [Space, SerializeField] private UnityEvent onStartSpinning = new UnityEvent();
    [SerializeField] private UnityEvent onFinishSpinning = new UnityEvent();
    [SerializeField] private UnityEvent onHitNewSlot = new UnityEvent();

    [Header("Test"), SerializeField] private int test_targetSlot;
    private bool isSpinning = false;

    public void SpinWith(int targetSlot, double betCoins, FinishSpinHandler finishSpinHandler)
    {
        StartCoroutine(Spin(targetSlot, betCoins, finishSpinHandler));
    }

    IEnumerator Spin(int targetSlot, double betCoins, FinishSpinHandler finishSpinHandler)
    {
        isSpinning = true;
        onStartSpinning.Invoke();
        // For example, 10 rounds and a slot angle of 72 give 3672 degrees.
        float targetAngle = this.baseRounds * 360 + slotAngles[targetSlot];
        // The starting speed is 2θ/T, with a deceleration of -v0/T, so the speed reaches zero
        // exactly at T and the angle there is v0·T/2 = θ. For example, 3672 / 1.5 = 2448 °/s when
        // T is 3.
        float initialAngularSpeed = targetAngle / (0.5f * this.duration);
        float acc = -initialAngularSpeed / this.duration;
        float t = 0;
        float angle, angleDelta = 0, lastAngle = 0;

        float lastTimePlayedHitSlotSound = 0;

        while (t < this.duration)
        {
            // MoveTowards clamps t to duration, so the last frame lands exactly on targetAngle.
            // Unscaled time keeps the spin running when the time scale changes.
            t = Mathf.MoveTowards(t, this.duration, Time.unscaledDeltaTime);
            angle = (initialAngularSpeed + 0.5f * acc * t) * t;
            this.transform.localRotation = Quaternion.Euler(0, 0, angle);
            // Accumulates the degrees turned since the last slot hit.
            angleDelta += Mathf.Abs(angle - lastAngle);
            if (angleDelta >= this.slotAngle)
            {
                onHitNewSlot?.Invoke();

                if (Time.time - lastTimePlayedHitSlotSound >= hitSlotSoundFxMinInterval)
                {
                    hitSlotAudioSource.Play();
                    lastTimePlayedHitSlotSound = Time.time;
                }

                // Keeps the remainder so the next hit counts from the correct point. Only one hit
                // fires per frame, even when a frame turns more than one slotAngle.
                angleDelta %= this.slotAngle;
            }
            lastAngle = angle;
            yield return null;
        }
        isSpinning = false;
        // The finish handler runs before onFinishSpinning.
        finishSpinHandler?.Invoke(targetSlot, betCoins);
        onFinishSpinning.Invoke();
    }

    [ContextMenu("Test_Spin")]
    private void Test_Spin()
    {
        SpinWith(this.test_targetSlot, 0, (int slot, double coins) =>
        {
            Debug.Log("Finish spinning");
        });
    }

    [ContextMenu("Test_ResetState")]
    private void Test_ResetState()
    {
        StopAllCoroutines();
        transform.localRotation = Quaternion.Euler(0, 0, 0);
    }
}
