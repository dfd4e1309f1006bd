/*
 * Spreads the ball's damage evenly over a random duration, applying a share every frame and
 * raising start and finish events. The coroutine stops early if the ball is turned off.
 * TryFinishNow cancels the coroutine and then runs the same finish steps.
 */
using UnityEngine;
using System.Collections;
using FMod;

public class DamageOverTimeBall : PeriodicBall
{
    [Header("Damge over time")]

    [SerializeField]
    private RandomFloat durationRange = new RandomFloat(7.0f, 12.0f);

    [Space]
    [SerializeField]
    private UnityEngine.Events.UnityEvent onStart = new UnityEngine.Events.UnityEvent();
    [SerializeField]
    private UnityEngine.Events.UnityEvent onFinish = new UnityEngine.Events.UnityEvent();

    private bool isCausingDamage;

    protected override void OnActivate()
    {
        StartCoroutine(CauseDamageAsync());
    }

    public void TryFinishNow()
    {
        StopAllCoroutines();
        isCausingDamage = false;
        onFinish.Invoke();
        Finish();
    }

    private IEnumerator CauseDamageAsync()
    {
        onStart.Invoke();

        isCausingDamage = true;

        float duration = durationRange;
        // For example, 120 damage over 8 s gives 15 per second, so a 0.02 s frame applies 0.3.
        double damagePerSec = EffectiveDamage / duration;
        float t = 0.0f;
        StickmanManager stickMan = Entry.Instance.stickmanMan;
        PlayerData playerData = Entry.Instance.playerDataObject.Data;

        while (t < duration)
        {
            // Damage is applied before t moves forward, so the frame that reaches duration still
            // deals its share.
            stickMan.TakeDamage(damagePerSec * Time.deltaTime, true, false, false);

            t = Mathf.MoveTowards(t, duration, Time.deltaTime);

            if (playerData.IsBallEnable(BallId) == false)
            {
                break;
            }

            yield return null;
        }

        isCausingDamage = false;
        onFinish.Invoke();
        Finish();
    }
}
