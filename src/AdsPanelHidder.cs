/*
 * Hides the target object in Awake when interstitial and banner ads are turned off; nothing here
 * shows it again.
 */
using UnityEngine;

public class AdsPanelHidder : MonoBehaviour
{
    [SerializeField] private GameObject targetObject = null;

    public void Awake()
    {
        if (!FMod.Ads.EnableInterAndBanner)
        {
            targetObject.SetActive(false);
        }
    }
}
