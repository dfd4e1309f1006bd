/*
 * Requests an interstitial through InterstitialAds.ShowQuick, passing no completion callback.
 */
using UnityEngine;

namespace FMod
{
    public class InterstitialAdsLauncher : MonoBehaviour
    {
        public void TryShow()
        {
            InterstitialAds.ShowQuick(null);
        }
    }
}
