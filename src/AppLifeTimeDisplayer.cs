/*
 * Shows how many days have passed since the install time stored in player data, formatted with a
 * configurable format string. The player data is cached in Awake.
 */
using System;

using UnityEngine;

public class AppLifeTimeDisplayer : FMod.ValueDisplayer<long> {
    [Header ("AppLifeTimeDisplayer")]
    [SerializeField]
    private string formatString;

    private PlayerData playerData;

    public void Awake () {
        this.playerData = Entry.Instance.playerDataObject.Data;
    }

    protected override string GetString (long value) {
        // A negative install time means none was recorded, so "NaN" is shown instead of a day
        // count.
        if (this.playerData.InstallTime < 0)
            return "NaN";

        return new TimeSpan (value - this.playerData.InstallTime).TotalDays.ToString (this.formatString);
    }

    protected override bool IsDifferentValue (long oldValue, long newValue) {
        // Readings are in ticks of 100 ns, so this returns true only when the new reading is more
        // than 60000 ticks (6 ms) later than the old one.
        return (newValue - oldValue) > 60000f;
    }

    protected override long GetCurrentValue () {
        return DateTime.Now.Ticks;
    }
}
