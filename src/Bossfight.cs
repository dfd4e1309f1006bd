/*
 * Runs a timed boss fight. StartBossfight stores the boss and marks the fight active, then a
 * coroutine waits for the shared scene setup, activates the boss object and starts a timer of the
 * boss's duration. When the timer ends the fight is marked inactive, the scene setup is undone,
 * and the static OnFinishFight event is raised with the boss; BossfightRewardPopup listens to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bossfight : MonoBehaviour
{
  private bool isInBossfight;

  [SerializeField]
  private List<Boss> bosses = new List<Boss>();


  private Boss currentBoss;
  private float fightStartTime;

  /// <summary>
  /// Per-boss settings from the inspector; duration is the fight length in seconds.
  /// </summary>
  [Serializable]
  public struct Boss
  {
    public string name;
    public GameObject gameObject;
    public float duration;
  }

  public struct BossfightResult
  {
    public Boss boss;

    /// <summary>
    /// Not assigned by StopFight, so it stays 0 in the raised result.
    /// </summary>
    public int score;
  }

  public delegate void BossfightResultHandler(BossfightResult bossfightResult);

  public bool IsInBossfight { get => isInBossfight; private set => isInBossfight = value; } 
  public Boss CurrentBoss { get => currentBoss; private set => currentBoss = value; } 
  public float FightStartTime { get => fightStartTime; private set => fightStartTime = value; } 

  /// <summary>
  /// Static, so listeners subscribe without a reference to this component.
  /// </summary>
  public static event BossfightResultHandler OnFinishFight;

  [ContextMenu("StartRandomBossFight")]
  public void StartRandomBossFight()
  {
    // The integer Range excludes its upper bound, so every index is valid; the list must not be
    // empty.
    int id = UnityEngine.Random.Range(0, bosses.Count);
    StartBossfight(bosses[id]);
  }

  public void StartBossfight(Boss boss)
  {
    IsInBossfight = true;
    CurrentBoss = boss;

    StartCoroutine(StartBossfightAsync());
  }

  private IEnumerator StartBossfightAsync()
  {
    // Yielding the setup routine means the boss appears only after the scene is ready.
    yield return Entry.Instance.bossfightSceneSetup.SetupBossfightScene();

    CurrentBoss.gameObject.SetActive(true);
    
    StartCoroutine(StopFightDelay(CurrentBoss.duration));
  }

  private IEnumerator StopFightDelay(float fightDuration)
  {
    // Recorded when the timer starts, after scene setup, using real time that ignores timeScale,
    // while the WaitForSeconds below follows scaled time.
    FightStartTime = Time.realtimeSinceStartup;
    yield return new WaitForSeconds(fightDuration);
    StopFight();
  }

  private void StopFight()
  {
    IsInBossfight = false;
    Entry.Instance.bossfightSceneSetup.UnsetupBossfightScene();

    var fightResult = new BossfightResult
    {
      boss = CurrentBoss,
    };

    OnFinishFight?.Invoke(fightResult);
  }
}
