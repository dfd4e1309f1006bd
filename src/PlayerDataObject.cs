/*
 * A Unity asset wrapping PlayerData; each time the base class reports loaded data, CorrectData
 * runs on it to repair lists and prestige values.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerData", menuName = "Idle Balls/PlayerData")]
public class PlayerDataObject : FENRADEX.Core.Architecture.WritableData.WritableScriptableObject<PlayerData>
{
    [Header("Test")] [SerializeField] private int test_unlockBallsCount;

    protected override void OnDataLoaded(PlayerData data)
    {
        base.OnDataLoaded(data);
        data.CorrectData();
    }
}
