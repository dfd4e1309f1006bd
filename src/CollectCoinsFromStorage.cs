/*
 * Moves stored coins into the player's balance on collect, multiplying them while the collect
 * boost is active. It then empties the storage, starts a cooldown and plays the collected-coins
 * effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectCoinsFromStorage : MonoBehaviour
{
    [SerializeField] Button collectButton;
    [SerializeField] float minInterval = 5f;
    [SerializeField] float minCoinsValue;

    float collectCoolDownTime;

    PlayerData playerData;

    private void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;
    }

    public void Update()
    {
        double coinsStorage = playerData.coinsStorage;

        // Enabled only above minCoinsValue and once the cooldown has reached zero; e.g. with
        // minInterval 5, the button stays disabled for about five seconds after a collect.
        collectButton.interactable = (coinsStorage > minCoinsValue && Mathf.Approximately(collectCoolDownTime, 0f));
        collectCoolDownTime = Mathf.MoveTowards(collectCoolDownTime, 0f, Time.deltaTime);
    }

    public void Collect()
    {
        double coinsStorage = playerData.coinsStorage;

        if (Entry.Instance.playerDataObject.Data.IsCollectBoosted)
        {
            // The boosted amount is both the amount added and the amount shown by the effect.
            coinsStorage *= Entry.Instance.gameBalance.colllectBoostPower;
        }

        playerData.AddCoins(coinsStorage);
        playerData.coinsStorage = 0d;
        collectCoolDownTime = minInterval;

        Entry.Instance.collectedCoinsEffect.CollectCoins(coinsStorage);
    }
}
