/*
 * Shows or hides two groups of notification objects from the player's free-upgrade state. One
 * group follows a pending free upgrade or free multipliers, and the other follows the count of
 * unused free upgrades. Awake caches the player data, sets both groups once, then subscribes to
 * three static PlayerData events that refresh the matching group. OnDestroy removes those handlers
 * so a destroyed object is no longer called.
 */
using System.Collections.Generic;
using UnityEngine;

public class FreeUpgradeNotificationController : MonoBehaviour
{
    [SerializeField] private List<GameObject> inUseFreeUpgradeNoti = new List<GameObject>();
    [SerializeField] private List<GameObject> unusedFreeUpgradeNoti = new List<GameObject>();

    private PlayerData playerData;

    public void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;

        // The first sync is needed because the events only fire on later changes.
        UpdateInUse();
        UpdateUnused();

        PlayerData.OnFreeUpgradeChanged += PlayerData_OnFreeUpgradeChanged;
        PlayerData.OnUnusedFreeUpgradeChanged += PlayerData_OnUnusedFreeUpgradeChanged;
        PlayerData.OnFreeMultipliersCountChange += PlayerData_OnFreeMultipliersCountChange; 
    }

    public void OnDestroy()
    {
        PlayerData.OnFreeUpgradeChanged -= PlayerData_OnFreeUpgradeChanged;
        PlayerData.OnUnusedFreeUpgradeChanged -= PlayerData_OnUnusedFreeUpgradeChanged;
        PlayerData.OnFreeMultipliersCountChange -= PlayerData_OnFreeMultipliersCountChange;
    }

    private void PlayerData_OnFreeMultipliersCountChange()
    {
        UpdateInUse();
    }

    private void PlayerData_OnUnusedFreeUpgradeChanged()
    {
        UpdateUnused();
    }

    private void PlayerData_OnFreeUpgradeChanged()
    {
        UpdateInUse();
    }

    private void UpdateInUse()
    {
        // Either source is enough: HasFreeUpgrade false with FreeMultiplerCount 2 still shows the
        // group.
        var shouldShowFreeButton = playerData.HasFreeUpgrade || playerData.FreeMultiplerCount > 0;

        foreach (var notification in inUseFreeUpgradeNoti)
        {
            notification.SetActive(shouldShowFreeButton);
        }
    }

    private void UpdateUnused()
    {
        bool shouldShowFreeButton = playerData.UnusedFreeUpgradesCount > 0;
        foreach (var notification in unusedFreeUpgradeNoti)
        {
            notification.SetActive(shouldShowFreeButton);
        }
    }
}
