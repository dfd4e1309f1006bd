/*
 * Shows and reports a bet amount taken as a fraction of the player's coins, set by a slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class BetCoinsSelector : FMod.ValueDisplayer<double>
{
  [SerializeField]
  private Slider slider = null;

  private PlayerData playerData;

  public new void Awake()
  {
    playerData = Entry.Instance.playerDataObject.Data;
  }


  /// <summary>
  /// The slider's 0 to 1 position times the current coin balance; for example 0.25 with 1000 coins
  /// gives 250. It follows the balance as it changes, not just the slider.
  /// </summary>
  public double CurrentValue => slider.normalizedValue * playerData.Coins;
  public float SliderNormalizedValue => slider.normalizedValue;

  protected override string GetString(double value)
  {
    return BigNumberStringUnited.ToLargeNumberString(CurrentValue);
  }


  protected override double GetCurrentValue()
  {
    return CurrentValue;
  }


  protected override bool IsDifferentValue(double oldValue, double newValue)
  {
    // Exact comparison, so any change in the product counts as a new value.
    return oldValue != newValue;
  }
}
