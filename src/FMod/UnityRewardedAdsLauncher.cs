/*
 * Shows a rewarded ad when one is available. When the ad closes, it dispatches onCompleted if the
 * ad was watched to the end and onSkipped otherwise.
 */
using FENRADEX.Core.Architecture;
using UnityEngine;

namespace FMod
{
    public class UnityRewardedAdsLauncher : MonoBehaviour
    {
        [SerializeField]
        private OrderedEventDispatcher onCompleted = new OrderedEventDispatcher();
        [SerializeField]
        private OrderedEventDispatcher onSkipped = new OrderedEventDispatcher();


        public void TryShowAds()
        {
            // When no ad is available, nothing is shown and neither dispatcher fires.
            if (RewardedAds.IsAvailable)
            {
                RewardedAds.Show(isCompleted => {
                    if (isCompleted)
                    {
                        onCompleted.Dispatch();
                    }
                    else
                    {
                        onSkipped.Dispatch();
                    }
                });
            }
        }
    }
}
