/*
 * Spawns a blood trail on the current stickman by chance when it takes damage, gated by the
 * player's bloodtrail setting and a minimum interval between spawns.
 */
using UnityEngine;

public class StickmanBloodtrailSpawnController : MonoBehaviour
{
  /// <summary>
  /// Minimum seconds between spawns; with lastTimeSpawn starting at 0, nothing spawns before this
  /// much game time has passed.
  /// </summary>
  [SerializeField]
  private float interval = 3;
  /// <summary>
  /// Probability per damage event that passes the other checks; 0.01 is one in a hundred.
  /// </summary>
  [SerializeField]
  private float chance = 0.01f;

  private StickmanManager stickmanManager;
  private PlayerData playerData;

  private float lastTimeSpawn;
  private void Start()
  {
    stickmanManager = Entry.Instance.stickmanMan;
    playerData = Entry.Instance.playerDataObject.Data;

    StickmanManager.OnTakeDamage += StickmanManager_OnTakeDamage;
  }

  private void OnDestroy()
  {
    StickmanManager.OnTakeDamage -= StickmanManager_OnTakeDamage;
  }

  private void StickmanManager_OnTakeDamage(StickmanDamage damageInfo, double takenDamage)
  {
    if (!playerData.EnableBloodtrail)
    {
      return;
    }

    if (Time.time - lastTimeSpawn < interval)
    {
      return;
    }

    // Zero or negative damage never spawns.
    if (takenDamage > 0 && Random.value <= chance)
    {
      // Null-conditional chain skips the spawn when there is no current stickman or spawner,
      // though the timer below still restarts.
      stickmanManager?.CurrentStickman?.bloodtrailSpawner?.SpawnRandom();

      lastTimeSpawn = Time.time;
    }
  }
}
