/*
 * Each time it is enabled, writes the store's display price for productId into its text, if a text
 * is assigned.
 */
using FMod;
using UnityEngine;
using UnityEngine.UI;

public class IAPPriceDisplayer : MonoBehaviour
{
    [SerializeField] string productId;
    [SerializeField] string playFabProductId;
    [SerializeField] Text text;

    public void Awake()
    {
    }

    public void Update()
    {
    }

    public void OnEnable()
    {
        if (text != null)
            text.text = Purchaser.Instance.GetProductDisplayPrice(productId);
    }
}
