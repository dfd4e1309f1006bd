/*
 * Shows the player's stickman kill count through the generic value displayer.
 */
using FMod;
using TELRANOR;

public class StickmanKillsDisplayer : ValueDisplayer<int>
{
    [UnityEngine.SerializeField]
    private FormatedText formatedText;

    private PlayerData playerData;

    public void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;
    }

    protected override int GetCurrentValue()
    {
        return playerData.StickmanKilledCount;
    }

    /// <summary>
    /// Overrides the display step so that the integer goes into the formatted text as plain digits.
    /// </summary>
    protected override void Display(int currentValue)
    {
        formatedText.SetText(currentValue.ToString());
    }
}
