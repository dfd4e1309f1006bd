/// <summary>
/// Supplies the player's lucky wheel lose count to the base value displayer, using player data
/// cached in Awake.
/// </summary>
public class LuckyWheelLoseCountDisplayer : FMod.ValueDisplayer<int> {
    private PlayerData playerData;

    public void Awake () {
        this.playerData = Entry.Instance.playerDataObject.Data;
    }

    protected override int GetCurrentValue () {
        return this.playerData.LuckyWheelLoseCount;
    }
}
