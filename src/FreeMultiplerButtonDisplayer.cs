/// <summary>
/// Shows the free multiplier factor from the game balance and the player's remaining free
/// multipliers. The remaining count refreshes whenever player data signals a change.
/// </summary>
public class FreeMultiplerButtonDisplayer : UnityEngine.MonoBehaviour {
    [UnityEngine.SerializeField]
    private TELRANOR.FormatedText multiplierText;
    [UnityEngine.SerializeField]
    private TELRANOR.FormatedText numberLeftText;

    public void Awake () {
        // The factor is written once; only the remaining count updates afterwards.
        this.multiplierText.SetText (Entry.Instance.gameBalance.freeMultiplierFactor.ToString ());
        this.numberLeftText.SetText (Entry.Instance.playerDataObject.Data.FreeMultiplerCount.ToString ());

        // Subscribes to a static event until the display is destroyed.
        PlayerData.OnFreeMultipliersCountChange += this.PlayerData_OnFreeMultipliersCountChange;
    }

    public void OnDestroy () {
        // Unsubscribing from the static event stops it from calling into a destroyed object.
        PlayerData.OnFreeMultipliersCountChange -= this.PlayerData_OnFreeMultipliersCountChange;
    }

    private void PlayerData_OnFreeMultipliersCountChange () {
        this.numberLeftText.SetText (Entry.Instance.playerDataObject.Data.FreeMultiplerCount.ToString ());
    }
}
