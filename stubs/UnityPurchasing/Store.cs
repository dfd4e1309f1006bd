// Stand-in for the Unity IAP store, called by FMod.Purchaser: it offers the game's products (the ids in GameConst) at plain prices and refuses every purchase (unpaid) unless a test allowed the next one.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        static bool succeedNext;

        static readonly Dictionary<string, decimal> prices = new Dictionary<string, decimal> {
            ["beatstickman_adcoin_1"] = 0.99m, ["beatstickman_adcoin_2"] = 4.99m, ["beatstickman_adcoin_3"] = 9.99m,
            ["beatstickman_removeads_0"] = 1.99m, ["beatstickman_removeads_1"] = 2.99m, ["beatstickman_removeads_2"] = 5.99m,
            ["beatstickman_removeads_3"] = 11.99m, ["beatstickman_removeads_4"] = 0.49m,
        };

        // Null for a product the store does not offer.
        public static Product GetProduct(string productId)
            => prices.TryGetValue(productId, out var price) ? new Product(new ProductMetadata(price, "USD")) : null;

        public static void InitiatePurchase(string productId, Action<bool> onDone)
        {
            bool succeeded = succeedNext;
            succeedNext = false;
            Debug.Log("Store: purchase of " + productId + (succeeded ? " succeeded" : " refused"));
            onDone?.Invoke(succeeded);
        }

        // For tests only: the next purchase succeeds.
        public static void SucceedNextPurchase()
        {
            succeedNext = true;
        }
    }
}
