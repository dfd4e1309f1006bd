namespace FMod
{
    /// <summary>
    /// A source of rewarded ads. RewardedAds finds every enabled one in the scene.
    /// </summary>
    public interface IRewardedAds
    {
        string AdId { get; }

        bool IsAvailable { get; }

        /// <summary>
        /// False for sources that earn nothing, such as ads paid for with ad coins.
        /// </summary>
        bool IsMonetizable { get; }

        void Show(RewardedAdsClosedCallback onClosedCallback);
    }
}
