/*
 * A reward popup that shows an ad-coin amount and a description, credits the coins when it is
 * closed, and then runs an optional callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RewardAdCoinPopup : MonoBehaviour
{
    [SerializeField]
    private Text amountText = null;

    [SerializeField]
    private Text descriptionText = null;

    private int amount;
    private Action closeCallback;

    public void Show(int amount, string description, Action closeCallback = null)
    {
        this.closeCallback = closeCallback;
        amountText.text = "+" + amount;
        descriptionText.text = description;
        this.amount = amount;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The popup is hidden before the coins are credited, and the callback runs last, after the
    /// credit.
    /// </summary>
    public void CloseAndGetIt()
    {
        this.gameObject.SetActive(false);
        this.GetIt();

        if (this.closeCallback != null)
        {
            this.closeCallback();
        }
    }

    public void GetIt()
    {
        Entry.Instance.playerDataObject.Data.AddAdCoins(amount);
        // The amount is cleared after crediting, so a second call adds 0 coins.
        amount = 0;
    }
}
