/*
 * Static helpers that each request one of three ad-coin products through
 * Purchaser.Instance.BuyProduct, for use by buttons and other scripts.
 */
using FMod;
using UnityEngine;

public class AdCoinPurchaser : MonoBehaviour
{
    public static void BuyAdsCoin_1()
    {
        Purchaser.Instance.BuyProduct("beatstickman_adcoin_1");
    }

    public static void BuyAdsCoin_2()
    {
        Purchaser.Instance.BuyProduct("beatstickman_adcoin_2");
    }

    public static void BuyAdsCoin_3()
    {
        Purchaser.Instance.BuyProduct("beatstickman_adcoin_3");
    }
}
