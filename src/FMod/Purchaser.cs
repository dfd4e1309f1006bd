using System.Globalization;
using UnityEngine;
using UnityEngine.Purchasing;

namespace FMod
{
    /// <summary>
    /// Buys the game's products from the store and grants what was bought. One purchase runs at a
    /// time.
    /// </summary>
    public class Purchaser : MonoBehaviour
    {
        public static Purchaser Instance { get; private set; }

        /// <summary>
        /// True from BuyProduct until the store answers, so ads stay away from the store's screen.
        /// </summary>
        public static bool IsInPurchaseProcess { get; private set; }


        public void Awake()
        {
            Instance = this;
        }

        public void BuyProduct(string productId)
        {
            if (IsInPurchaseProcess)
            {
                return;
            }

            IsInPurchaseProcess = true;
            Store.InitiatePurchase(productId, succeeded => {
                IsInPurchaseProcess = false;
                if (succeeded)
                {
                    Grant(productId);
                }
                else
                {
                    Debug.Log("Purchaser: purchase of " + productId + " failed");
                }
            });
        }

        /// <summary>
        /// Null when the store does not offer the product.
        /// </summary>
        public Product GetProduct(string productId)
        {
            return Store.GetProduct(productId);
        }

        /// <summary>
        /// The price in the store's currency, e.g. "0.99 USD"; empty when the store does not offer
        /// the product.
        /// </summary>
        public string GetProductDisplayPrice(string productId)
        {
            Product product = GetProduct(productId);
            if (product == null)
            {
                return "";
            }
            return product.metadata.localizedPrice.ToString("0.00", CultureInfo.InvariantCulture) + " " + product.metadata.isoCurrencyCode;
        }


        /// <summary>
        /// Ad coin packs add the pack size that AdCoinsStore shows. Every remove-ads pack turns
        /// interstitials and banners off; packs 2 and 3 also add the ad coin bonus that NoAdsStore
        /// shows.
        /// </summary>
        private void Grant(string productId)
        {
            PlayerData playerData = Entry.Instance.playerDataObject.Data;
            switch (productId)
            {
                case GameConst.IAPAdCoin_1:
                    playerData.AddAdCoins(AdCoinsStore.AdCoinsValuePack_1);
                    break;
                case GameConst.IAPAdCoin_2:
                    playerData.AddAdCoins(AdCoinsStore.AdCoinsValuePack_2);
                    break;
                case GameConst.IAPAdCoin_3:
                    playerData.AddAdCoins(AdCoinsStore.AdCoinsValuePack_3);
                    break;
                case GameConst.IAPRemoveAds_0:
                case GameConst.IAPRemoveAds_1:
                case GameConst.IAPRemoveAds_4:
                    Ads.EnableInterAndBanner = false;
                    break;
                case GameConst.IAPRemoveAds_2:
                    Ads.EnableInterAndBanner = false;
                    playerData.AddAdCoins(NoAdsStore.NoAdsBonusValuePack_2);
                    break;
                case GameConst.IAPRemoveAds_3:
                    Ads.EnableInterAndBanner = false;
                    playerData.AddAdCoins(NoAdsStore.NoAdsBonusValuePack_3);
                    break;
                default:
                    Debug.LogWarning("Purchaser: nothing to grant for " + productId);
                    return;
            }

            Product product = GetProduct(productId);
            if (product != null)
            {
                MyAnalytics.LogPurchase(productId, product);
            }
        }
    }
}
