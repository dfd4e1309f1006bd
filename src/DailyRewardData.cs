/*
 * Describes one day's reward and grants it. Ad coins and pres coins go straight to player data,
 * and pres coins also open an info popup; raw pres coins are passed to an effect instead.
 */
using System;
using UnityEngine;

[Serializable]
public struct DailyRewardData
{
    /// <summary>
    /// name is serialized but never read in this struct.
    /// </summary>
    [SerializeField]
    string name;
    public DailyRewardType dailyRewardType;
    public int amount;
    public int backgroundLevel;

    public void Apply()
    {
        switch (dailyRewardType)
        {
            case DailyRewardType.AdCoin:
                Entry.Instance.playerDataObject.Data.AddAdCoins(amount);
                break;
            case DailyRewardType.RawPrescoin:
                Entry.Instance.addRawPresCoinsEffect.AddRawPresCoins(amount);
                break;
            case DailyRewardType.Prescoin:
                Entry.Instance.playerDataObject.Data.AddPresCoins(amount);
                Entry.Instance.presCoinInfoPopup.Show();
                break;
            default:
                // Any other reward type throws, so each new type needs its own case here.
                throw new NotImplementedException();
        }
    }

}
