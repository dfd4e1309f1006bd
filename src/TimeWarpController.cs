/*
 * Speeds up game time for a fixed period of real time while steadily draining the current
 * stickman's health, then restores the previous time scale. Disabling the component during a warp
 * ends it early through the same restore path.
 */
using BS;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class TimeWarpController : MonoBehaviour
{
    [SerializeField]
    private float duration = 12;
    [SerializeField]
    private float timeScale = 3;

    [SerializeField]
    [Tooltip("Number of stickman to kill")]
    private int stickmanCount = 6;

    [Space]
    [SerializeField]
    private UnityEvent onStartWarp = new UnityEvent();

    [SerializeField]
    private UnityEvent onFinishWarp = new UnityEvent();

    private float savedTimeScale;
    private bool isWarping;


    public void OnDisable()
    {
        if (isWarping)
        {
            FinishWarp();
        }
    }

    public void StartWarp()
    {
        // Unpauses the game even when a warp is already running.
        PauseGameManager.IsPausing = false;
        // A warp already running keeps the scale saved before it; a second one is not started.
        if (isWarping)
        {
            return;
        }
        StartCoroutine(Warp());
    }

    private IEnumerator Warp()
    {
        isWarping = true;
        onStartWarp?.Invoke();

        savedTimeScale = Time.timeScale;
        Time.timeScale = timeScale;

        // Measured in max-health units per real second. With the defaults, 6 over 12 seconds gives
        // 0.5, so each second removes half of the current max health, which adds up to six full
        // bars over the warp.
        float healthReduceRatePerSec = stickmanCount / duration;

        float t = 0;
        while (t < duration)
        {
            // Unscaled time keeps both the duration and the drain in real seconds, whatever the
            // raised time scale is.
            t += Time.unscaledDeltaTime;
            // The last frame can overshoot the duration by up to one frame's worth of drain.
            ReduceCurrentStickmanHealth(healthReduceRatePerSec * Time.unscaledDeltaTime);
            yield return null;
        }

        FinishWarp();
    }

    private void FinishWarp()
    {
        Time.timeScale = savedTimeScale;
        onFinishWarp?.Invoke();

        isWarping = false;
    }

    private void ReduceCurrentStickmanHealth(float rate)
    {
        StickmanManager stickmanManager = Entry.Instance.stickmanMan;

        // The rate is a fraction of max health. Example: 0.5 per second over a 0.02 second frame
        // gives 0.01, which is one percent of max health.
        double amount = stickmanManager.CurrentMaxHealth * rate;
        StickmanDamage damage = new StickmanDamage()
        {
            amount = amount,
            notCountInDamageRate = true,
            overrideImmortality = true,
            toStorage = true
        };

        stickmanManager.TakeDamage(damage);
    }
}
