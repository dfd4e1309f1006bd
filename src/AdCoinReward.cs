/*
 * Stands in for a rewarded ad by letting the player spend ad coins instead. Show checks the
 * balance. With enough coins it stores the callback and opens a confirmation popup, whose buttons
 * later report success or failure. Otherwise it opens a buy-more popup and reports failure at
 * once. Other buttons start the three store purchases or grant one coin directly.
 */
using TELRANOR;
using UnityEngine;

public class AdCoinReward : MonoBehaviour, FMod.IRewardedAds
{
    public string AdId => "AdCoinRewarded";
    [SerializeField] private GameObject spendPopup = null;
    [SerializeField] private GameObject buyMorePopup = null;

    [Space][SerializeField] private FormatedText spendingPrompt = null;
    [SerializeField] private FormatedText currentAdCoinPrompt = null;
    [SerializeField] private FormatedText costPrompt = null;

    /// <summary>
    /// Checks for one coin only; Show(int, ...) separately checks the requested amount.
    /// </summary>
    public bool IsAvailable => Entry.Instance.playerDataObject.Data.AdCoins >= 1;
    public bool IsMonetizable => false;

    private int spendingAdCoinsAmount;
    private PlayerData playerData;
    private FMod.RewardedAdsClosedCallback onClosedCallback;

    public void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;
    }

    public void Show(FMod.RewardedAdsClosedCallback onClosedCallback)
    {
        Show(1, onClosedCallback);
    }

    /// <summary>
    /// Example: with 3 coins, Show(5, cb) opens the buy-more popup showing 5 and calls cb(false) at
    /// once, while Show(2, cb) opens the spend popup.
    /// </summary>
    public void Show(int amount, FMod.RewardedAdsClosedCallback onClosedCallback)
    {
        this.spendingAdCoinsAmount = amount;

        if (playerData.AdCoins >= spendingAdCoinsAmount)
        {
            ShowSpendPopup(onClosedCallback);
            return;
        }

        // On this path the callback parameter is called directly; the stored field is set only by
        // ShowSpendPopup.
        ShowBuyMorePopup(amount);

        // fail to watch this ads
        if (onClosedCallback != null)
        {
            onClosedCallback(false);
        }
    }

    public void SpendAdCoin() // for button
    {
        spendPopup.SetActive(false);

        // The result of SpendAdCoins, not the earlier balance check, decides which value reaches
        // the callback.
        bool spent = playerData.SpendAdCoins(spendingAdCoinsAmount);
        if (spent)
        {
            // watch done
            if (onClosedCallback != null)
            {
                onClosedCallback(true);
            }
        }
        else
        {
            // fail to watch this ads
            if (onClosedCallback != null)
            {
                onClosedCallback(false);
            }
        }
    }

    public void CancelSpending() // for button
    {
        spendPopup.SetActive(false);

        // fail to watch this ads
        if (onClosedCallback != null)
        {
            onClosedCallback(false);
        }
    }

    public void BuyMoreAdCoin_1() // for button
    {
        AdCoinPurchaser.BuyAdsCoin_1();
    }

    public void BuyMoreAdCoin_2() // for button
    {
        AdCoinPurchaser.BuyAdsCoin_2();
    }

    public void BuyMoreAdCoin_3() // for button
    {
        AdCoinPurchaser.BuyAdsCoin_3();
    }

    public void Add_1_AdCoin() // for button
    {
        Entry.Instance.playerDataObject.Data.AddAdCoins(1);
    }



    private void ShowSpendPopup(FMod.RewardedAdsClosedCallback onClosedCallback)
    {
        // Stored so the spend or cancel button can report the result after the popup closes.
        this.onClosedCallback = onClosedCallback;

        currentAdCoinPrompt.SetText(playerData.AdCoins.ToString());
        spendingPrompt.SetText(spendingAdCoinsAmount.ToString());

        spendPopup.SetActive(true);
    }

    private void ShowBuyMorePopup(int amount)
    {
        costPrompt.SetText(amount.ToString());
        buyMorePopup.SetActive(true);
    }
}
