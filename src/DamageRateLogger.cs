/*
 * Keeps a rolling average of damage per second and writes it into the player data's
 * CurrentDamageRate. Damage events add to the current sample. Update closes a sample each
 * samplePointDuration seconds of damagable time. A ring buffer of sampePointsCount samples keeps a
 * running total, so each new sample costs constant time. After a reset the buffer is refilled from
 * the stored rate, so the average continues from that rate instead of dropping to zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class DamageRateLogger : MonoBehaviour {

    [SerializeField]
    private float    samplePointDuration = 1f;
    [SerializeField]
    private int      sampePointsCount = 30;

    private double   currentTotalDamage = 0f;
    /// <summary>
    /// Ring buffer: firstIndex is the oldest slot and lastIndex the newest. They stay adjacent,
    /// with lastIndex one slot behind firstIndex, wrapping around the count.
    /// </summary>
    private List<double>  damages = new List<double>();
    private int      firstIndex;
    private int      lastIndex;

    private PlayerData      playerData;
    private float           currentSamplePointTime;
    private double          currentSamplePointDamage;

    private StickmanManager stickmanManager;

    public void Awake () {
        this.Init ();
    }

    public void OnDestroy () {
        StickmanManager.OnTakeDamage -= this.StickmanManager_OnTakeDamage;
        Resetter.OnReset -= this.Resetter_OnReset;
        Resetter.OnAfterReset -= this.Resetter_OnAfterReset;
    }

    public void Update () {
        // The sample clock runs on unscaled time and pauses while the stickman cannot take damage,
        // so idle time does not dilute the rate.
        if (this.stickmanManager.IsDamagable (false))
            this.currentSamplePointTime += Time.unscaledDeltaTime;

        if (this.currentSamplePointTime > this.samplePointDuration) {
            // Normalizes to a full sample length. For example, 12 damage over 1.2 s with a 1 s
            // duration gives 10 per second, and 10 is stored.
            double damageRate = this.currentSamplePointDamage / currentSamplePointTime;
            this.AddSamplePoint (damageRate * this.samplePointDuration);
            this.currentSamplePointDamage = 0;
            this.currentSamplePointTime = 0;
        }
    }

    private void Init () {
        this.playerData = Entry.Instance.playerDataObject.Data;
        this.stickmanManager = Entry.Instance.stickmanMan;
        this.InitSampleArrays ();

        StickmanManager.OnTakeDamage += this.StickmanManager_OnTakeDamage;
        Resetter.OnReset += this.Resetter_OnReset;
        Resetter.OnAfterReset += this.Resetter_OnAfterReset;
    }

    private void InitSampleArrays () {
        // Seeds every slot from the stored rate. For example, rate 5 with 1 s samples and 30 slots
        // gives 30 slots of 5 and a total of 150, so the computed rate stays 5 until real samples
        // replace them.
        double initDamagesEachSample = this.playerData.CurrentDamageRate * this.samplePointDuration;
        this.currentTotalDamage = initDamagesEachSample * this.sampePointsCount;

        this.damages.Clear ();
        for (int i = 0 ; i < sampePointsCount ; i++) {
            this.damages.Add (initDamagesEachSample);
        }
        this.firstIndex = 0;
        this.lastIndex = this.sampePointsCount - 1;
    }

    private void Resetter_OnAfterReset () {
        this.InitSampleArrays ();
        this.currentSamplePointTime = 0f;
        this.currentSamplePointDamage = 0;
    }

    private void Resetter_OnReset () {
    }

    private void StickmanManager_OnTakeDamage (StickmanDamage damamageInfo, double takenDamage) {
        // Damage flagged notCountInDamageRate adds nothing. Otherwise the info's amount is added,
        // not takenDamage.
        this.currentSamplePointDamage += damamageInfo.notCountInDamageRate? 0 : damamageInfo.amount;
    }

    private void AddSamplePoint (double damage) {
        // The first slot is the oldest sample; after both indices advance it is the last slot and
        // is overwritten, so its value must be read first.
        double lastDamage = this.damages[firstIndex];

        this.lastIndex = this.MoveIndex (this.lastIndex);
        this.firstIndex = this.MoveIndex (this.firstIndex);
        this.damages[lastIndex] = damage;

        // Keeps the total current by adding the new sample and subtracting the evicted one,
        // instead of summing the list again.
        this.currentTotalDamage = this.currentTotalDamage + damage - lastDamage;

        this.UpdateCurrentDamageRate ();
    }

    private int MoveIndex (int currentIndex) {
        if (currentIndex < this.sampePointsCount - 1)
            return currentIndex + 1;
        else
            return 0;
    }

    private void UpdateCurrentDamageRate () {
        // Total over the whole window divided by its length in seconds, for example 150 / (1 × 30)
        // = 5 per second.
        this.playerData.CurrentDamageRate = this.currentTotalDamage / (this.samplePointDuration * this.sampePointsCount);
    }
}
