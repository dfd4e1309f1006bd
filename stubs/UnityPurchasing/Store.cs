// Stand-in for the Unity IAP store, called by FMod.Purchaser: it knows no prices and refuses every purchase (unpaid) unless a test allowed the next one.
using System;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        static bool succeedNext;

        // No store catalog is reachable, so no product is offered.
        public static Product GetProduct(string productId) => null;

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
