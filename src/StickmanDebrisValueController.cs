/*
 * Awards coins for a collected piece of debris. The value is the tap value for the current tap
 * level, multiplied by the tap boost when boosted and by the reference transform's x scale, but
 * never below minValue. It then shows the coin effect, raises the debris score, reports it and
 * logs the pickup.
 */
using System;
using FMod;
using UnityEngine;

public class StickmanDebrisValueController : MonoBehaviour
{
    [SerializeField] private Transform scaleReference;

    [SerializeField] private float minValue = 10;

    [ContextMenu("AddValue")]
    public void AddValue()
    {
        var playerData = Entry.Instance.playerDataObject.Data;
        var gameBalance = Entry.Instance.gameBalance;

        var tapValue = Entry.Instance.gameBalance.GetTapValue(playerData.TapLevel);

        if (playerData.IsTapBoosted)
            tapValue *= gameBalance.tapBoostPower;

        if (scaleReference != null)
            tapValue *= scaleReference.localScale.x; // Expecting uniform scale

        // Worked example: tap value 4, boost 3 and scale 0.5 give 6, which minValue 10 raises to
        // 10.
        tapValue = Math.Max(tapValue, minValue);

        playerData.AddCoins(tapValue);

        Entry.Instance.collectedCoinsEffect.CollectCoins(tapValue);

        playerData.DebrisScore++;
        MultiLeaderboard.ReportDebrisScoreToLeaderboard();

        MyAnalytics.LogCollectDebris();

    }

}
