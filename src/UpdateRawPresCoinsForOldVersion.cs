/*
 * On Start, rebuilds RawPresCoins for a save that owns balls but has no pres coins of either kind.
 * Otherwise the component disables itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpdateRawPresCoinsForOldVersion : MonoBehaviour
{
    public void Start()
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;

        bool hasBall = playerData.BallsCount > 0;
        bool hasNoPresCoins = (playerData.PresCoins + playerData.RawPresCoins) <= 0;
        if (hasBall && hasNoPresCoins)
        {
            playerData.RawPresCoins = CalculateRawPresCoins();
        }
        else
        {
            enabled = false;
        }
    }

    private long CalculateRawPresCoins()
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;

        long rawPresCoins = 0;

        // Adds one coin per ball, plus GetPresCoins of each ball's level plus one, plus each hat's
        // reward times how many of that hat are owned. For example, two balls add 2 plus two
        // GetPresCoins results.
        rawPresCoins += playerData.BallsCount;

        for (int i = 0; i < playerData.BallsCount; i++)
        {
            rawPresCoins += RewardRawPresCoinOnUpgrade.GetPresCoins(playerData.GetBallLevel(i) + 1);
        }

        List<int> hats = playerData.HatsCount;
        HatsSetting hatsSetting = Entry.Instance.hatsSetting;
        for (int i = 0; i < hats.Count; i++)
        {
            rawPresCoins += hatsSetting.hats[i].RawPresCoinsReward * hats[i];
        }

        return rawPresCoins;
    }
}
