/*
 * Corrupts player balls over time and keeps a running count of how many are corrupted. The count
 * is built from player data once, in TryInit, and after that it follows the PlayerData corruption
 * and recovery events. onDirt fires when the count leaves zero and onClean fires when it returns
 * to zero. A random-interval loop and offline time both call TryCorruptRandomBalls, which picks
 * from balls that are neither corrupted nor immune. Balls become immune when they are unlocked,
 * upgraded or recovered, and the oldest immunity runs out every immuneTime seconds. A reset stops
 * the loops and clears the count and the immunities.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using FMod;
using TELRANOR;

public class BallsCorruptionManager : MonoBehaviour
{
    [SerializeField]
    private int themesCount = 1;

    [SerializeField]
    private int maxNewCorruptedBalls = 3;
    [SerializeField]
    private float maxCorruptedBallsPerNormalBall = 0.6f;

    [SerializeField]
    private float corruptIntervalMin = 60.0f;
    [SerializeField]
    private float corruptIntervalMax = 180.0f;
    [SerializeField]
    private float offlineCorruptionInterval = 3600.0f;
    [SerializeField]
    private float immuneTime = 60.0f;

    [Header("Event")]
    [SerializeField]
    private UnityEvent onDirt;
    [SerializeField]
    private UnityEvent onClean;

    [Header("Test")]
    [SerializeField]
    private int test_ballId;
    [SerializeField]
    private int test_ballsCount;

    private PlayerData playerData;
    private List<int> availableBalls = new List<int>();
    private List<int> immuneBalls = new List<int>();

    private int corruptedBallsCount;

    private Coroutine corruptLoopCoroutine;

    public int CorruptedBallsCount
    {
        get { return corruptedBallsCount; }
        private set { corruptedBallsCount = value; }
    }

    public void Awake()
    {
        // TryInit has to run before TryStartCorruptLoop and DoOfflineCorruption, because both read
        // playerData.
        TryInit();

        TryStartCorruptLoop();
        DoOfflineCorruption();
    }

    public void OnDestroy()
    {
        Resetter.OnBeforeReset -= Resetter_OnBeforeReset;
        PlayerData.OnBallUnlocked -= PlayerData_OnBallUnlocked;
        PlayerData.OnBallRecovered -= PlayerData_OnBallRecovered;
        PlayerData.OnBallUpgraded -= PlayerData_OnBallUpgraded;
        PlayerData.OnBallCorrupted -= PlayerData_OnBallCorrupted;
    }

    bool inited = false;
    /// <summary>
    /// Public methods also call this, so another component may use the manager before its Awake
    /// without the events being subscribed twice.
    /// </summary>
    private void TryInit()
    {
        if (inited)
        {
            return;
        }

        playerData = Entry.Instance.playerDataObject.Data;
        InitCorruptedBallsCount();

        Resetter.OnBeforeReset += Resetter_OnBeforeReset;
        PlayerData.OnBallUnlocked += PlayerData_OnBallUnlocked;
        PlayerData.OnBallRecovered += PlayerData_OnBallRecovered;
        PlayerData.OnBallUpgraded += PlayerData_OnBallUpgraded;
        PlayerData.OnBallCorrupted += PlayerData_OnBallCorrupted;

        inited = true;
    }

    public void CorruptAllBalls (int themeId = -1)
    {
        TryInit();
        for (int i = 0; i < playerData.BallsCount; i++)
        {
            if (!playerData.IsBallCorrupted(i))
            {
                CorruptBall(i, themeId);
            }
        }
    }

    public void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            DoOfflineCorruption();
        }
    }

    private void PlayerData_OnBallCorrupted(int ballId, int themeId)
    {
        int count = CorruptedBallsCount;
        CorruptedBallsCount++;
        // The count is read before the increment so that onDirt fires only on the move from zero
        // to one.
        if (count == 0)
        {
            onDirt?.Invoke();
        }
    }

    private void PlayerData_OnBallUpgraded(int ballId, long oldLevel, long newLevel)
    {
        AddBallToImmuneList(ballId);
    }

    private void PlayerData_OnBallRecovered(int ballId)
    {
        CorruptedBallsCount--;
        // The value is clamped at zero so that a recovery event with no matching count cannot push
        // it negative.
        if (CorruptedBallsCount < 0)
        {
            CorruptedBallsCount = 0;
        }
        AddBallToImmuneList(ballId);
        if (CorruptedBallsCount == 0)
        {
            onClean?.Invoke();
        }
    }

    private void PlayerData_OnBallUnlocked(int ballId)
    {
        AddBallToImmuneList(ballId);
        TryStartCorruptLoop();
    }

    private void Resetter_OnBeforeReset()
    {
        // Clearing the handle lets TryStartCorruptLoop start both loops again on the next ball
        // unlock.
        corruptLoopCoroutine = null;
        StopAllCoroutines();
        immuneBalls.Clear();

        CorruptedBallsCount = 0;
        onClean.Invoke();
    }

    private void TryStartCorruptLoop()
    {
        // The null check keeps the loops from running twice; it also means UpdateImmuneBallsList
        // starts only together with a new corrupt loop.
        if (playerData.BallsCount > 0 && corruptLoopCoroutine == null)
        {
            corruptLoopCoroutine = StartCoroutine(CorruptLoop());
            StartCoroutine(UpdateImmuneBallsList());
        }
    }

    private IEnumerator CorruptLoop()
    {
        while (true)
        {
            float t = UnityEngine.Random.Range(corruptIntervalMin, corruptIntervalMax);
            yield return new WaitForSeconds(t);
            // For example, 10 balls × 0.6 = 6, capped by maxNewCorruptedBalls 3, gives 3.
            int maxCorruptThisTime = Mathf.Min(maxNewCorruptedBalls, (int)(playerData.BallsCount * maxCorruptedBallsPerNormalBall));
            if (maxCorruptThisTime > 0)
            {
                // Unity's integer Random.Range leaves out the upper bound, so with a cap of 3 the
                // count is 1 or 2.
                int count = UnityEngine.Random.Range(1, maxCorruptThisTime);
                TryCorruptRandomBalls(count, true);
            }
        }
    }

    private IEnumerator UpdateImmuneBallsList()
    {
        while (true)
        {
            // Only the oldest entry is removed on each tick, so a ball in the nth place stays
            // immune for about n × immuneTime seconds.
            yield return new WaitForSeconds(immuneTime);
            if (immuneBalls.Count > 0)
            {
                immuneBalls.RemoveAt(0);
            }
        }
    }

    public void CorruptBall(int ballId, int themeId = -1)
    {
        TryInit();
        // A negative themeId means a random theme from 0 to themesCount - 1.
        themeId = themeId >= 0 ? themeId : UnityEngine.Random.Range(0, themesCount);
        Entry.Instance.playerDataObject.Data.CorruptBall(ballId, themeId);
    }

    public void TryCorruptRandomBalls(int count, bool useTheLimit, int themeId = -1)
    {
        TryInit();
        int currentCorruptedCount = 0;
        availableBalls.Clear();
        for (int i = 0; i < playerData.BallsCount; i++)
        {
            if (playerData.IsBallCorrupted(i))
            {
                currentCorruptedCount++;
            }
            else if (!immuneBalls.Contains(i))
            {
                availableBalls.Add(i);
            }
        }
        // The count is capped by how many balls are eligible, so a request bigger than that
        // corrupts only what exists.
        int needsCorruptCount = Mathf.Min(count, availableBalls.Count);

        if (useTheLimit)
        {
            // With the limit, the total is kept under (int)(BallsCount × ratio). For example, 10
            // balls at 0.6 allow 6, and with 4 already corrupted at most 2 more are added.
            needsCorruptCount = Mathf.Min((int)(playerData.BallsCount * maxCorruptedBallsPerNormalBall) - currentCorruptedCount, needsCorruptCount);
            needsCorruptCount = Mathf.Max(needsCorruptCount, 0);
        }

        for (int i = 0; i < needsCorruptCount; i++)
        {
            // Taking an item from availableBalls means one call never picks the same ball twice.
            int ballId = ListHelper.TakeRandomItem(availableBalls);
            CorruptBall(ballId, themeId);
        }
    }

    private void AddBallToImmuneList(int ballId)
    {
        if (!immuneBalls.Contains(ballId))
        {
            immuneBalls.Add(ballId);
        }
    }

    private void InitCorruptedBallsCount()
    {
        for (int i = 0; i < playerData.BallsCount; i++)
        {
            if (playerData.IsBallCorrupted(i))
            {
                CorruptedBallsCount++;
            }
        }

        if (CorruptedBallsCount > 0)
        {
            onDirt?.Invoke();
        }
        else
        {
            onClean?.Invoke();
        }
    }

    private void DoOfflineCorruption()
    {
        // Each whole offlineCorruptionInterval spent offline adds one ball, so 2.5 hours at 3600 s
        // gives 2. The request still goes through the global limit.
        int count = (int)(Entry.Instance.LastOfflineTimeSpan.TotalSeconds / offlineCorruptionInterval);
        TryCorruptRandomBalls(count, true);
    }
}
