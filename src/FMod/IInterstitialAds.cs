using System;

namespace FMod
{
    /// <summary>
    /// A source of interstitial ads. InterstitialAds finds every enabled one in the scene and
    /// calls Init once before using it.
    /// </summary>
    public interface IInterstitialAds
    {
        string AdId { get; }

        bool IsAvailable { get; }

        void Init();

        void Show(Action onClosedCallback);
    }
}
