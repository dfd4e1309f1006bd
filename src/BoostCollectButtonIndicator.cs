/*
 * Swaps a button's colour block between normal and boosted sets according to the player's collect
 * boost flag, as a bool value displayer.
 */
using FMod;
using TELRANOR;
using UnityEngine;
using UnityEngine.UI;

public class BoostCollectButtonIndicator : ValueDisplayer<bool>
{
  [SerializeField]
  private Button button;

  [SerializeField, Space]
  private ColorBlock normalColors;

  [SerializeField, Space]
  private ColorBlock boostedColors;

  private PlayerData playerData;

  /// <summary>
  /// Editor reset callback: finds the Button on this object and copies its current colours as the
  /// normal set; boosted colours must still be set by hand.
  /// </summary>
  public override void Reset()
  {
    button = GetComponent<Button>();
    if (button != null)
    {
      normalColors = button.colors;
    }
  }

  public new void Awake()
  {
    playerData = Entry.Instance.playerDataObject.Data;
  }

  protected override bool GetCurrentValue()
  {
    return playerData.IsCollectBoosted;
  }

  protected override void Display(bool currentValue)
  {
    // Assigns a whole ColorBlock, replacing every state colour of the button at once.
    button.colors = currentValue ? boostedColors : normalColors;
  }
}
