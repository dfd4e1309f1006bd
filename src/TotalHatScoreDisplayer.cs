/*
 * Feeds the player's HatScore to the ValueDisplayer base and shows it as plain text through the
 * formatted text.
 */
using FMod;
using TELRANOR;
using UnityEngine;

public class TotalHatScoreDisplayer : ValueDisplayer<int>
{
    [SerializeField] FormatedText formatedText;

    PlayerData playerData;

    public void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;
    }

    protected override void Display(int currentValue)
    {
        formatedText.SetText(currentValue.ToString());
    }

    protected override int GetCurrentValue()
    {
        return playerData.HatScore;
    }
}
