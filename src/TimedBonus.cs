/*
 * Runs one timed offer. Activate shows it and starts a countdown on progressImage. AcceptOffer
 * plays a rewarded ad when one is available and fires the reward on completion, and Finish hides
 * the offer. IsActive stays true from Activate until Finish; the manager polls this flag to know
 * when the offer is over, and playing the reward does not end it by itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using FMod;

public class TimedBonus : MonoBehaviour
{
    public bool IsActive { get; private set; }

    [SerializeField]
    protected Image progressImage;
    [SerializeField, Space]
    private int minBallsCount;
    [Header("TimedBonus")]
    [SerializeField]
    protected float offerTimeOut = 5f;
    [SerializeField, Space]
    private UnityEvent onPlayOffer = new UnityEvent();
    [SerializeField]
    private UnityEvent onOfferTimedOut = new UnityEvent();

    private bool acceptedOffer;
    /// <summary>
    /// Analytics id; it stays -1 until the manager calls Init with this bonus's list index.
    /// </summary>
    private int bonusId = -1;

    public virtual bool CanActivateNow()
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;

        if (playerData.BallsCount < minBallsCount)
        {
            return false;
        }

        // Blocks the offer when the player has no ad coins while tap boost is on.
        if (playerData.AdCoins <= 0 && playerData.IsTapBoosted)
        {
            return false;
        }

        return true;
    }

    public virtual void Init(int bonusId)
    {
        this.bonusId = bonusId;
    }

    public void Activate()
    {
        IsActive = true;
        OnActivate();

        MyAnalytics.LogShowTimedBonusOffer(bonusId);
    }

    public void Finish()
    {
        IsActive = false;
        OnFinish();
    }

    public void AcceptOffer()
    {
        acceptedOffer = true;
        OnAcceptOffer();

        MyAnalytics.LogTimeBonusAccepted(bonusId);
    }

    public virtual void OnActivate()
    {
        gameObject.SetActive(true);
        acceptedOffer = false;

        StartCoroutine(ShowOfferButton());
    }

    public virtual void OnFinish()
    {
        // Deactivating the object also stops the countdown coroutine, so an early Finish cannot
        // trigger the time-out.
        gameObject.SetActive(false);
    }

    public virtual void OnAcceptOffer()
    {
        if (RewardedAds.IsAvailable)
        {
            RewardedAds.Show(completed =>
            {
                if (completed)
                {
                    PlayOffer();
                }
                else
                {
                    // A skipped or failed ad ends the offer without the reward.
                    Finish();
                }
            });
        }
        else
        {
            PlayOffer();
        }
    }

    private IEnumerator ShowOfferButton()
    {
        float t = 0f;
        while (t <= offerTimeOut)
        {
            // Unscaled time keeps the countdown running even when timeScale is changed. The bar
            // empties from 1 to 0 over offerTimeOut seconds.
            progressImage.fillAmount = 1f - t / offerTimeOut;
            t += Time.unscaledDeltaTime;
            yield return null;
        }

        // Accepting does not stop the countdown; it only keeps this time-out branch from firing.
        if (acceptedOffer == false)
        {
            onOfferTimedOut.Invoke();
            Finish();
        }
    }

    protected void PlayOffer()
    {
        OnPlayOffer();

        MyAnalytics.LogTimeBonusPlayed(bonusId);
    }

    public virtual void OnPlayOffer()
    {
        onPlayOffer.Invoke();
    }
}
