/*
 * Rewards the player each time a corrupted ball recovers, by adding background-miner coins and
 * playing the coin and raw-pres-coin effects.
 */
using UnityEngine;
using FMod;

public class BallsCorruptionRewarder : MonoBehaviour
{
    private void Start()
    {
        PlayerData.OnBallRecovered += PlayerData_OnBallRecovered;
    }

    private void OnDestroy()
    {
        PlayerData.OnBallRecovered -= PlayerData_OnBallRecovered;
    }

    private void PlayerData_OnBallRecovered(int ballId)
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;

        // The same reward amount is given to the player and passed to the effect, so what is shown
        // matches what was added.
        double reward = Entry.Instance.backgroundMiner.GetBackgroundCoins(600.0f, true);
        playerData.AddCoins(reward);

        Entry.Instance.collectedCoinsEffect.CollectCoins(reward);
        Entry.Instance.addRawPresCoinsEffect.AddRawPresCoins(1);
    }
}
