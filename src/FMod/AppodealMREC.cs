/*
 * Registers itself as the Appodeal MREC callback listener when Init is called; every callback body
 * is empty, so these events are received and ignored.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace FMod
{
    public class AppodealMREC : MonoBehaviour, IMrecAdListener
    {
        public void Init()
        {
            Appodeal.setMrecCallbacks(this);
        }

        public void onMrecClicked()
        {
        }

        public void onMrecExpired()
        {
        }

        public void onMrecFailedToLoad()
        {
        }

        public void onMrecLoaded(bool isPrecache)
        {
        }

        public void onMrecShown()
        {
        }
    }
}
