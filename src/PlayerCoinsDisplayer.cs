/*
 * Shows the player's coin total in a UI text as a large-number string, polling each frame and
 * rewriting the text only when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCoinsDisplayer : MonoBehaviour
{
    [SerializeField]
    private Text text;

    private PlayerData playerData;
    /// <summary>
    /// Starts at -1 so the first check differs from a non-negative coin total and writes the text.
    /// </summary>
    private double lastCoins = -1;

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

    private void TryShowCoins()
    {
        double playerCoins = playerData.Coins;

        if (playerCoins != lastCoins)
        {
            text.text = BigNumberStringUnited.ToLargeNumberString(playerCoins);
            lastCoins = playerCoins;
        }
    }
}
