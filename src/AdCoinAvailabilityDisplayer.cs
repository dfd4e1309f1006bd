/*
 * Shows the indicator object only while the player holds at least one ad coin. It checks once in
 * Awake and again whenever PlayerData raises its ad-coin change event.
 */
using UnityEngine;

public class AdCoinAvailabilityDisplayer : MonoBehaviour
{
    [SerializeField] GameObject indicator = null;

    public void Awake()
    {
        PlayerData.OnAdCoinsChanged += PlayerData_OnAdCoinsChanged;
        UpdateIndicator();
    }

    public void OnDestroy()
    {
        PlayerData.OnAdCoinsChanged -= PlayerData_OnAdCoinsChanged;
    }

    private void PlayerData_OnAdCoinsChanged()
    {
        UpdateIndicator();
    }

    private void UpdateIndicator()
    {
        indicator.SetActiveExtend(Entry.Instance.playerDataObject.Data.AdCoins > 0);
    }
}
