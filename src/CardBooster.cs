/*
 * Base for a timed boost card, where a subclass supplies the storage for the start time and
 * boosted flag and the boost length. TryInit, run from Awake, loads the stored start time, turns
 * the duration in seconds into a TimeSpan and registers with Entry's updatable list. On every
 * Update, and through InactiveUpdate, the remaining time sets the boosted flag; only Update also
 * rewrites the labels. StartBoost restarts the timer from now instead of adding to the remaining
 * time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class CardBooster : Entry.InactiveUpdatable
{
    [SerializeField] private string staticDurationText = "Time: 4h";
    [SerializeField] private Color deactiveTextColor = Color.gray;
    [SerializeField] private Color activeTextColor = Color.white;

    [SerializeField] private Text durationText;
    [SerializeField] private Text boostButtonText;

    protected PlayerData playerData;
    protected GameBalance gameBalance;

    DateTime lastTimeBoosted;
    TimeSpan maxDuration;

    protected abstract double GetMaxDuration();
    protected abstract void SetBoostedState(bool isBoosted);
    protected abstract long GetLastTimeBoosted();
    protected abstract void SetLastTimeBoosted(long ticks);

    protected virtual void OnStartedBoost() { }

    public void Awake()
    {
        TryInit();
    }

    public void OnDestroy()
    {
        Resetter.OnAfterReset -= Resetter_OnAfterReset;
    }

    bool inited = false;
    public void TryInit()
    {
        if (inited) return;

        playerData = Entry.Instance.playerDataObject.Data;
        gameBalance = Entry.Instance.gameBalance;

        // The stored value is DateTime ticks; a stored 0 gives DateTime.MinValue, so the boost
        // reads as expired.
        lastTimeBoosted = new DateTime(GetLastTimeBoosted());
        // Truncated to whole seconds and read only once, so later balance changes do not reach an
        // initialized card; for example, 14400.7 becomes 14400 s, or 4 h.
        maxDuration = new TimeSpan(0, 0, (int)GetMaxDuration());

        Entry.Instance.updatableObjects.Add(this);
        Resetter.OnAfterReset += Resetter_OnAfterReset;

        inited = true;
    }

    private void Resetter_OnAfterReset()
    {
        // After a reset only the start time is reloaded; the duration stays as TryInit read it.
        lastTimeBoosted = new DateTime(GetLastTimeBoosted());
    }

    public void StartBoost()
    {
        // Uses local time, the same clock that UpdateBoostState reads.
        lastTimeBoosted = DateTime.Now;
        SetLastTimeBoosted(lastTimeBoosted.Ticks);

        OnStartedBoost();
    }

    private void Update()
    {
        UpdateBoostState(true);
    }

    public override void InactiveUpdate()
    {
        UpdateBoostState(false);
    }

    void UpdateBoostState(bool updateTimeText)
    {
        var sinceLastBoosted = DateTime.Now - lastTimeBoosted;
        // Example: with a 4 h duration and a boost started 1 h 30 min ago, 2 h 30 min remain,
        // shown as 02 : 30 : 00; under an hour the hours are dropped, as in 05 : 09.
        var remainingTime = maxDuration - sinceLastBoosted;

        if (remainingTime > TimeSpan.Zero)
        {
            // The flag is written on every call, not only when it changes.
            SetBoostedState(true);

            if (updateTimeText)
            {
                if (remainingTime.Hours == 0)
                {
                    durationText.text = $"{remainingTime.Minutes:00} : {remainingTime.Seconds:00}";
                }
                else
                {
                    durationText.text = $"{remainingTime.Hours:00} : {remainingTime.Minutes:00} : {remainingTime.Seconds:00}";
                }

                durationText.color = activeTextColor;
                boostButtonText.text = "Extend";
            }
        }
        else
        {
            SetBoostedState(false);

            if (updateTimeText)
            {
                durationText.text = staticDurationText;
                durationText.color = deactiveTextColor;
                boostButtonText.text = "Boost";
            }
        }
    }
}
