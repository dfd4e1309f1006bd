/*
 * Shows the stored coin amount in a text, polling every frame but reformatting only when the value
 * has changed since the last write.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsStorageDisplayer : MonoBehaviour
{
    [SerializeField] Text text;

    /// <summary>
    /// Starts at -1, so the first check writes for any non-negative storage, including 0.
    /// </summary>
    double lastCoins = -1d;

    PlayerData playerData;

    private void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;
    }

    public void OnEnable()
    {
        TryShowCoins();
    }

    private void Update()
    {
        TryShowCoins();
    }

    void TryShowCoins()
    {
        double coinsStorage = playerData.coinsStorage;

        if (coinsStorage != lastCoins)
        {
            text.text = BigNumberStringUnited.ToLargeNumberString(coinsStorage);
            lastCoins = coinsStorage;
        }
    }
}
