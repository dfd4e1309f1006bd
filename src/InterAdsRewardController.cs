/*
 * Pays coin rewards tied to interstitial ads. When an ad closes, it works out a reward as a share
 * of a ball unlock cost and shows it in a popup, and AddCoins pays that amount. When ad
 * availability is checked while Ads.EnableInterAndBanner is false, it pays the reward straight
 * away instead, at most once per InterstitialAds.Interval seconds. ShowInterstitialAds stores a
 * callback, which OnClose runs once.
 */
using System;
using FMod;
using UnityEngine;
using UnityEngine.UI;

public class InterAdsRewardController : MonoBehaviour
{
	[SerializeField] private GameObject popupObject;
	[SerializeField] private Text coinsValueText;

	/// <summary>
	/// Starts at MinValue so that the first interval check in SpecialTreatment always passes.
	/// </summary>
	DateTime lastTimeAddCoin = DateTime.MinValue;
	private double currentCoinsValue;
	private Action onCloseCallback;

	public void Awake()
	{
		InterstitialAds.OnClosedAds += InterstitialAds_OnClosedAds;
		InterstitialAds.OnCheckAvailability += InterstitialAds_OnCheckAvailability;
	}

	public void OnDestroy()
	{
		InterstitialAds.OnClosedAds -= InterstitialAds_OnClosedAds;
		InterstitialAds.OnCheckAvailability -= InterstitialAds_OnCheckAvailability;
	}

	public void ShowInterstitialAds(Action onCloseCallback)
	{
		this.onCloseCallback = onCloseCallback;
		InterstitialAds.Show();
	}

	public void OnClose()
	{
		onCloseCallback?.Invoke();
		// Cleared after running so that a later OnClose cannot invoke the same callback again.
		onCloseCallback = null;
	}

	private void InterstitialAds_OnCheckAvailability()
	{
		if (Ads.EnableInterAndBanner) return;

		SpecialTreatment();
	}

	private void InterstitialAds_OnClosedAds()
	{
		TryShow();
	}

	private void TryShow()
	{
		currentCoinsValue = GetCoinsValue();
		// A negative value means every ball is already owned, so the popup is skipped and the
		// stored callback runs at once.
		if (currentCoinsValue < 0)
		{
			OnClose();
			return;
		}

		popupObject.gameObject.SetActive(true);
		coinsValueText.text = BigNumberStringUnited.ToLargeNumberString(currentCoinsValue);
	}

	public void AddCoins()
	{
		Entry.Instance.collectedCoinsEffect.CollectCoins(currentCoinsValue);
		Entry.Instance.playerDataObject.Data.AddCoins(currentCoinsValue);

		// Reset so that calling AddCoins a second time pays nothing.
		currentCoinsValue = 0;
	}

	/// <summary>
	/// Clamped up to interAdsRewardMin, e.g. unlock cost 1000 at 20% gives 200, raised to 500 if
	/// the minimum is 500; a negative value (no reward) is kept.
	/// </summary>
	private double GetCoinsValue()
	{
		GameBalance gameBalance = Entry.Instance.gameBalance;
		double coinsValue = GetCoinsValue((float)gameBalance.interAdsRewardPercentage);
		return coinsValue < 0 ? coinsValue : Math.Max(coinsValue, gameBalance.interAdsRewardMin);
	}

	public static double GetCoinsValue(float percentage)
	{
		int ballCount = Entry.Instance.playerDataObject.Data.BallsCount;
		if (ballCount == GameConst.AllBallsCount)
		{
			return -1;
		}

		// The result is the unlock cost for the current ball count, scaled by the percentage
		// (0–100).
		return Entry.Instance.gameBalance.GetBallUnlockCost(ballCount) * percentage / 100;
	}

	private void SpecialTreatment()
	{
		// The timestamp below is updated even when no reward is paid, so every check starts a
		// fresh interval.
		if ((DateTime.Now - lastTimeAddCoin).TotalSeconds > InterstitialAds.Interval)
		{
			currentCoinsValue = GetCoinsValue();
			if (currentCoinsValue >= 0)
			{
				AddCoins();
			}
			lastTimeAddCoin = DateTime.Now;
		}
	}
}
