/*
 * Connects the Appodeal banner to the game's IBannerAds interface and holds back display until the
 * SDK reports that a banner has loaded. Init registers this object for banner callbacks. Show
 * stores the requested position and sets a showing flag. When onBannerLoaded fires, it calls Show
 * again with the stored position if a show was asked for earlier. Hide clears the flag, so a load
 * that arrives later does not show the banner.
 */
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace FMod
{
    public class AppodealBanner : MonoBehaviour, IBannerAdListener, IBannerAds
    {
        private const float RefreshInterval = 10f;

        public string AdId
        {
            get { return "AppodealBanner"; }
        }

        private bool showing;

        private BannerAdsPosition position;

        private bool isLoaded;


        public void Init()
        {
            Appodeal.setBannerCallbacks(this);
        }

        public void Show(BannerAdsPosition position)
        {
            this.position = position;
            showing = true;

            // Before the first load callback, Show only records the request; onBannerLoaded
            // replays it.
            if (!isLoaded)
            {
                return;
            }

            int showStyle;
            switch (position)
            {
                case BannerAdsPosition.Top:
                    showStyle = Appodeal.BANNER_TOP;
                    break;
                case BannerAdsPosition.Bottom:
                    showStyle = Appodeal.BANNER_BOTTOM;
                    break;
                // Only Top and Bottom map to an Appodeal display style; any other position throws.
                default:
                    throw new NotImplementedException();
            }

            Appodeal.show(showStyle);
        }

        public void Hide()
        {
            showing = false;
            Appodeal.hide(Appodeal.BANNER);
        }


        public void onBannerLoaded(bool isPrecache)
        {
            isLoaded = true;
            if (showing)
            {
                Show(position);
            }
        }

        public void onBannerFailedToLoad()
        {
        }

        public void onBannerShown()
        {
        }

        public void onBannerClicked()
        {
        }

        public void onBannerExpired()
        {
        }
    }
}
