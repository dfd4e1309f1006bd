/*
 * Shows the player's hold level on a store button and sells the next level for ad coins. OnEnable
 * and each completed upgrade refresh the label, the button's interactable state and the locked or
 * unlocked event. A tap below the maximum level opens the ad-coin reward flow at the next level's
 * price, and only a completed flow raises the level by one.
 */
using TELRANOR;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class HoldStoreItemButtonController : MonoBehaviour
{
    /// <summary>
    /// Levels at or above 4 show MAXED and ignore taps, so holdPrices is read at index 4 at most.
    /// </summary>
    private const int MaxHoldLevel = 4;

    [SerializeField]
    private Text levelText;
    [SerializeField]
    private Button button;


    [Space]
    [SerializeField]
    private UnityEvent onLocked;
    [SerializeField]
    private UnityEvent onUnlocked;


    public void OnEnable()
    {
        UpdateLockState();
    }
    private void UpdateLockState()
    {
        {
            int holdLevel = Entry.Instance.playerDataObject.Data.HoldLevel;
            if (holdLevel >= MaxHoldLevel)
            {
                levelText.text = "MAXED";
                button.interactable = false;
            }
            else
            {
                levelText.text = $"Lvl {holdLevel}";
                button.interactable = true;
            }
        }

        // A negative hold level counts as locked.
        if (Entry.Instance.playerDataObject.Data.HoldLevel < 0)
        {
            onLocked?.Invoke();
        }
        else
        {
            onUnlocked?.Invoke();
        }
    }

    public void OnTapButton()
    {
        MyAnalytics.LogTapOnHoldStoreItem();

        int holdLevel = Entry.Instance.playerDataObject.Data.HoldLevel;
        if (holdLevel >= MaxHoldLevel)
        {
            return;
        }
        Upgrade(holdLevel);
    }
    private void Upgrade(int currentLevel)
    {
        // The price is for the level being bought: at level 2 this reads holdPrices[3].
        int price = Entry.Instance.gameBalance.holdPrices[currentLevel + 1];
        Entry.Instance.adCoinReward.Show(price, OnCompletedAdCoinReward);
    }
    private void OnCompletedAdCoinReward(bool isCompleted)
    {
        if (isCompleted)
        {
            Entry.Instance.playerDataObject.Data.UpgradeHoldLevel(1);
            UpdateLockState();

            MyAnalytics.LogUpgradeHold();
        }
    }
}
