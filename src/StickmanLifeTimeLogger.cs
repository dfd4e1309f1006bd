/*
 * Measures how long each stickman stays damageable and keeps the max health it was born with. Both
 * values are stored in player data just before the next stickman spawns. StickmanManager raises
 * the before-born event before it replaces the stickman or sets its health, so the stored values
 * still describe the outgoing stickman. The born event then resets both values for the new
 * stickman.
 */
using UnityEngine;

public class StickmanLifeTimeLogger : MonoBehaviour
{
    private float currentStickmanLifeTime;
    private double currentStickmanMaxHealth;
    private PlayerData playerData;
    private StickmanManager stickmanMan;

    public void Start()
    {
        playerData = Entry.Instance.playerDataObject.Data;
        stickmanMan = Entry.Instance.stickmanMan;

        currentStickmanMaxHealth = stickmanMan.CurrentMaxHealth;
        currentStickmanLifeTime = 0f;

        StickmanManager.OnBeforeNewStickmanBorn += StickmanManager_OnBeforeNewStickmanBorn;
        StickmanManager.OnNewStickmanBorn += StickmanManager_OnNewStickmanBorn;
    }

    public void OnDestroy()
    {
        StickmanManager.OnBeforeNewStickmanBorn -= StickmanManager_OnBeforeNewStickmanBorn;
        StickmanManager.OnNewStickmanBorn -= StickmanManager_OnNewStickmanBorn;
    }

    private void StickmanManager_OnNewStickmanBorn()
    {
        currentStickmanLifeTime = 0f;
        currentStickmanMaxHealth = stickmanMan.CurrentMaxHealth;
    }

    public void Update()
    {
        // Time counts only outside spawn immortality. It uses unscaled time, so time-scale changes
        // don't stretch it.
        if (stickmanMan.IsDamagable(false))
        {
            currentStickmanLifeTime += Time.unscaledDeltaTime;
        }
    }

    private void StickmanManager_OnBeforeNewStickmanBorn()
    {
        playerData.StickmanLastLifeTime = currentStickmanLifeTime;
        playerData.StickmanLastMaxHealth = currentStickmanMaxHealth;
    }
}
