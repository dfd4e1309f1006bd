/*
 * A scroller cell that shows one ball's state from player data and runs its purchases: unlock,
 * paid upgrade, free upgrade, free multiplier and fixed damage multipliers. Refresh loads player
 * data, and UpdateInfo then sets the locked or unlocked look and caches the costs.
 * UpdateUpgradeButtonAvailability, run every frame from Update, picks which action button is shown
 * and whether it is interactable. Each action changes player data and then calls those two methods
 * in that order. Since playerData is assigned only in Refresh, Refresh must run before Update or
 * any handler.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CardBall : EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
{
    #region variables
    [Header("Colors")]
    [SerializeField]
    private Color lockedTextColor = Color.gray;
    [SerializeField]
    private Color unlockedTextColor = Color.white;
    [SerializeField]
    private Color lockedBallImageColor = Color.gray;
    [SerializeField]
    private Color lockedBlackCircleColor = Color.gray;

    [SerializeField] private int ballId;
    [SerializeField] private Text levelText;
    [SerializeField] private Graphic blackcirlce;
    [SerializeField] private Text coinsValueText;
    [SerializeField] private Text upgradeCostText;
    [SerializeField] private Text unlockCostText;
    [SerializeField] private Button upgradeButton;
    [SerializeField] private Button unlockButton;
    [SerializeField] private GameObject freeMultiplierButton;

    [SerializeField] Text titleText;
    [SerializeField] Image ballImage;
    [SerializeField] private Image unlockEffectImage;

    [SerializeField] private GameObject onButton;
    [SerializeField] private GameObject offButton;
    [SerializeField] private GameObject killNowButton;

    [SerializeField] WeaponRankView weaponRankView;

    [SerializeField] private BallCorruptionController ballCorruptionController;

    [Header("Lock Pad"), SerializeField] GameObject lockPad;
    [SerializeField] Image ballLockedIcon;

    // Old cards
    [Space, SerializeField] GameObject unavailablePrompt;
    /// <summary>
    /// A card whose BallId is at least this index shows the unavailable prompt; for example, with
    /// 10, balls 10 and above show it.
    /// </summary>
    [SerializeField] int unavailableStartIndex;

    // FREE UPGRADE
    [SerializeField] private GameObject freeUpgradeButton;
    [SerializeField] private TELRANOR.FormatedText freeUpgradeText;
    /// <summary>
    /// Number of levels that one free upgrade adds; TryInit also shows this number on the free
    /// upgrade button.
    /// </summary>
    [Header("Free Upgrade"), SerializeField] private int freeUpgradeLevelsCount = 5;
    [SerializeField] private Text freeUpgradeNormalCost;
    [SerializeField] TELRANOR.FormatedText freeUpgradeLeftText;

    [Header("Events")]
    [SerializeField] UnityEvent onStartNewCycle;
    [SerializeField] UnityEvent onUnlocked;
    #endregion
    #region properties
    public Text TitleText { get => titleText; set => titleText = value; }
    public int BallId { get => ballId; set => ballId = value; }
    public Image BallLockedIcon => ballLockedIcon;
    /// <summary>
    /// Sets one sprite on both the ball image and the unlock effect image so the two always match.
    /// </summary>
    public Sprite BallSprite
    {
        set
        {
            ballImage.sprite = value;
            unlockEffectImage.sprite = value;
        }
    }

    #endregion

    #region Private Fields
    private PlayerData playerData;

    /// <summary>
    /// Cost and level count of the next paid upgrade under the current multiplier; GetUpgradeStatus
    /// fills them and UpgradeBall spends them.
    /// </summary>
    private double currentUpgradeCost;
    private long currentUpgradeLevelsCount;
    /// <summary>
    /// Set only while the ball is locked, in UpdateInfo.
    /// </summary>
    private double unlockCost;

    /// <summary>
    /// True when the ball level is zero or more; a negative level means locked.
    /// </summary>
    private bool isUnlocked;
    #endregion
    #region Unity callbacks

    /// <summary>
    /// Hides the toggles, kill button and prompt until later refreshes decide what to show.
    /// </summary>
    public void Awake()
    {
        killNowButton.SetActiveExtend(false);
        onButton.SetActiveExtend(false);
        offButton.SetActiveExtend(false);

        unavailablePrompt.SetActiveExtend(false);

        // Subscribed in Awake and removed in OnDestroy.
        Resetter.OnAfterReset += Resetter_OnAfterReset;
    }

    public void OnDestroy()
    {
        Resetter.OnAfterReset -= Resetter_OnAfterReset;
        // Removing handlers that TryInit never added has no effect on a C# event, so this is fine
        // for cells that were never initialized.
        PlayerData.OnUpgradeMultiplierChanged -= PlayerData_OnUpgradeMultiplierChanged;
        PlayerData.OnFreeUpgradeChanged -= PlayerData_OnFreeUpgradeChanged;
        PlayerData.OnPresCoinsChanged -= PlayerData_OnPresCoinsChanged;
    }
    #endregion

    #region Public Methods

    public void DoubleDamage()
    {
        // Doubles the ball through player data, then redraws the card with a non-silent update.
        playerData.MultiplyBall(BallId, 2);

        UpdateInfo(false);
        UpdateUpgradeButtonAvailability();
    }

    public void X10Damage()
    {
        playerData.MultiplyBall(BallId, 10);

        UpdateInfo(false);
        UpdateUpgradeButtonAvailability();
    }

    public void StartNewCycle()
    {
        onStartNewCycle?.Invoke();
    }

    /// <summary>
    /// A reset triggers a silent refresh, which also re-binds the corruption controller to this
    /// ball.
    /// </summary>
    private void Resetter_OnAfterReset()
    {
        Refresh(true);
    }

    bool inited = false;
    /// <summary>
    /// Static PlayerData events are subscribed once per cell and removed in OnDestroy.
    /// </summary>
    public void TryInit()
    {
        if (inited) return;

        // The free upgrade label is set only once here, from the serialized level count.
        freeUpgradeText.SetText(freeUpgradeLevelsCount.ToString());

        PlayerData.OnUpgradeMultiplierChanged += PlayerData_OnUpgradeMultiplierChanged;
        PlayerData.OnFreeUpgradeChanged += PlayerData_OnFreeUpgradeChanged;
        PlayerData.OnPresCoinsChanged += PlayerData_OnPresCoinsChanged;

        inited = true;
    }

    private void PlayerData_OnPresCoinsChanged()
    {
        UpdateInfo(false);
        UpdateUpgradeButtonAvailability();
    }

    private void PlayerData_OnFreeUpgradeChanged()
    {
        UpdateFreeUpgradeButton();
    }

    /// <summary>
    /// A multiplier change recomputes only the cost and level count for the current level and the
    /// cost label; the rest of the card stays as it is.
    /// </summary>
    private void PlayerData_OnUpgradeMultiplierChanged(UpgradeMultiplier upgradeMultiplier)
    {
        var ballLevel = playerData.GetBallLevel(BallId);

        GetUpgradeStatus(ballLevel);

        SetNormalCostText();
    }

    public void Refresh(bool silent)
    {
        killNowButton.SetActiveExtend(false);
        onButton.SetActiveExtend(false);
        offButton.SetActiveExtend(false);

        unavailablePrompt.SetActiveExtend(false);

        playerData = Entry.Instance.playerDataObject.Data;
        UpdateInfo(silent);
        UpdateUpgradeButtonAvailability();

        UpdateUnavailablePrompt();

        // Only silent refreshes re-bind the corruption controller to this ball.
        if (silent)
        {
            ballCorruptionController.SetBallId(BallId);
        }
    }

    void UpdateInfo(bool silent)
    {
        var ballLevel = playerData.GetBallLevel(BallId);
        isUnlocked = ballLevel >= 0;

        if (isUnlocked)
        {
            GetUpgradeStatus(ballLevel);

            SetNormalCostText();

            // The unlocked look uses fixed white and black rather than serialized colors.
            ballImage.color = Color.white;
            blackcirlce.color = Color.black;

            levelText.gameObject.SetActiveExtend(true);

            coinsValueText.color = unlockedTextColor;
            titleText.color = unlockedTextColor;

            unlockButton.gameObject.SetActiveExtend(false);
            upgradeButton.gameObject.SetActiveExtend(true);

            lockPad.SetActiveExtend(false);

            levelText.text = $"Lvl {BigNumberStringUnited.ToLargeNumberString(ballLevel)}";

            if (!IsMaster())
            {
                coinsValueText.text = BigNumberStringUnited.ToLargeNumberString(Entry.Instance.gameBalance.GetBallCoinsValue(BallId, ballLevel));
            }
            else
            {
                coinsValueText.text = "∞";
            }
            weaponRankView.SetLevel(ballLevel, silent);
        }
        else
        {
            unlockCost = Entry.Instance.gameBalance.GetBallUnlockCost(BallId);

            ballImage.color = lockedBallImageColor;
            blackcirlce.color = lockedBlackCircleColor;

            levelText.gameObject.SetActiveExtend(false);

            coinsValueText.color = lockedTextColor;
            titleText.color = lockedTextColor;

            unlockButton.gameObject.SetActiveExtend(true);
            upgradeButton.gameObject.SetActiveExtend(false);

            // Locked cards hide both free buttons as well as the upgrade button.
            freeUpgradeButton.SetActiveExtend(false);
            freeMultiplierButton.SetActiveExtend(false);

            lockPad.SetActiveExtend(true);

            if (!IsMaster())
            {
                // A locked card previews the coin value at level 0.
                coinsValueText.text = BigNumberStringUnited.ToLargeNumberString(Entry.Instance.gameBalance.GetBallCoinsValue(BallId, 0));
            }
            else
            {
                coinsValueText.text = "∞";
            }
            unlockCostText.text = BigNumberStringUnited.ToLargeNumberString(unlockCost);
        }
    }

    /// <summary>
    /// Returns true when the free upgrade button has replaced the paid one, so the caller knows
    /// whether to show the paid upgrade button.
    /// </summary>
    private bool UpdateFreeUpgradeButton()
    {
        if (!isUnlocked || !playerData.HasFreeUpgrade)
        {
            freeUpgradeButton.SetActiveExtend(false);
            return false;
        }
        freeUpgradeButton.SetActiveExtend(true);
        upgradeButton.gameObject.SetActiveExtend(false);

        freeUpgradeLeftText.SetNumber(playerData.FreeUpgradesCount, () =>
        {
            return playerData.FreeUpgradesCount.ToString();
        });
        return true;
    }

    void GetUpgradeStatus(long ballLevel)
    {
        // Returns the coin cost and writes, through out, how many levels that cost buys under the
        // selected multiplier.
        currentUpgradeCost = UpgradeMultiplierHelper.GetBallUpgradeCost(BallId, ballLevel, out currentUpgradeLevelsCount, playerData.UpgradeMultiplier);
    }

    /// <summary>
    /// Button priority: the master weapon hides the purchase buttons. Otherwise, for an unlocked
    /// ball, a pending free multiplier beats a free upgrade, which beats the paid upgrade. A locked
    /// ball only updates its unlock button.
    /// </summary>
    void UpdateUpgradeButtonAvailability()
    {
        if (playerData.IsUnlockedMasterWeapon)
        {
            upgradeButton.gameObject.SetActiveExtend(false);
            unlockButton.gameObject.SetActiveExtend(false);
            upgradeButton.gameObject.SetActiveExtend(false);

            freeUpgradeButton.SetActiveExtend(false);

            // The on/off and kill buttons are refreshed only in this branch; otherwise they stay
            // hidden as Awake and Refresh left them.
            UpdateEnableButtons();
        }
        else if (isUnlocked)
        {
            if (playerData.FreeMultiplerCount > 0)
            {
                freeMultiplierButton.SetActiveExtend(true);
                freeUpgradeButton.SetActiveExtend(false);
                upgradeButton.gameObject.SetActiveExtend(false);
            }
            else
            {
                freeMultiplierButton.SetActiveExtend(false);

                // Check for max upgrade level
                if (playerData.UpgradeMultiplier == UpgradeMultiplier.Max)
                {
                    var ballLevel = playerData.GetBallLevel(BallId);

                    GetUpgradeStatus(ballLevel);

                    SetNormalCostText();
                }

                if (!UpdateFreeUpgradeButton())
                {
                    // Enabled only when coins cover the cost; for example, a cost of 150 with 120
                    // coins leaves it disabled.
                    upgradeButton.interactable = currentUpgradeCost <= playerData.Coins;

                    upgradeButton.gameObject.SetActiveExtend(true);
                }
            }
        }
        else
        {
            // Only the card whose BallId equals BallsCount can be unlocked, and only if coins
            // cover the cost; for example, with BallsCount 3, only ball 3 qualifies.
            unlockButton.interactable = playerData.BallsCount == BallId && unlockCost <= playerData.Coins;
        }
    }

    void SetNormalCostText()
    {
        upgradeCostText.text = BigNumberStringUnited.ToLargeNumberString(currentUpgradeCost);
    }

    void UpdateEnableButtons()
    {
        if (IsMaster())
        {
            onButton.SetActiveExtend(false);
            offButton.SetActiveExtend(false);

            killNowButton.SetActiveExtend(true);
        }
        else if (playerData.IsBallEnable(BallId))
        {
            onButton.SetActiveExtend(true);
            offButton.SetActiveExtend(false);
        }
        else
        {
            onButton.SetActiveExtend(false);
            offButton.SetActiveExtend(true);
        }
    }

    void UpdateUnavailablePrompt()
    {
        unavailablePrompt.SetActiveExtend(BallId >= unavailableStartIndex);
    }

    /// <summary>
    /// Runs every frame so that interactable states follow coin changes made anywhere.
    /// </summary>
    void Update()
    {
        UpdateUpgradeButtonAvailability();
    }

    public void UpgradeBall()
    {
        // Upgrades only if SpendCoins reports success, but the card is redrawn either way.
        if (playerData.SpendCoins(currentUpgradeCost))
        {
            playerData.UpgradeBall(BallId, currentUpgradeLevelsCount);
        }

        UpdateInfo(false);
        UpdateUpgradeButtonAvailability();
    }

    public void UnlockBall()
    {
        // All follow-up effects, including the reward, event and analytics, run only after a
        // successful spend.
        if (playerData.SpendCoins(unlockCost))
        {
            playerData.UnlockBall(BallId);

            UpdateInfo(false);
            UpdateUpgradeButtonAvailability();

            // Unlocking also grants one raw pres coin through the shared effect.
            Entry.Instance.addRawPresCoinsEffect.AddRawPresCoins(1);

            onUnlocked?.Invoke();

            MyAnalytics.LogUnlockBall(ballId);
        }

    }



    bool IsMaster()
    {
        return false;
    }

    public void SwitchState()
    {
        Entry.Instance.activeBallsManager.SwitchBallEnableState(BallId);
    }

    public void KillNow()
    {
        Entry.Instance.stickmanMan.KillNow();
    }

    public void FreeUpgrade()
    {
        // No availability check is made here; HasFreeUpgrade is checked only when the button is
        // shown.
        playerData.UpgradeBall(BallId, freeUpgradeLevelsCount);
        playerData.FreeUpgradesCount--;

        UpdateInfo(false);
        UpdateUpgradeButtonAvailability();

        MyAnalytics.LogUseFreeUpgrade();
    }

    public void ApplyMultiplier()
    {
        // Multiplies by the factor set in the balance data and uses up one free multiplier.
        playerData.MultiplyBall(BallId, Entry.Instance.gameBalance.freeMultiplierFactor);
        playerData.FreeMultiplerCount--;

        UpdateInfo(false);
        UpdateUpgradeButtonAvailability();
    }
    #endregion
}
