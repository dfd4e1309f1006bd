// Stand-in for the Appodeal Unity plugin: an ad is always loaded; showing one reports shown, then closed.
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public interface IBannerAdListener
    {
        void onBannerLoaded(bool isPrecache);
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
        void onBannerExpired();
    }

    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded(bool isPrecache);
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
        void onInterstitialExpired();
    }

    public interface IMrecAdListener
    {
        void onMrecLoaded(bool isPrecache);
        void onMrecFailedToLoad();
        void onMrecShown();
        void onMrecClicked();
        void onMrecExpired();
    }
}

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int BANNER = 4;
        public const int BANNER_BOTTOM = 8;
        public const int BANNER_TOP = 16;

        static IBannerAdListener bannerListener;
        static IInterstitialAdListener interstitialListener;

        public static bool isLoaded(int adTypes) => true;

        public static bool show(int adTypes)
        {
            Debug.Log("Appodeal: showing ad " + adTypes);
            if (adTypes == INTERSTITIAL)
            {
                interstitialListener?.onInterstitialShown();
                interstitialListener?.onInterstitialClosed();
            }
            else if ((adTypes & (BANNER | BANNER_BOTTOM | BANNER_TOP)) != 0)
            {
                bannerListener?.onBannerShown();
            }
            return true;
        }

        /// <summary>
        /// This only logs, unlike the plugin, which removes a shown banner from the screen.
        /// </summary>
        public static void hide(int adTypes)
        {
            Debug.Log("Appodeal: hiding ad " + adTypes);
        }

        /// <summary>
        /// Loaded is sent at once here with isPrecache false, unlike the plugin, which only
        /// registers the listener and sends loaded once an ad is cached.
        /// </summary>
        public static void setBannerCallbacks(IBannerAdListener listener)
        {
            bannerListener = listener;
            listener?.onBannerLoaded(false);
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            interstitialListener = listener;
            listener?.onInterstitialLoaded(false);
        }

        public static void setMrecCallbacks(IMrecAdListener listener)
        {
            listener?.onMrecLoaded(false);
        }
    }
}
