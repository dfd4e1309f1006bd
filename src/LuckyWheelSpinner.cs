/*
 * Runs the betting wheel. Spin spends the bet from the selector, picks a slot at random by weight
 * and starts LuckyWheel. When the wheel finishes, an interstitial is shown first if one is
 * available; then the bet plus bet × slot value is paid, the win or lose UI is updated, and
 * analytics and sharable content are recorded. SetSlotFactor scales every slot value for a number
 * of spins, after which the factor returns to 1. The static IsSpinning flag is read by other
 * controllers to hold back ads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Linq;

public class LuckyWheelSpinner : MonoBehaviour
{
    [Space, SerializeField] private float minRatioResultToShareToSocial = 0.5f;

    [Space, SerializeField] private float bigWinThreshold = 0.6f;

    public static bool IsSpinning { get; private set; } = false;

    [SerializeField] private LuckyWheel luckyWheel;
    [SerializeField] private BetCoinsSelector betCoinsSelector;

    [SerializeField] private GameObject winObject;
    [SerializeField] private GameObject loseObject;

    [SerializeField] private Text winValueText;
    [SerializeField] private Text loseValueText;

    [Space, SerializeField] private List<Slot> slotValues = new List<Slot>();
    [Space, SerializeField] private List<int> slotReorder = new List<int>();
    [Space, SerializeField] private List<Text> slotTexts = new List<Text>();
    public float SlotFactor { get; private set; } = 1f;

    [Space, SerializeField] private Color positiveColor;
    [SerializeField] private Color negativeColor;

    [Space, SerializeField] private UnityEvent onNormalFactor;
    [SerializeField] private UnityEvent onBiggerFactor;
    [SerializeField] private UnityEvent onWinBig;

    [Header("Test"), SerializeField] private int test_iterations;
    [SerializeField] private int test_multipleTestsCount = 100;
    [SerializeField] private float test_initialCoins;
    [SerializeField] private float test_timePerIterationInSecs = 6;

    private bool inited;

    private int slotFactorSpinsCount;
    private float slotWeightSum;

    [System.Serializable]
    private struct Slot
    {
        /// <summary>
        /// The stored value is multiplied by SlotFactor, which stays 0 until SetFactor is called.
        /// </summary>
        [SerializeField] private float value;
        public float weight;

        public float SlotFactor { get; private set; }

        public float Value => value * SlotFactor;

        /// <summary>
        /// Returns a modified copy, so callers must write the result back into the list.
        /// </summary>
        public Slot SetFactor(float factor)
        {
            SlotFactor = factor;
            return this;
        }
    }

    private struct Test_Output
    {
        public double factor;
    }

    public void Awake()
    {
        TryInit();
    }

    public void TryInit()
    {
        if (inited) return;

        winObject.SetActive(false);
        loseObject.SetActive(false);
        // Runs before the weight sum, because reordering can drop or repeat slots.
        ReorderSlot();
        ComputeSlotWeightSum();
        // Without this call, every slot would have a factor of 0 and all values would read as 0.
        SetSlotFactor(1f, 0);
        
        inited = true;
    }

    public void OnDisable()
    {
        // While boosted spins remain, the factor is kept when the object is disabled; otherwise it
        // is reset to 1.
        if (slotFactorSpinsCount > 0) return;

        SetSlotFactor(1f, 0);
    }

    public void SetSlotFactor(float factor, int spinsCount)
    {
        slotFactorSpinsCount = spinsCount;
        SlotFactor = factor;

        for (int i = 0; i < slotValues.Count; i++)
        {
            slotValues[i] = slotValues[i].SetFactor(factor);
        }
        DisplaySlotsValue();

        // A factor below 1 fires neither event.
        if (Mathf.Approximately(factor, 1f))
        {
            onNormalFactor?.Invoke();
        }
        else
        {
            if (factor > 1)
            {
                onBiggerFactor?.Invoke();
            }
        }
    }

    public void Spin()
    {
        double betCoins = betCoinsSelector.CurrentValue;
        // If the coins cannot be spent, nothing happens and the wheel does not spin.
        if (!Entry.Instance.playerDataObject.Data.SpendCoins(betCoins)) return;

        this.betCoinsSelector.enabled = false;
        winObject.SetActive(false);
        loseObject.SetActive(false);
        
        luckyWheel.SpinWith(GetRandomSlot(), betCoins, OnFinishSpinning);
        IsSpinning = true;
    }

    private void OnFinishSpinning(int slot, double betCoins)
    {
        if (FMod.InterstitialAds.IsAvailable)
        {
            Entry.Instance.interAdsRewardController.ShowInterstitialAds(() =>
            {
                HandleSpinResult(slot, betCoins);
            });
        }
        else
        {
            HandleSpinResult(slot, betCoins);
        }

        // Clamped at 0 so that unboosted spins cannot push the count negative.
        slotFactorSpinsCount--;
        if (slotFactorSpinsCount < 0)
        {
            slotFactorSpinsCount = 0;
        }
        // The factor returns to 1 after the last boosted spin: here once its result is paid, or in
        // HandleSpinResult when the result waits on an ad.
        if (slotFactorSpinsCount == 0 && !IsSpinning)
        {
            SetSlotFactor(1f, 0);
        }
    }

    private void HandleSpinResult(int slot, double betCoins)
    {
        this.betCoinsSelector.enabled = true;

        float slotValue = slotValues[slot].Value;
        // A negative slot value makes this a loss. For example, a bet of 100 at -0.3 gives -30 and
        // returns 70 in total; at 0.5, it gives 50 and returns 150.
        double coinsEarnt = betCoins * slotValue;
        // A value of exactly 0 is shown as a loss.
        if (slotValue > 0)
        {
            winObject.SetActive(true);
            winValueText.text = BigNumberStringUnited.ToLargeNumberString(coinsEarnt);

            if (slotValue >= bigWinThreshold)
            {
                onWinBig?.Invoke();
            }
        }
        else
        {
            loseObject.SetActive(true);
            loseValueText.text = BigNumberStringUnited.ToLargeNumberString(coinsEarnt);
        }

        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        double totalCoins = betCoins + coinsEarnt;
        Entry.Instance.collectedCoinsEffect.CollectCoins(totalCoins);
        playerData.AddCoins(totalCoins);
        playerData.AddLuckyWheelResult(slotValues[slot].Value > 0);

        // The slider's 0–1 value is turned into a whole percent, truncated.
        int percent = (int)(betCoinsSelector.SliderNormalizedValue * 100);
        MyAnalytics.LogSpinLuckyWheel(percent);
        
        if (slotValues[slot].Value >= minRatioResultToShareToSocial)
        {
            // For example, a value of 0.75 gives 75.
            int resultPercentage = (int)(slotValues[slot].Value * 100);
            SharableCenter.TryAddSharableContent(Entry.Instance.sharableContentBuilder.WonLuckyWheel(resultPercentage, coinsEarnt));
        }

        if (slotFactorSpinsCount == 0)
        {
            SetSlotFactor(1f, 0);
        }

        IsSpinning = false;
    }

    private void DisplaySlotsValue()
    {
        for (int i = 0; i < slotValues.Count; i++)
        {
            // The format gives "+50%" for 0.5, "-30%" for -0.3 and "0%" for 0. slotTexts needs at
            // least as many entries as slotValues.
            slotTexts[i].text = string.Format("{0}%", ((int)(slotValues[i].Value * 100)).ToString("+#;-#;0"));
            slotTexts[i].color = slotValues[i].Value > 0 ? positiveColor : negativeColor;
        }
    }

    private int GetRandomSlot()
    {
        // Each slot is chosen with probability equal to its weight divided by the total. For
        // example, weights [1, 3] give a sum of 4: a roll of 0.5 picks slot 0 and a roll of 2
        // picks slot 1.
        float randomValue = Random.Range(0f, slotWeightSum);
        float currentWeightSum = 0;

        for (int i = 0; i < slotValues.Count; i++)
        {
            currentWeightSum += slotValues[i].weight;
            if (randomValue < currentWeightSum)
            {
                return i;
            }
        }

        Debug.LogWarning("Something wrong!");
        // Reached when no slot was returned, for example when the roll equals the full sum or all
        // weights are 0; the slot is then chosen uniformly.
        return Random.Range(0, slotValues.Count);
    }

    private void ComputeSlotWeightSum()
    {
        slotWeightSum = 0;
        foreach (Slot slot in slotValues)
        {
            slotWeightSum += slot.weight;
        }
    }

    private void ReorderSlot()
    {
        List<Slot> reOrderedSlot = new List<Slot>();
        for (int i = 0; i < slotReorder.Count; i++)
        {
            // For example, slotReorder [2, 0, 1] puts the old slot 2 first. Indices not listed are
            // dropped, and repeated indices duplicate a slot.
            reOrderedSlot.Add(slotValues[slotReorder[i]]);
        }
        slotValues = reOrderedSlot;
    }
}
