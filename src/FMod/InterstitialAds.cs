using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMod
{
    /// <summary>
    /// Shows an interstitial ad from the first available source in the scene while interstitials
    /// are enabled, and reports the show and the close to every listener.
    /// </summary>
    public static class InterstitialAds
    {
        private const float DefaultInterval = 60f;

        public static event Action OnShowAds;
        public static event Action OnClosedAds;
        /// <summary>
        /// Raised at each request to show an ad, before anything is decided, also when
        /// interstitials are disabled.
        /// </summary>
        public static event Action OnCheckAvailability;

        /// <summary>
        /// Each source gets Init once, the first time it is found.
        /// </summary>
        private static readonly HashSet<IInterstitialAds> initedAds = new HashSet<IInterstitialAds>();

        /// <summary>
        /// Unscaled time of the last show. Negative infinity lets the first ShowQuick through.
        /// </summary>
        private static float lastShowTime = float.NegativeInfinity;

        /// <summary>
        /// Least seconds between two ads shown by ShowQuick.
        /// </summary>
        public static float Interval
        {
            get { return DefaultInterval; }
        }

        public static bool IsAvailable
        {
            get { return Ads.EnableInterAndBanner && FindAvailable() != null; }
        }

        /// <summary>
        /// Shows an ad when one is available, however recent the last one was. onClosedCallback
        /// runs when the ad closes, or at once when nothing is shown.
        /// </summary>
        public static void Show(Action onClosedCallback = null)
        {
            RaiseCheckAvailability();
            Show(IsAvailable ? FindAvailable() : null, onClosedCallback);
        }

        /// <summary>
        /// Like Show, but nothing is shown until Interval seconds have passed since the last ad.
        /// </summary>
        public static void ShowQuick(Action onClosedCallback = null)
        {
            RaiseCheckAvailability();
            bool intervalPassed = Time.realtimeSinceStartup - lastShowTime >= Interval;
            Show(intervalPassed && IsAvailable ? FindAvailable() : null, onClosedCallback);
        }


        private static void RaiseCheckAvailability()
        {
            if (OnCheckAvailability != null)
            {
                OnCheckAvailability();
            }
        }

        private static IInterstitialAds FindAvailable()
        {
            foreach (var ads in Ads.FindSources<IInterstitialAds>())
            {
                if (initedAds.Add(ads))
                {
                    ads.Init();
                }
                if (ads.IsAvailable)
                {
                    return ads;
                }
            }
            return null;
        }

        private static void Show(IInterstitialAds ads, Action onClosedCallback)
        {
            if (ads == null)
            {
                if (onClosedCallback != null)
                {
                    onClosedCallback();
                }
                return;
            }

            lastShowTime = Time.realtimeSinceStartup;
            if (OnShowAds != null)
            {
                OnShowAds();
            }

            ads.Show(() => {
                if (OnClosedAds != null)
                {
                    OnClosedAds();
                }
                if (onClosedCallback != null)
                {
                    onClosedCallback();
                }
            });
        }
    }
}
