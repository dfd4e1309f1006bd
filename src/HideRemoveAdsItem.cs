/*
 * Deactivates its object on Awake when interstitial and banner ads are disabled.
 */
using FMod;
using UnityEngine;

public class HideRemoveAdsItem : MonoBehaviour
{
    public void Awake()
    {
        if (Ads.EnableInterAndBanner == false)
        {
            gameObject.SetActive(false);
            return;
        }

    }

    private void AdmobInterstitialController_OnAdsDisabled()
    {
        gameObject.SetActive(false);
    }
}
