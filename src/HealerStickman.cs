/*
 * Heals the current stickman while it is alive. It gives one initial heal, then on each frame it
 * heals when health compared to a saved baseline has changed by no more than a threshold. Once
 * enough taps have landed since the baseline, it drops a med kit. That pauses the checks for
 * restoreMedKitTime seconds and then resets the baselines. The loop ends when the stickman dies or
 * is destroyed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class HealerStickman : MonoBehaviour {
    [SerializeField]
    private Stickman stickman;

    [SerializeField]
    private float lossRatio;
    [SerializeField]
    private float recoveryRatio;
    [SerializeField]
    private float firstRecoveryRatio;

    [Space]
    [SerializeField]
    private int tapHitsCountToDropMedKit = 50;
    [SerializeField]
    private float restoreMedKitTime = 5f;

    [Space]
    [SerializeField]
    private UnityEvent onHealed;
    [SerializeField]
    private UnityEvent onDropMedKit;
    [SerializeField]
    private UnityEvent onRestoreMedKit;

    private bool droppedMedKit;
    private int savedTapHitsCount;
    private double savedHealth;

    public void StartHealingLoop () {
        this.StartCoroutine (this.RecoverLoop ());
    }

    [ContextMenu ("DropMedKit")]
    private void DropMedKit () {
        // Guard that stops a second drop from starting another restore coroutine while one is
        // pending.
        if (this.droppedMedKit)
            return;

        this.droppedMedKit = true;
        this.onDropMedKit?.Invoke ();

        this.StartCoroutine (this.RestoreMedKit ());
    }

    private IEnumerator RestoreMedKit () {
        yield return new WaitForSeconds (this.restoreMedKitTime);

        this.droppedMedKit = false;

        // Rebaselines taps and health, so the next kit needs a fresh run of taps and the heal
        // check compares against health at restore time.
        this.savedTapHitsCount = TapHitsCounter.Count;
        this.savedHealth = Entry.Instance.stickmanMan.CurrentHealth;
        this.onRestoreMedKit?.Invoke ();
    }

    IEnumerator RecoverLoop () {
        var stickmanMan = Entry.Instance.stickmanMan;
        // Thresholds are fixed from max health when the loop starts; a later change to max health
        // does not affect them.
        double minLoss = stickmanMan.CurrentMaxHealth * this.lossRatio;
        double maxRecovery = stickmanMan.CurrentMaxHealth * this.recoveryRatio;

        double firstRecovery = stickmanMan.CurrentMaxHealth * this.firstRecoveryRatio;
        this.Recover (firstRecovery);

        this.savedHealth = stickmanMan.CurrentHealth;
        this.savedTapHitsCount = TapHitsCounter.Count;

        // Waits one frame after the first heal before the checks begin.
        yield return null;

        while (true) {
            // While a med kit is out, every check waits until RestoreMedKit clears the flag.
            if (this.droppedMedKit) {
                yield return null;
                continue;
            }

            if (this.stickman == null || this.stickman.DiedFlag) {
                break;
            }

            // Counts taps since the baseline. For example, baseline 120 with 50 needed drops a kit
            // once the counter reaches 170.
            if (TapHitsCounter.Count - this.savedTapHitsCount >= this.tapHitsCountToDropMedKit) {
                this.DropMedKit ();
                yield return null;
                continue;
            }

            // The baseline is not moved after a heal, so this can heal on every frame. For
            // example, max 1000 with lossRatio -0.1 gives minLoss -100, and healing applies each
            // frame health sits at least 100 below the baseline.
            if (stickmanMan.CurrentHealth - this.savedHealth <= minLoss) {
                this.Recover (maxRecovery);
            }

            yield return null;
        }

        yield return null;
    }

    private void Recover (double amount) {
        Entry.Instance.stickmanMan.RecoverHealth (amount);
        this.onHealed?.Invoke ();
    }
}
