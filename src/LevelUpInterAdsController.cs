/*
 * Shows a quick interstitial just before each new stickman appears, but only under certain
 * conditions. The remote flag must allow it, and no popup, timed bonus, wheel spin, hat drop or
 * purchase can be in progress. The player must not be tap-boosted, and the player level must fall
 * within a remote-configured range. The flag and level bounds are read from RemoteSettings at
 * Start and again on every update, falling back to the serialized defaults.
 */
using FMod;
using UnityEngine;

public class LevelUpInterAdsController : MonoBehaviour
{
    private const string ShowAdsOnLevelUpRemoteKey = "showAdsOnLevelUp";
    private const string MinLevelToShowAdsRemoteKey = "minLevelToShowAds";
    private const string MaxLevelToShowAdsRemoteKey = "maxLevelToShowAds";

    [SerializeField] int minLevelToShowAdsDefault = 2;
    [SerializeField] int maxLevelToShowAdsDefault = 19;

    private PlayerData playerData;

    private bool showAdsOnLevelUp = true;
    /// <summary>
    /// These initial values only apply until Start, when GetRemoteValues overwrites them.
    /// </summary>
    private int minLevelToShowAds = 2;
    public int MinLevelToShowAds
    {
        get { return minLevelToShowAds; }
        private set { minLevelToShowAds = value; }
    }
    private int maxLevelToShowAds = 19;
    public int MaxLevelToShowAds
    {
        get { return maxLevelToShowAds; }
        private set { maxLevelToShowAds = value; }
    }

    public void Start()
    {
        playerData = Entry.Instance.playerDataObject.Data;

        // Values are read before the event subscriptions so the first level-up check already uses
        // remote settings.
        GetRemoteValues();
        RemoteSettings.Updated += RemoteSettings_Updated;
        StickmanManager.OnBeforeNewStickmanBorn += StickmanManager_OnBeforeNewStickmanBorn;
    }

    public void OnDestroy()
    {
        RemoteSettings.Updated -= RemoteSettings_Updated;
        StickmanManager.OnBeforeNewStickmanBorn -= StickmanManager_OnBeforeNewStickmanBorn;
    }

    private void StickmanManager_OnBeforeNewStickmanBorn()
    {
        if (!showAdsOnLevelUp)
        {
            return;
        }
        if (Entry.Instance.IsAnyPopupShowing())
        {
            return;
        }
        if (Entry.Instance.timedBonusManager.ActiveBonus != null)
        {
            return;
        }
        if (LuckyWheelSpinner.IsSpinning)
        {
            return;
        }
        if (StickmanHatController.HasDroppingHat)
        {
            return;
        }

        // Both bounds are inclusive. With the defaults of 2 and 19, levels 2 and 19 show an ad and
        // level 20 does not.
        if (playerData.PlayerLevel >= MinLevelToShowAds && playerData.PlayerLevel <= MaxLevelToShowAds &&
            !playerData.IsTapBoosted && !Purchaser.IsInPurchaseProcess)
        {
            InterstitialAds.ShowQuick();
        }
    }
    private void RemoteSettings_Updated()
    {
        GetRemoteValues();
    }

    private void GetRemoteValues()
    {
        // If the key is absent, ads stay enabled.
        showAdsOnLevelUp = RemoteSettings.GetBool(ShowAdsOnLevelUpRemoteKey, true);
        MinLevelToShowAds = RemoteSettings.GetInt(MinLevelToShowAdsRemoteKey, minLevelToShowAdsDefault);
        MaxLevelToShowAds = RemoteSettings.GetInt(MaxLevelToShowAdsRemoteKey, maxLevelToShowAdsDefault);
    }
}
