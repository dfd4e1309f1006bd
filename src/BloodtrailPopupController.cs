/*
 * Opens the bloodtrail settings popup if the feature is already bought, otherwise shows the ad
 * coin reward and, when that completes, unlocks the feature, enables it and opens the popup.
 */
using FMod;
using UnityEngine;

public class BloodtrailPopupController : MonoBehaviour
{
  [SerializeField]
  private GameObject settingPopup = null;

  public void TryShowSettingPopupOrBuy()
  {
    if (Entry.Instance.playerDataObject.Data.PurchasedBloodtrail)
    {
      settingPopup.gameObject.SetActive(true);
      return;
    }
    // Passes 50 and a callback, and logs that the offer was shown.
    Entry.Instance.adCoinReward.Show(50, OnPurchaseResult);
    MyAnalytics.LogShowBuyBloodTrail();
  }

  private void OnPurchaseResult(bool isCompleted)
  {
    // An incomplete result leaves the feature locked and the popup closed.
    if (isCompleted)
    {
      Entry.Instance.playerDataObject.Data.UnlockBloodtrail();
      Entry.Instance.playerDataObject.Data.EnableBloodtrail = true;
      settingPopup.gameObject.SetActive(true);

      MyAnalytics.LogPurchasedBloodTrail();
    }
  }
}
