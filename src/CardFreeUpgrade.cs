/*
 * Shows how many unused free upgrades the player has, as a count over the balance limit, and shows
 * either a use button or a watch-ads button. Player data and the limit are read once in Awake.
 * While the card is enabled, the view refreshes on each unused-free-upgrade change. After a game
 * reset the card is re-enabled, so OnEnable checks again whether it should be shown.
 */
using FENRADEX.Core;
using UnityEngine;
using UnityEngine.UI;

public class CardFreeUpgrade : MonoBehaviour
{
    [SerializeField] Text countText;
    [SerializeField] GameObject useButton, watchAdsButton;

    PlayerData playerData;
    int maxUnusedFreeUpgrades;

    public void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;

        GameBalance gameBalance = Entry.Instance.gameBalance;

        maxUnusedFreeUpgrades = gameBalance.maxUnusedFreeUpgrades;

        // Subscribed in Awake and removed in OnDestroy, so a disabled card still hears resets and
        // can turn itself back on.
        Resetter.OnAfterReset += Resetter_OnAfterReset;
    }

    public void OnDestroy()
    {
        Resetter.OnAfterReset -= Resetter_OnAfterReset;
    }

    private void Resetter_OnAfterReset()
    {
        gameObject.SetActive(true);
    }

    private void OnEnable()
    {
        // Once the master weapon is unlocked, the card hides itself and does not subscribe to
        // upgrade changes.
        if (playerData.IsUnlockedMasterWeapon)
        {
            gameObject.SetActive(false);
            return;
        }

        UpdateView();

        PlayerData.OnUnusedFreeUpgradeChanged += PlayerData_OnUnusedFreeUpgradeChanged;
    }

    private void OnDisable()
    {
        PlayerData.OnUnusedFreeUpgradeChanged -= PlayerData_OnUnusedFreeUpgradeChanged;
    }

    private void PlayerData_OnUnusedFreeUpgradeChanged()
    {
        UpdateView();
    }

    public void UpdateView()
    {
        int unusedFreeUpgradesCount = playerData.UnusedFreeUpgradesCount;

        countText.text = unusedFreeUpgradesCount + "/" + maxUnusedFreeUpgrades;

        // With 2 unused and a limit of 5 the text reads 2/5 and the use button shows; at 0 only
        // the watch-ads button shows.
        if(unusedFreeUpgradesCount > 0)
        {
            useButton.SetActive(true);
            watchAdsButton.SetActive(false);
        }
        else
        {
            useButton.SetActive(false);
            watchAdsButton.SetActive(true);
        }
    }

    // for button's click
    public void Use()
    {
        playerData.UseUnusedFreeUpgrade(1);
    }

    // for button's click
    public void AddFreeUpgrade()
    {
        // Each click adds two unused free upgrades, while Use consumes one.
        playerData.AddUnusedFreeUpgrade(2, false);
        MyAnalytics.LogAddFreeUpgrade();
    }
}
