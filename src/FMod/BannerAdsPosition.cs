/*
 * Screen edge where IBannerAds.Show places a banner.
 */
namespace FMod
{
    public enum BannerAdsPosition
    {
        Top,
        Bottom
    }
}
