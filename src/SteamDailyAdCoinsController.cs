using UnityEngine;

public class SteamDailyAdCoinsController
    : MonoBehaviour
{
    #pragma warning disable 0414
    /// <summary>
    /// Serialized for the inspector but not yet read.
    /// </summary>
    [SerializeField]
    private int dailyAdCoins = 20;
    #pragma warning restore 0414

    public void Awake()
    {
    }
}
