/*
 * Keeps the level milestones that unlock features and works out the next one the player should aim
 * for. Each serialized item gets a getter that reads its level live from game balance or the ad
 * controller, so the values can change after remote settings arrive. UpdateList runs on init, on
 * each remote settings update and on each level-up. It sorts the items by level, links each to the
 * one before it, picks the next target and raises OnUpdatedList so the displayers refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TELRANOR;
using System;

public class TargetLevel : MonoBehaviour
{
    public int CurrentTargetLevel { get; private set; }
    public bool IsInRange { get { return isInRange; } private set { isInRange = value; } }

    public delegate int TargetLevelGetter();
    /// <summary>
    /// Starts with an empty handler so it can be raised with no subscribers without a null check.
    /// </summary>
    public static event Action OnUpdatedList = () => { };

    [System.Serializable]
    public class TargetLevelItem
    {
        public string title;
        public string description;
        /// <summary>
        /// The level is not stored: each read calls the getter, so it reflects current settings.
        /// Reading it before SetTargetLevelGetter calls a null delegate and throws.
        /// </summary>
        public int Level { get { return targetLevelGetter(); } }

        [System.NonSerialized]
        private TargetLevelGetter targetLevelGetter;
        /// <summary>
        /// The previous item in sorted order, or null for the first one; displayers use it as the
        /// start of the progress bar.
        /// </summary>
        [System.NonSerialized]
        public TargetLevelItem lastItem;

        public TargetLevelItem SetTargetLevelGetter(TargetLevelGetter targetLevelGetter)
        {
            this.targetLevelGetter = targetLevelGetter;
            return this;
        }
    }

    [Space]
    [SerializeField]
    private TargetLevelItem levelItem_NoLevelUpAds;
    [SerializeField]
    private TargetLevelItem levelItem_FreeUpgrades;
    [SerializeField]
    private TargetLevelItem levelItem_FreeMultiplier;
    [SerializeField]
    private TargetLevelItem levelItem_FreeAdCoins;
    [SerializeField]
    private TargetLevelItem levelItem_TrialAdCoin;
    /// <summary>
    /// Added to the player's level when every milestone has already been passed.
    /// </summary>
    [SerializeField]
    private int outOfRangeLevelIncrement = 5;
    [System.NonSerialized]
    public List<TargetLevelItem> targetLevelItems;

    private bool inited;
    private bool isInRange;
    private GameBalance gameBalance;

    public void Awake()
    {
        TryInit();
    }

    public void OnDestroy()
    {
        RemoteSettings.Updated -= RemoteSettings_Updated;
        PlayerData.OnPlayerLeveledUp -= PlayerData_OnPlayerLeveledUp;
    }

    private void TryInit()
    {
        // Guards against building the list and subscribing to the events twice.
        if (inited)
        {
            return;
        }

        gameBalance = Entry.Instance.gameBalance;

        InitList();
        UpdateList();

        RemoteSettings.Updated += RemoteSettings_Updated;
        PlayerData.OnPlayerLeveledUp += PlayerData_OnPlayerLeveledUp;

        inited = true;
    }

    private void PlayerData_OnPlayerLeveledUp()
    {
        UpdateList();
    }

    private void RemoteSettings_Updated()
    {
        UpdateList();
    }

    private void InitList()
    {
        targetLevelItems = new List<TargetLevelItem>
        {
            levelItem_NoLevelUpAds.SetTargetLevelGetter(LevelGetter_NoLevelUpAds),
            levelItem_FreeUpgrades.SetTargetLevelGetter(LevelGetter_FreeUpgrades),
            levelItem_FreeMultiplier.SetTargetLevelGetter(LevelGetter_FreeMultiplier),
            levelItem_FreeAdCoins.SetTargetLevelGetter(LevelGetter_FreeAdCoins),
            levelItem_TrialAdCoin.SetTargetLevelGetter(LevelGetter_TrialAdCoin)
        };
    }

    private void UpdateList()
    {
        // Sorts ascending by level; both the previous-item links and the target search below
        // depend on this order.
        targetLevelItems.Sort((item1, item2) => item1.Level - item2.Level);

        for (int i = 0; i < targetLevelItems.Count; i++)
        {
            if (i == 0)
            {
                targetLevelItems[i].lastItem = null;
            }
            else
            {
                targetLevelItems[i].lastItem = targetLevelItems[i - 1];
            }
        }


        int currentPlayerLevel = (int)Entry.Instance.playerDataObject.Data.PlayerLevel;
        isInRange = false;
        // The target is the first milestone strictly above the player's level. For example,
        // milestones 5, 10 and 20 with player level 10 give 20. At level 25 none qualifies, so the
        // target becomes 25 plus outOfRangeLevelIncrement, which is 30 with the default of 5.
        for (int i = 0; i < targetLevelItems.Count; i++)
        {
            if (currentPlayerLevel < targetLevelItems[i].Level)
            {
                CurrentTargetLevel = targetLevelItems[i].Level;
                isInRange = true;
                break;
            }
        }
        if (!isInRange)
        {
            CurrentTargetLevel = currentPlayerLevel + outOfRangeLevelIncrement;
        }

        OnUpdatedList();
    }

    private int LevelGetter_NoLevelUpAds()
    {
        return Entry.Instance.levelUpInterAdsController.MaxLevelToShowAds + 1;
    }

    private int LevelGetter_FreeUpgrades()
    {
        return gameBalance.minLevelToGetFreeUpgrade;
    }

    private int LevelGetter_FreeMultiplier()
    {
        return gameBalance.minLevelToGetFreeMultiplier;
    }

    private int LevelGetter_FreeAdCoins()
    {
        return gameBalance.minLevelToGetAdCoins;
    }
    private int LevelGetter_TrialAdCoin()
    {
        return gameBalance.levelToGetTrialAdCoins;
    }
}
