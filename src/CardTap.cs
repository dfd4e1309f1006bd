/*
 * Drives one scroller cell for the tap weapon: it shows the level, the tap value and the cost of
 * the next upgrade, and decides which of three buttons is visible: free multiplier, free upgrade
 * or paid upgrade. The cost and level count come from UpgradeMultiplierHelper and are cached in
 * two fields that UpgradeTap later spends, so GetUpgradeStatus must run before they are used.
 * PlayerData events are wired for the cell's whole lifetime, reset events only while it is
 * enabled, and Update re-checks the button state every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using UnityEngine.Events;
using TELRANOR;

public class CardTap : EnhancedScrollerCellView
{
    [SerializeField] Text titleText;
    [SerializeField] Text levelText;
    [SerializeField] Text coinsValueText;
    [SerializeField] Text costText;
    [SerializeField] Button upgradeButton;
    [SerializeField] GameObject freeMultiplierButton;
    [SerializeField] WeaponRankView weaponRankView;

    [Header("Free Upgrade")]

    [SerializeField] GameObject freeUpgradeButton;
    [SerializeField] FormatedText freeUpgradeText;
    [SerializeField] Text freeUpgradeNormalCost;
    [SerializeField] FormatedText freeUpgradeLeftText;

    [Header("Events")]
    [SerializeField] UnityEvent onStartNewCycle;

    /// <summary>
    /// Cached by GetUpgradeStatus: the coin price and the number of levels that the next paid
    /// upgrade buys under the current multiplier. UpgradeTap spends exactly these values.
    /// </summary>
    double currentUpgradeCost;
    long currentUpgradeLevelsCount;

    /// <summary>
    /// Set in OnEnable, so methods running after the first enable can read it.
    /// </summary>
    PlayerData playerData;

    public void Awake()
    {
        // The free-upgrade label shows the fixed number of levels a free upgrade grants, read once
        // from the balance data.
        freeUpgradeText.SetText(Entry.Instance.gameBalance.freeUpgradeLevelCount.ToString());

        // These static events hold this cell until it is destroyed.
        PlayerData.OnUpgradeMultiplierChanged += PlayerData_OnUpgradeMultiplierChanged;
        PlayerData.OnFreeUpgradeChanged += PlayerData_OnFreeUpgradeChanged;
        PlayerData.OnPresCoinsChanged += PlayerData_OnPresCoinsChanged;
    }

    public void OnDestroy()
    {
        PlayerData.OnUpgradeMultiplierChanged -= PlayerData_OnUpgradeMultiplierChanged;
        PlayerData.OnFreeUpgradeChanged -= PlayerData_OnFreeUpgradeChanged;
        PlayerData.OnPresCoinsChanged -= PlayerData_OnPresCoinsChanged;
    }

    private void PlayerData_OnPresCoinsChanged()
    {
        UpdateInfo(false);
        UpdateUpgradeButtonAvailability();
    }

    public void StartNewCycle()
    {
        if(onStartNewCycle != null)
        {
            onStartNewCycle.Invoke();
        }
    }

    public void DoubleDamage()
    {
        // Doubles the tap value, then refreshes the view at once instead of waiting for the next
        // Update.
        playerData.MultiplyTap(2d);
        UpdateInfo(false);
        UpdateUpgradeButtonAvailability();
    }

    public void X10Damage()
    {
        playerData.MultiplyTap(10d);
        UpdateInfo(false);
        UpdateUpgradeButtonAvailability();
    }

    private void PlayerData_OnFreeUpgradeChanged()
    {
        UpdateFreeUpgradeButton();
    }

    private void PlayerData_OnUpgradeMultiplierChanged(UpgradeMultiplier upgradeMultiplier)
    {
        // A multiplier change alters both the price and the level count, so both are recomputed
        // before the cost texts are rewritten.
        GetUpgradeStatus();
        SetNormalCostText();
    }



    private void OnEnable()
    {
        playerData = Entry.Instance.playerDataObject.Data;
        UpdateInfo(true);
        UpdateUpgradeButtonAvailability();
        // After a reset, the view and the buttons are rebuilt with the rank animation silenced.
        Resetter.OnAfterReset += Resetter_OnAfterReset;
    }

    public void OnDisable()
    {
        Resetter.OnAfterReset -= Resetter_OnAfterReset;
    }

    private void Resetter_OnAfterReset()
    {
        UpdateInfo(true);
        UpdateUpgradeButtonAvailability();
    }

    /// <summary>
    /// silentRank is passed on to WeaponRankView.SetLevel; OnEnable and the reset handler pass
    /// true, and player actions pass false.
    /// </summary>
    private void UpdateInfo(bool silentRank)
    {
        GetUpgradeStatus();

        levelText.text = string.Format("Lvl {0}", playerData.TapLevel);

        coinsValueText.text = BigNumberStringUnited.ToLargeNumberString(playerData.TapValue);

        SetNormalCostText();
        weaponRankView.SetLevel(playerData.TapLevel, silentRank);
    }

    private void UpdateUpgradeButtonAvailability()
    {
        // Priority: a pending free multiplier hides both upgrade buttons; otherwise a free upgrade
        // replaces the paid one. Only the paid button's interactable state depends on coins, e.g.
        // a cost of 150 with 100 coins leaves it visible but disabled.
        if (playerData.FreeMultiplerCount > 0)
        {
            freeUpgradeButton.gameObject.SetActiveExtend(false);
            upgradeButton.gameObject.SetActiveExtend(false);
            freeMultiplierButton.gameObject.SetActiveExtend(true);
        }
        else
        {
            freeMultiplierButton.gameObject.SetActiveExtend(false);

            // UpdateFreeUpgradeButton also sets whether the paid button is visible, and returns
            // whether the free button is shown.
            if (!UpdateFreeUpgradeButton())
            {
                upgradeButton.interactable = currentUpgradeCost <= playerData.Coins;
            }
        }
    }

    private void Update()
    {
        // Only in Max mode are the cost and level count recomputed every frame; in the other modes
        // they change only through the handlers above.
        if (playerData.UpgradeMultiplier == UpgradeMultiplier.Max)
        {
            GetUpgradeStatus();
            SetNormalCostText();
        }

        UpdateUpgradeButtonAvailability();

        if (playerData.IsUnlockedMasterWeapon)
        {
            titleText.text = "Super Tap";
        }
    }

    public void UpgradeTap()
    {
        // The levels are added only if the coins were actually spent, but the view refresh and the
        // analytics event run either way.
        if (playerData.SpendCoins(currentUpgradeCost))
        {
            playerData.UpgradeTap(currentUpgradeLevelsCount);
        }

        UpdateInfo(false);
        UpdateUpgradeButtonAvailability();

        FMod.Analytics.LogEvent("UpgradeTap", 1f, null);
    }

    bool UpdateFreeUpgradeButton()
    {
        if (!playerData.HasFreeUpgrade)
        {
            freeUpgradeButton.SetActiveExtend(false);
            upgradeButton.gameObject.SetActiveExtend(true);
            return false;
        }
        else
        {
            freeUpgradeButton.SetActiveExtend(true);
            upgradeButton.gameObject.SetActiveExtend(false);

            // Shows how many free upgrades remain.
            freeUpgradeLeftText.SetText(playerData.FreeUpgradesCount.ToString());

            return true;
        }
    }

    private void GetUpgradeStatus()
    {
        // Returns the price and writes the level count through the out parameter, for the current
        // tap level and multiplier.
        currentUpgradeCost = UpgradeMultiplierHelper.GetTapUpgradeCost(playerData.TapLevel, out currentUpgradeLevelsCount, playerData.UpgradeMultiplier);
    }

    void SetNormalCostText()
    {
        costText.text = BigNumberStringUnited.ToLargeNumberString(currentUpgradeCost);
        // The free-upgrade button also shows the normal price, so both texts carry the same value.
        freeUpgradeNormalCost.text = BigNumberStringUnited.ToLargeNumberString(currentUpgradeCost);
    }



    public void FreeUpgrade()
    {
        // A free upgrade grants the balance's fixed level count regardless of the multiplier, and
        // uses up one free upgrade.
        playerData.UpgradeTap(Entry.Instance.gameBalance.freeUpgradeLevelCount);
        playerData.FreeUpgradesCount--;
        UpdateInfo(false);
        UpdateUpgradeButtonAvailability();

        MyAnalytics.LogUseFreeUpgrade();
    }

    public void ApplyMultiplier()
    {
        // Multiplies the tap value by the balance factor and uses up one free multiplier; once the
        // count reaches 0, the next availability check brings the upgrade buttons back.
        playerData.MultiplyTap(Entry.Instance.gameBalance.freeMultiplierFactor);
        playerData.FreeMultiplerCount--;
        UpdateInfo(false);
        UpdateUpgradeButtonAvailability();
    }
}
