/*
 * Shows the player's time spent in game, in hours, read from player data cached in Awake.
 */
using UnityEngine;

public class TimeSpentInGameDisplayer : FMod.ValueDisplayer<float> {
    [Header ("TimeSpentInGameDisplayer")]
    [SerializeField]
    private string formatString = "0.00 'hrs'";

    private PlayerData playerData;

    public void Awake () {
        this.playerData = Entry.Instance.playerDataObject.Data;
    }

    protected override string GetString (float value) {
        // Treats the stored value as seconds, so 5400 / 3600 shows as 1.50 hrs with the default
        // format.
        return (value / 3600).ToString (this.formatString);
    }

    protected override float GetCurrentValue () {
        return this.playerData.TimeSpentInGame;
    }
}
