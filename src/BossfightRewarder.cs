/*
 * Chooses, shows and pays out one boss fight reward. ShowGift hides every gift panel, picks one
 * gift by weight from those the player's level allows, shows its panel and lets it roll a value.
 * DoubleValue can then double that value and GetGift applies it to the player data, so both need
 * ShowGift to have run first. The coin gift is always available; the other three are each gated by
 * a minimum level from the game balance.
 */
using TELRANOR;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossfightRewarder : MonoBehaviour
{
  [SerializeField]
  private CoinsGift coinsGift;
  [SerializeField]
  private FreeUpgradeGift freeUpgradeGift;
  [SerializeField]
  private FreeMultiplierGift freeMultiplierGift;
  [SerializeField]
  private FreeAdCoinsGift freeAdCoinsGift;



  private Gift currentGift;

  /// <summary>
  /// Reused list, cleared and refilled on every choice.
  /// </summary>
  private List<Gift> possibleGifts = new List<Gift>();

  /// <summary>
  /// Each gift rolls and displays its value in Prepare, can be doubled, and pays out in ApplyGift.
  /// Weight feeds TELRANOR.Weighter.
  /// </summary>
  [Serializable]
  private abstract class Gift : TELRANOR.IWeighted
  {
    [SerializeField]
    private float weight;

    public GameObject mainObject;

    public float Weight => weight;

    public abstract void Prepare();
    public abstract void ApplyGift();
    public abstract void DoubleValue();
  }

  [Serializable]
  private class CoinsGift : Gift
  {
    [Header("CoinsGift")]
    [SerializeField]
    private double minValue = 50;
    [SerializeField]
    private List<float> percentages = new List<float>();


    [SerializeField]
    private Text valueText;
    [SerializeField]
    private CountingText countingText;

    private double currentCoins;

    public override void ApplyGift()
    {
      Entry.Instance.collectedCoinsEffect.CollectCoins(currentCoins);
      Entry.Instance.playerDataObject.Data.AddCoins(currentCoins);
    }

    /// <summary>
    /// Rolls a random percentage from the list, converts it to coins and adds minValue; for example
    /// if GetCoinsValue returns 200 and minValue is 50, 250 coins are offered.
    /// </summary>
    public override void Prepare()
    {
      float percentage = percentages.GetRandomItem();

      currentCoins = InterAdsRewardController.GetCoinsValue(percentage) + minValue;

      // The text gets a range from 0 up to the rolled amount.
      countingText.SetValueRange(0, currentCoins);
    }

    public override void DoubleValue()
    {
      // Doubling before GetGift doubles the payout, since ApplyGift reads currentCoins.
      currentCoins *= 2;
      countingText.SetValue(currentCoins);
    }
  }

  [Serializable]
  private class FreeUpgradeGift : Gift
  {
    [Header("FreeUpgradeGift")]
    [SerializeField]
    private List<int> values = new List<int>();

    [SerializeField]
    private TELRANOR.FormatedText valueText;

    private int currentValue;

    public override void ApplyGift()
    {
      Entry.Instance.playerDataObject.Data.FreeUpgradesCount += currentValue;
    }

    public override void Prepare()
    {
      // The list must have entries; the rolled count is shown as plain text.
      currentValue = values.GetRandomItem();
      valueText.SetText(currentValue.ToString());
    }

    public override void DoubleValue()
    {
      // Both the stored value and the label change, so the payout matches what is shown.
      currentValue *= 2;
      valueText.SetText(currentValue.ToString());
    }
  }


  [Serializable]
  private class FreeMultiplierGift : Gift
  {
    [Header("FreeMultiplierGift")]
    [SerializeField]
    private List<int> values = new List<int>();

    [SerializeField]
    private TELRANOR.FormatedText valueText;

    private int currentValue;

    public override void ApplyGift()
    {
      Entry.Instance.playerDataObject.Data.FreeMultiplerCount += currentValue;
    }

    public override void Prepare()
    {
      currentValue = values.GetRandomItem();
      valueText.SetText(currentValue.ToString());
    }

    public override void DoubleValue()
    {
      currentValue *= 2;
      valueText.SetText(currentValue.ToString());
    }
  }

  [Serializable]
  private class FreeAdCoinsGift : Gift
  {
    [Header("FreeAdCoinsGift")]
    [SerializeField]
    private List<int> values = new List<int>();

    [SerializeField]
    private TELRANOR.FormatedText valueText;

    private int currentValue;

    public override void ApplyGift()
    {
      // Goes through AddAdCoins rather than a direct field increment like the two other count
      // gifts.
      Entry.Instance.playerDataObject.Data.AddAdCoins(currentValue);
    }

    public override void Prepare()
    {
      currentValue = values.GetRandomItem();
      valueText.SetText(currentValue.ToString());
    }

    public override void DoubleValue()
    {
      currentValue *= 2;
      valueText.SetText(currentValue.ToString());
    }
  }

  public void ShowGift()
  {
    HideAllGiftMainObjects();

    currentGift = ChooseGift();

    // The panel is activated before Prepare writes its texts.
    currentGift.mainObject.SetActive(true);
    currentGift.Prepare();
  }

  public void GetGift()
  {
    currentGift.ApplyGift();
  }

  public void DoubleValue()
  {
    currentGift.DoubleValue();
  }

  private void HideAllGiftMainObjects()
  {
    coinsGift.mainObject.SetActive(false);
    freeUpgradeGift.mainObject.SetActive(false);
    freeMultiplierGift.mainObject.SetActive(false);
    freeAdCoinsGift.mainObject.SetActive(false);
  }

  /// <summary>
  /// Only the coin gift is unconditional; for example a player below all three minimum levels
  /// always gets coins.
  /// </summary>
  private Gift ChooseGift()
  {
    var data = Entry.Instance.playerDataObject.Data;
    var gameBalance = Entry.Instance.gameBalance;

    possibleGifts.Clear();
    possibleGifts.Add(coinsGift);

    if (data.PlayerLevel >= gameBalance.minLevelToGetFreeUpgrade)
    {
      possibleGifts.Add(freeUpgradeGift);
    }

    if (data.PlayerLevel >= gameBalance.minLevelToGetFreeMultiplier)
    {
      possibleGifts.Add(freeMultiplierGift);
    }


    if (data.PlayerLevel >= gameBalance.minLevelToGetAdCoins)
    {
      possibleGifts.Add(freeAdCoinsGift);
    }

    // Weighter picks from the eligible gifts using each gift's Weight.
    return TELRANOR.Weighter.PickOne<Gift>(possibleGifts);
  }
}
