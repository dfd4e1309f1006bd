/*
 * Displays one of two configured strings depending on whether the player's collect boost is
 * active.
 */
using FMod;
using TELRANOR;
using UnityEngine;

public class BoostCollectIndicator : ValueDisplayer<bool>
{
  [SerializeField]
  private string boostedString = null;
  [SerializeField]
  private string notBoostedString = null;

  private PlayerData playerData;

  public new void Awake()
  {
    playerData = Entry.Instance.playerDataObject.Data;
  }

  /// <summary>
  /// Only a flip of the flag counts as a change.
  /// </summary>
  protected override bool IsDifferentValue(bool oldValue, bool newValue)
  {
    return oldValue != newValue;
  }

  protected override string GetString(bool value)
  {
    return value ? boostedString : notBoostedString;
  }


  protected override bool GetCurrentValue()
  {
    return playerData.IsCollectBoosted;
  }
}
