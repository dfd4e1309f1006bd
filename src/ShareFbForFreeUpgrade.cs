/*
 * Offers a one-time Facebook link share in return for free upgrades. The offer is hidden on awake
 * if it was already claimed or the master weapon is unlocked. A successful share grants the
 * upgrades, records the claim and hides the offer.
 */
using Facebook.Unity;
using System;
using UnityEngine;

public class ShareFbForFreeUpgrade : MonoBehaviour
{
    [SerializeField]
    private string urlToShare = default;

    [SerializeField]
    private string hashtag = "#BeatStickman";

    [SerializeField]
    private int freeUpgradesCount = 10;

    public void Awake()
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        // Deactivating the object stops the offer from being shown.
        if (Entry.Instance.playerDataObject.Data.SharedFacebookForFreeUpgrade || playerData.IsUnlockedMasterWeapon)
        {
            this.gameObject.SetActive(false);
            return;
        }
    }

    public void Share()
    {
        FB.ShareLink(
            new Uri(urlToShare),
            hashtag,
            "",
            callback: rs =>
            {
                // A share counts as successful only if it was not cancelled and the error string
                // is null or empty. A failed attempt leaves the offer visible for another try.
                if (!rs.Cancelled && string.IsNullOrEmpty(rs.Error))
                {
                    gameObject.SetActive(false);
                    Entry.Instance.playerDataObject.Data.AddUnusedFreeUpgrade(freeUpgradesCount, true);
                    // Setting this flag makes Awake hide the offer from then on.
                    Entry.Instance.playerDataObject.Data.SharedFacebookForFreeUpgrade = true;

                }
            }
            );
    }
}
