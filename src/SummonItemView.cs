/*
 * Scroller cell for one stickman in the summon list, showing its thumbnail, name, summon cost and
 * status prompts. SetStickmanInfo binds the cell and draws it. While enabled after binding, the
 * cell redraws whenever the next stickman changes or a new stickman is born. TrySummon charges the
 * remaining ad-coin cost through the reward flow, or summons at once if nothing remains. Summoning
 * records the amount spent and marks this stickman as next.
 */
using BS;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class SummonItemView : EnhancedScrollerCellView
{
    private const string UnavailableName = "???";

    [SerializeField]
    private Image thumbnailImage;
    [SerializeField]
    private Material unavailableThumbnailMaterial;

    [Space]
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Color availableNameColor;
    [SerializeField]
    private Color unavailableNameColor;

    [Space]
    [SerializeField]
    private GameObject summonButton;

    [SerializeField]
    private Text summonCostText;

    [Space]
    [SerializeField]
    private GameObject summonedPrompt;
    [SerializeField]
    private GameObject unavailablePrompt;
    [SerializeField]
    private GameObject infoButton;
    [SerializeField]
    private GameObject currentPrompt;
    [SerializeField]
    private GameObject unsummonablePrompt;

    private StickmanInfo stickmanInfo;

    /// <summary>
    /// Becomes true on the first SetStickmanInfo. Until then OnEnable neither draws nor subscribes,
    /// because there is no stickman to draw.
    /// </summary>
    private bool set;

    public void OnEnable()
    {
        if (set)
        {
            UpdateDynamicView();

            // Subscribed only on an enable after binding. OnDisable unsubscribes either way, and
            // removing a handler that was never added does nothing.
            PlayerData.OnNextStickmanChanged += PlayerData_OnNextStickmanChanged;
            StickmanManager.OnNewStickmanBorn += StickmanManager_OnNewStickmanBorn;
        }
    }

    public void OnDisable()
    {
        PlayerData.OnNextStickmanChanged -= PlayerData_OnNextStickmanChanged;
        StickmanManager.OnNewStickmanBorn -= StickmanManager_OnNewStickmanBorn;
    }

    private void PlayerData_OnNextStickmanChanged()
    {
        UpdateDynamicView();
    }

    private void StickmanManager_OnNewStickmanBorn()
    {
        UpdateDynamicView();
    }

    public void SetStickmanInfo(StickmanInfo stickmanInfo)
    {
        set = true;

        this.stickmanInfo = stickmanInfo;
        UpdateView();
        UpdateDynamicView();
    }

    public void TrySummon()
    {
        int cost = GetEffectiveSummonCost();
        // A positive cost goes through the ad-coin reward flow and summons only if that succeeds;
        // a zero cost summons directly.
        if (cost > 0)
        {
            Entry.Instance.adCoinReward.Show(cost,
                (bool isSuccessful) =>
                {
                    if (isSuccessful)
                    {
                        Summon();
                    }
                });
        }
        else
        {
            Summon();
        }
    }

    public void ShowInfoPopup()
    {
        Entry.Instance.infoPopup.Show(stickmanInfo.name, stickmanInfo.description, stickmanInfo.thumbnail);
    }

    private void Summon()
    {
        var summonCost = GetEffectiveSummonCost();

        var playerData = Entry.Instance.playerDataObject.Data;
        // Adds the amount actually paid to a running total shared by all cells, which lowers every
        // stickman's remaining cost. Example: with prices 10 and 25 and nothing spent, summoning
        // the first adds 10, so the second then costs 15.
        playerData.AdCoinsSpentOnSummoning += summonCost;
        playerData.NextStickmanId = stickmanInfo.Id;

        MyAnalytics.LogSummonStickman(stickmanInfo.Id);
    }

    private void UpdateView()
    {
        thumbnailImage.sprite = stickmanInfo.thumbnail;
    }

    private void UpdateDynamicView()
    {
        var playerData = Entry.Instance.playerDataObject.Data;
        // A stickman is available once the player has encountered it. Summoning is allowed only
        // after more than one stickman has been encountered.
        bool isAvailable = playerData.DidEncounterStickman(stickmanInfo.Id);
        bool isCalled = playerData.NextStickmanId == stickmanInfo.Id;
        bool isCurrent = Entry.Instance.stickmanMan.CurrentStickmanInfo.Id == stickmanInfo.Id;
        bool isSummonable = playerData.EncounteredStickmansCount > 1;
        UpdateDynamicView(isAvailable, isCalled, isCurrent, isSummonable);
    }

    private void UpdateDynamicView(bool isAvailable, bool isCalled, bool isCurrent, bool isSummonable)
    {
        currentPrompt.SetActiveExtend(isCurrent);

        // Stickmen not yet encountered are masked with the special material and the placeholder
        // name. All controls are hidden except the unavailable prompt and the current marker set
        // above.
        if (!isAvailable)
        {
            thumbnailImage.material = unavailableThumbnailMaterial;
            nameText.text = UnavailableName;

            summonButton.SetActiveExtend(false);
            summonedPrompt.SetActiveExtend(false);
            unavailablePrompt.SetActiveExtend(true);
            infoButton.SetActiveExtend(false);
            unsummonablePrompt.SetActiveExtend(false);
        }
        else
        {
            thumbnailImage.material = null;
            nameText.text = stickmanInfo.name;

            // The summon button appears only when summoning is allowed and this stickman is not
            // already next. The cost label is updated even while the button is hidden.
            summonButton.SetActiveExtend(!isCalled && isSummonable);
            summonedPrompt.SetActiveExtend(isCalled);
            summonCostText.text = GetEffectiveSummonCost().ToString();

            unavailablePrompt.SetActiveExtend(false);
            infoButton.SetActiveExtend(true);

            // The unsummonable prompt is shown only for a stickman that has been encountered.
            unsummonablePrompt.SetActiveExtend(!isSummonable);
        }
    }

    /// <summary>
    /// The remaining cost is this stickman's price minus everything spent on summoning so far,
    /// never below zero. Example: a price of 10 with 4 spent gives 6, and with 12 spent it gives 0.
    /// </summary>
    private int GetEffectiveSummonCost()
    {
        int effectiveAdCoinsSpent = Entry.Instance.playerDataObject.Data.AdCoinsSpentOnSummoning;

        if (stickmanInfo.SummonCost > effectiveAdCoinsSpent)
        {
            return stickmanInfo.SummonCost - effectiveAdCoinsSpent;
        }
        else
        {
            return 0;
        }
    }
}
