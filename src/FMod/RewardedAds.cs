using System;

namespace FMod
{
    /// <summary>
    /// Shows a rewarded ad from the first available source in the scene, monetizable sources
    /// first, and reports the show and the close to every listener.
    /// </summary>
    public static class RewardedAds
    {
        public static event Action OnShowAds;
        public static event RewardedAdsClosedCallback OnClosedAds;

        /// <summary>
        /// The source of the last ad shown; null before the first one.
        /// </summary>
        public static IRewardedAds LastActiveAds { get; private set; }

        public static bool IsAvailable
        {
            get { return FindAvailable(false) != null; }
        }

        public static bool IsMonetizableAdsAvailable
        {
            get { return FindAvailable(true) != null; }
        }

        public static void Show(RewardedAdsClosedCallback onClosedCallback)
        {
            Show(FindAvailable(false), onClosedCallback);
        }

        public static void ShowMonetizable(RewardedAdsClosedCallback onClosedCallback)
        {
            Show(FindAvailable(true), onClosedCallback);
        }

        /// <summary>
        /// onCompleted runs only when the ad is watched to the end.
        /// </summary>
        public static void ShowQuick(Action onCompleted)
        {
            Show(isCompleted => {
                if (isCompleted && onCompleted != null)
                {
                    onCompleted();
                }
            });
        }


        private static IRewardedAds FindAvailable(bool monetizableOnly)
        {
            IRewardedAds fallback = null;
            foreach (var ads in Ads.FindSources<IRewardedAds>())
            {
                if (!ads.IsAvailable)
                {
                    continue;
                }
                if (ads.IsMonetizable)
                {
                    return ads;
                }
                if (fallback == null)
                {
                    fallback = ads;
                }
            }
            return monetizableOnly ? null : fallback;
        }

        private static void Show(IRewardedAds ads, RewardedAdsClosedCallback onClosedCallback)
        {
            // With no source available nothing is shown and the caller hears a skip at once.
            if (ads == null)
            {
                if (onClosedCallback != null)
                {
                    onClosedCallback(false);
                }
                return;
            }

            LastActiveAds = ads;
            if (OnShowAds != null)
            {
                OnShowAds();
            }

            ads.Show(isCompleted => {
                // The count goes up before the listeners run, so they read the new total.
                if (isCompleted)
                {
                    Ads.CountCompletedRewardedAds();
                }
                if (OnClosedAds != null)
                {
                    OnClosedAds(isCompleted);
                }
                if (onClosedCallback != null)
                {
                    onClosedCallback(isCompleted);
                }
            });
        }
    }
}
