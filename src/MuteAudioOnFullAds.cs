/*
 * Silences music and sound effects while a full-screen ad shows and restores the levels afterward.
 * Awake subscribes to show and close events from interstitial, rewarded and AdMob rewarded ads,
 * and OnDestroy removes those handlers. OnShowAds saves the current volume scales and sets both to
 * zero. OnClosedAds restores them only if a show was recorded, so a close with no matching show
 * changes nothing. Rewarded ads whose last active ID is "AdCoinRewarded" are passed over on both
 * show and close.
 */
using FMod;
using SL;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class MuteAudioOnFullAds : MonoBehaviour {

    private float savedMusicVolumeScale = 1.0f;
    private float savedSfxVolumeScale = 1.0f;

    private bool adShowed = false;


    public void Awake() {
        FMod.InterstitialAds.OnShowAds += OnShowAds;
        FMod.InterstitialAds.OnClosedAds += OnClosedAds;
        FMod.RewardedAds.OnClosedAds += RewardedAds_OnClosedAds;
        FMod.RewardedAds.OnShowAds += RewardedAds_OnShowAds;

        FMod.AdmobReward.OnAdmobRewardedAdsClosed += OnClosedAds;

        // Initial snapshot; OnShowAds replaces it right before each mute.
        savedMusicVolumeScale = SoundManager.MusicVolumeScale;
        savedSfxVolumeScale = SoundManager.EffectVolumeScale;
    }

    public void OnDestroy() {
        FMod.InterstitialAds.OnShowAds -= OnShowAds;
        FMod.InterstitialAds.OnClosedAds -= OnClosedAds;
        FMod.RewardedAds.OnClosedAds -= RewardedAds_OnClosedAds;
        FMod.RewardedAds.OnShowAds -= RewardedAds_OnShowAds;
        FMod.AdmobReward.OnAdmobRewardedAdsClosed -= OnClosedAds;
    }

    private void RewardedAds_OnClosedAds(bool isCompleted) {
        // Show and close are filtered on the same ID, so a rewarded ad that never muted audio
        // never restores it.
        if (RewardedAds.LastActiveAds.AdId != "AdCoinRewarded") {
            OnClosedAds();
        }
    }

    private void RewardedAds_OnShowAds() {
        if (RewardedAds.LastActiveAds.AdId != "AdCoinRewarded") {
            OnShowAds();
        }
    }


    private void OnClosedAds() {

        // Without this guard, a close with no show before it would overwrite the volumes with the
        // saved values.
        if (!adShowed) {
            return;
        }

        SoundManager.MusicVolumeScale = savedMusicVolumeScale;
        SoundManager.EffectVolumeScale = savedSfxVolumeScale;

        adShowed = false;
    }

    private void OnShowAds() {

        adShowed = true;

        // Saving at show time restores whatever levels were in effect just before the ad,
        // including changes made after Awake.
        savedMusicVolumeScale = SoundManager.MusicVolumeScale;
        savedSfxVolumeScale = SoundManager.EffectVolumeScale;

        SoundManager.MusicVolumeScale = 0;
        SoundManager.EffectVolumeScale = 0;
        
    }



}
