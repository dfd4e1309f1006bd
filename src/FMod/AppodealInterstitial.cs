/*
 * Wraps Appodeal interstitials behind IInterstitialAds. Init registers this object for SDK
 * callbacks, and IsAvailable asks the SDK whether an interstitial is loaded. Show stores a
 * callback that runs when the SDK reports the ad closed.
 */
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace FMod
{
    public class AppodealInterstitial : MonoBehaviour, IInterstitialAdListener, IInterstitialAds
    {
        private Action onClosedCallback;

        public bool IsAvailable
        {
            get { return Appodeal.isLoaded(Appodeal.INTERSTITIAL); }
        }

        public string AdId
        {
            get { return "AppodealInter"; }
        }


        public void Init()
        {
            Appodeal.setInterstitialCallbacks(this);
        }

        public void Show(Action onClosedCallback)
        {
            // Each call replaces the stored callback, so only the most recent caller is notified
            // on close; a null callback is skipped when the ad closes.
            this.onClosedCallback = onClosedCallback;
            Appodeal.show(Appodeal.INTERSTITIAL);
        }


        public void onInterstitialLoaded(bool isPrecache)
        {
        }

        public void onInterstitialFailedToLoad()
        {
        }

        public void onInterstitialShown()
        {
        }

        public void onInterstitialClosed()
        {
            if (onClosedCallback != null)
                onClosedCallback();
        }

        public void onInterstitialClicked()
        {
        }

        public void onInterstitialExpired()
        {
        }
    }
}
