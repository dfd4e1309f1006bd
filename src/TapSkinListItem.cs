/*
 * One row of the tap skin list. It shows a skin's icon and name and toggles the unlock, use and
 * active controls from player data. Unlocking goes through an ad-coin reward. When the reward
 * completes, the row unlocks the skin, selects it and refreshes itself. Each row subscribes once
 * to the skin-change event, on its first assignment, so its controls update when the current skin
 * changes.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class TapSkinListItem : EnhancedScrollerCellView
{
    [Header("TapSkinListItem")]
    [SerializeField]
    private Image skinIcon;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private GameObject unlockButton;
    [SerializeField]
    private GameObject useButton;
    [SerializeField]
    private GameObject activePrompt;

    private int skinId;
    private TapSkinInfo skinInfo;
    private bool inited;
    /// <summary>
    /// Guards the change handler until a skin has been assigned, so an unassigned row never
    /// refreshes for the default skin id 0.
    /// </summary>
    private bool setSkinId;

    public void SetSkinId(int id)
    {
        TryInit();

        skinId = id;
        skinInfo = Entry.Instance.tapSkinsSetting.GetSkin(id);

        setSkinId = true;

        skinIcon.sprite = skinInfo.icon;
        skinIcon.color = skinInfo.iconColor;
        nameText.text = skinInfo.name;

        UpdateDynamicView();
    }

    private void TryInit()
    {
        if (inited)
        {
            return;
        }

        // Subscribed on the first assignment rather than in Awake.
        PlayerData.OnCurrentTapSkinIdChanged += PlayerData_OnCurrentTapSkinIdChanged;

        inited = true;
    }

    private void PlayerData_OnCurrentTapSkinIdChanged(int currentSkinId)
    {
        if (!setSkinId)
        {
            return;
        }

        UpdateDynamicView();
    }

    public void UpdateDynamicView()
    {
        PlayerData data = Entry.Instance.playerDataObject.Data;

        // Three outcomes: a locked skin shows only unlock, the current unlocked skin shows only
        // the active prompt, and any other unlocked skin shows only use.
        if (data.IsTapSkinUnlocked(skinId))
        {
            unlockButton.SetActiveExtend(false);

            if (data.CurrentTapSkinId == skinId)
            {
                activePrompt.SetActiveExtend(true);
                useButton.SetActiveExtend(false);
            }
            else
            {
                activePrompt.SetActiveExtend(false);
                useButton.SetActiveExtend(true);
            }
        }
        else
        {
            unlockButton.SetActiveExtend(true);
            activePrompt.SetActiveExtend(false);
            useButton.SetActiveExtend(false);
        }
    }

    public void TryUnlock()
    {
        // Passes the skin's cost to the reward and gets FinishAdCoinReward back with the outcome.
        Entry.Instance.adCoinReward.Show(skinInfo.cost, FinishAdCoinReward);
    }

    public void Use()
    {
        Entry.Instance.playerDataObject.Data.CurrentTapSkinId = skinId;

        MyAnalytics.LogUseTapSkin(skinId);
    }

    private void FinishAdCoinReward(bool isCompleted)
    {
        // Unlocks only after a completed reward; any other result leaves the row unchanged.
        if (isCompleted)
        {
            Unlock();
        }
    }

    private void Unlock()
    {
        Entry.Instance.playerDataObject.Data.UnlockTapSkin(skinId);
        Use();
        UpdateDynamicView();

        MyAnalytics.LogUnlockTapSkin(skinId);
    }
}
