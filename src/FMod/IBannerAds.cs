/*
 * A banner source whose Show call takes a BannerAdsPosition edge.
 */
namespace FMod
{
    public interface IBannerAds
    {
        string AdId { get; }

        void Init();

        void Show(BannerAdsPosition position);

        void Hide();
    }
}
