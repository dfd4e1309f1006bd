/*
 * Opens the shared reward popup with this component's ad-coin amount and description. Accepting it
 * marks the promotion taken, logs it and hides this object.
 */
using UnityEngine;

public class PromotionAdCoinPopup : MonoBehaviour
{
    [SerializeField] private string description = null;
    [SerializeField] private int adCoinsAmount = 20;

    public void Show()
    {
        Entry.Instance.rewardAdCoinPopup.Show(adCoinsAmount, description, OnGotIt);
    }

    private void OnGotIt()
    {
        PromotionManager.State = PromotionManager.PromotionState.Taken;
        MyAnalytics.LogTakenPromotionAdCoins();
        gameObject.SetActiveExtend(false);
    }
}
