/*
 * Works out the max health of the next stickman as the player's damage rate times a target
 * lifetime. That lifetime grows in steps with the kill count and is capped at maxTargetLifetime. A
 * new value is computed only for a reborn stickman or on every changeHealthInterval-th kill. In
 * all other cases the previous stickman's max health is reused, so health stays flat between
 * steps.
 */
using UnityEngine;

public class StickmanHealthCalculator : MonoBehaviour
{
    [SerializeField, Tooltip("How many killed Stickmans before change health")]
    private int changeHealthInterval = 10;

    [Header("Target life time")]
    [SerializeField]
    private float baseTargetLifeTime = 20f;
    [SerializeField]
    private float targetLifeTimeStep = 5f;
    [SerializeField]
    private float maxTargetLifeTime = 300f;
    [SerializeField]
    private int increaseTargetLifeTimeInterval = 20;
    

    public double GetNextMaxHealth()
    {
        PlayerData data = Entry.Instance.playerDataObject.Data;

        // Integer division makes the lifetime rise once per whole interval. With 45 kills and an
        // interval of 20, the lifetime is 20 + 5 * 2 = 30 seconds, capped below at 300.
        float targetLifeTime = baseTargetLifeTime + targetLifeTimeStep *
            (data.StickmanKilledCount / increaseTargetLifeTimeInterval);
        
        targetLifeTime = Mathf.Min(targetLifeTime, maxTargetLifeTime);

        bool isReborn = data.StickmanLastLifeTime < 0 && data.PlayerLevel > 0;
        // Zero kills also satisfies this, so the very first stickman gets a computed health.
        bool changeHealthCondition = data.StickmanKilledCount % changeHealthInterval == 0;

        if(isReborn || changeHealthCondition)
        {
            return data.CurrentDamageRate * targetLifeTime;
        }
        else
        {
            return data.StickmanLastMaxHealth;
        }
    }
}
