/*
 * Shows the player's boss coin count as a plain integer through a FormatedText.
 */
using FMod;
using TELRANOR;
using UnityEngine;
using UnityEngine.UI;

public class BosscoinDisplayer : ValueDisplayer<int>
{
  [SerializeField]
  private FormatedText formatedText;

  private PlayerData playerData;

  public new void Awake()
  {
    playerData = Entry.Instance.playerDataObject.Data;
  }

  protected override int GetCurrentValue()
  {
    return playerData.BossCoins;
  }
  protected override void Display(int currentValue)
  {
    // Plain ToString, so no big-number formatting is applied.
    formatedText.SetText(currentValue.ToString());
  }
}
