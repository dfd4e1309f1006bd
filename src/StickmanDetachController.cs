/*
 * Detaches randomly chosen stickman parts as health falls. Each threshold in healthRatioThresholds
 * is checked in list order, and when the health ratio drops below it, one weighted pick from
 * detachables is removed and detached. A threshold is checked only after the previous one has
 * fired, so at most one part detaches per frame. The component disables itself once the stickman
 * dies or the last threshold has fired.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Implements conditional detach: by how much health left, ...
/// </summary>
public class StickmanDetachController : MonoBehaviour {
    [SerializeField]
    private Stickman stickman;

    [Space]
    [SerializeField]
    private List<StickmanDetachable> detachables;

    [Space]
    [SerializeField]
    private List<float> healthRatioThresholds;

    private float currentHealthRatioThreshold;
    private int currentHealthRatioId;

    private bool done;

    private StickmanManager stickmanMan;

    public void Awake () {
        this.stickmanMan = Entry.Instance.stickmanMan;

        this.currentHealthRatioId = 0;
        // An empty threshold list makes this read throw.
        this.currentHealthRatioThreshold = this.healthRatioThresholds[this.currentHealthRatioId];
    }

    public void Update () {
        if (this.stickman.DiedFlag)
        {
            this.enabled = false;
            return;
        }

        if (this.done) {
            this.enabled = false;
            return;
        }

        // Health as a fraction of max. For example, 300 of 1000 is 0.3; with thresholds 0.75, 0.5
        // and 0.25 it crosses the first threshold at once and the second on the next frame.
        var currHealthRatio = this.stickmanMan.CurrentHealth / this.stickmanMan.CurrentMaxHealth;
        if (currHealthRatio < this.currentHealthRatioThreshold) {
            this.DetachRandomPart ();

            if (this.currentHealthRatioId == this.healthRatioThresholds.Count - 1) {
                this.done = true;
            } else {
                this.currentHealthRatioId += 1;
                this.currentHealthRatioThreshold = this.healthRatioThresholds[this.currentHealthRatioId];
            }
        }
    }

    private void DetachRandomPart () {
        if (this.detachables.Count <= 0)
            return;

        var detachable = TELRANOR.Weighter.PickOne (this.detachables);
        // The part is removed after it is picked, so it detaches at most once. When no parts
        // remain, thresholds still advance without detaching anything.
        this.detachables.Remove (detachable);

        detachable.Detach ();
    }
}
