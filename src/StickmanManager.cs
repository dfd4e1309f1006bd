/*
 * Owns the single current stickman: its health, its brief spawn immortality and its replacement
 * when health reaches zero. SpawnNewStickman raises OnBeforeNewStickmanBorn, replaces the stickman
 * object, sets health, starts immortality and then raises OnNewStickmanBorn, so listeners can read
 * the old stickman first. TakeDamage pays out the health it actually removes as coins and
 * experience. Health is written to player data before each save, and the first stickman of a
 * session restores it.
 */
using System;
using FENRADEX.Core.Architecture.Pool;
using UnityEngine;
using UnityEngine.Events;

public class StickmanManager : MonoBehaviour
{
    [Header("Ref")]
    [SerializeField]
    private StickmanHealthCalculator stickmanHealthCalculator;

    [Header("Events")]
    [SerializeField]
    private UnityEvent onSpawnAnyStickman;
    [SerializeField]
    private UnityEvent onSpawnSpecialStickman;

    [SerializeField]
    private int existingStickmanThreshold = 20;

    /// <summary>
    /// Seconds of immortality given at each spawn. It is also the divisor of ImmortalTimeProgress,
    /// so it must be non-zero.
    /// </summary>
    [SerializeField]
    private float maxImmortalTime = 0.5f;

    [Header("Test")]
    [SerializeField]
    private float test_damgeToBeTaken;
    [SerializeField]
    private int test_StickmanId;

    private double currentHealth;
    private double currentMaxHealth;
    private PlayerData playerData;
    /// <summary>
    /// Incremented for each spawned stickman object and decremented only through
    /// StickmanDisappeared.
    /// </summary>
    private int existingStickmanCount;
    private float currentImmortalTime;
    /// <summary>
    /// True until the first spawn finishes, and again from a reset until the next spawn. It decides
    /// whether saved health and the last stickman id are restored.
    /// </summary>
    private bool isFirstStickman = true;

    public static event Action OnNewStickmanBorn;
    public static event Action OnBeforeNewStickmanBorn;
    public static event TakeDamageHandler OnTakeDamage;

    public delegate void TakeDamageHandler(StickmanDamage damageInfo, double takenDamage);

    public StickmanInfo CurrentStickmanInfo { get; private set; }
    public bool IsImmortal => currentImmortalTime > 0;
    /// <summary>
    /// 1 right after a spawn, falling to 0 as immortality runs out.
    /// </summary>
    public float ImmortalTimeProgress => currentImmortalTime / maxImmortalTime;
    public double CurrentHealth { get => currentHealth; private set => currentHealth = value; }
    public double CurrentMaxHealth { get => currentMaxHealth; private set => currentMaxHealth = value; }
    public Stickman CurrentStickman { get; private set; }
    public int ExistingStickmanThreshold => existingStickmanThreshold;
    public int ExistingStickmanCount { get => existingStickmanCount; private set => existingStickmanCount = value; }
    public bool IsFirstStickman { get => isFirstStickman; private set => isFirstStickman = value; }

    public void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;

        // Spawning in Awake means a stickman already exists when Start methods such as the
        // lifetime logger's and the recenterer's read it.
        SpawnNewStickman();

        PlayerDataSaver.OnBeforeSave += PlayerDataSaver_OnBeforeSave;
        Resetter.OnAfterReset += Resetter_OnAfterReset;
        Resetter.OnBeforeReset += Resetter_OnBeforeReset;
    }

    public void OnDestroy()
    {
        PlayerDataSaver.OnBeforeSave -= PlayerDataSaver_OnBeforeSave;
        Resetter.OnAfterReset -= Resetter_OnAfterReset;
        Resetter.OnBeforeReset -= Resetter_OnBeforeReset;
    }

    private void Resetter_OnBeforeReset()
    {
        // Marks the respawn in Resetter_OnAfterReset as a first spawn, so it is not counted as a
        // kill and it restores health and stickman id from player data.
        IsFirstStickman = true;
    }

    private void Resetter_OnAfterReset()
    {
        SpawnNewStickman(true);
    }

    private void PlayerDataSaver_OnBeforeSave()
    {
        // Persisting the current health lets the next session's first spawn resume it in
        // SetHealthForNewBornStickman.
        playerData.StickmanCurrentHealth = currentHealth;
        playerData.StickmanCurrentMaxHealth = currentMaxHealth;
    }

    public void Update()
    {
        // Counts immortality down in scaled time and stops at zero.
        currentImmortalTime = Mathf.MoveTowards(currentImmortalTime, 0, Time.deltaTime);
    }

    /// <summary>
    /// overrideImmortality lets damage land even during spawn immortality.
    /// </summary>
    public bool IsDamagable(bool overrideImmortality)
    {
        if (IsImmortal && !overrideImmortality)
        {
            return false;
        }

        return true;
    }

    public void TakeDamage(StickmanDamage stickmanDamage)
    {
        double amount = stickmanDamage.amount;
        bool toStorage = stickmanDamage.toStorage;
        bool overrideImmortality = stickmanDamage.overrideImmortality;

        if (!IsDamagable(overrideImmortality))
        {
            return;
        }

        // Damage beyond the remaining health is not paid out. With 30 health and 50 damage, 30
        // goes to coins and experience, and health ends at 0.
        double realTakenDamage = Math.Min(CurrentHealth, amount);

        CurrentHealth = DoubleHelper.MoveTowards(CurrentHealth, 0, amount);

        // Storage damage adds to coinsStorage instead of going through AddCoins.
        if (toStorage)
        {
            playerData.coinsStorage += realTakenDamage;
        }
        else
        {
            playerData.AddCoins(realTakenDamage);
        }

        playerData.AddExp(realTakenDamage);

        // Listeners receive both the requested damage info and the health actually removed.
        OnTakeDamage?.Invoke(stickmanDamage, realTakenDamage);

        // Reaching zero replaces the stickman at once, passing false for immediate destruction to
        // the old stickman's Die.
        if (CurrentHealth <= 0)
        {
            SpawnNewStickman();
        }
    }

    /// <summary>
    /// Convenience overload that packs the flags into a StickmanDamage.
    /// </summary>
    public void TakeDamage(double amount, bool toStorage, bool overrideImmortality = false, bool notCountInDamageRate = false)
    {
        TakeDamage(new StickmanDamage()
        {
            amount = amount,
            notCountInDamageRate = notCountInDamageRate,
            overrideImmortality = overrideImmortality,
            toStorage = toStorage
        });
    }

    public void StickmanDisappeared()
    {
        ExistingStickmanCount--;
    }

    public void InflateCurrentStickman()
    {
        CurrentStickman.Inflate();
    }

    public void MutateCurrentStickman()
    {
        CurrentStickman.Mutate();
    }

    /// <summary>
    /// Skips the damage path, so no coins or experience are paid. The kill logger still counts it
    /// through OnBeforeNewStickmanBorn unless it is the first stickman.
    /// </summary>
    public void KillNow()
    {
        SpawnNewStickman();
    }

    public void ShowCurrentStickmanDescription()
    {
        Entry.Instance.infoPopup.Show(CurrentStickmanInfo.name, CurrentStickmanInfo.description, CurrentStickmanInfo.thumbnail);
    }

    public void ReduceHealthByPercentageOfTotal(float percentage)
    {
        // The percentage is of the current health, not the max: 10 percent of 500 remaining is 50.
        // The damage goes to storage, ignores immortality and is flagged to be left out of the
        // damage rate.
        double damage = CurrentHealth * percentage / 100d;

        TakeDamage(damage, true, overrideImmortality: true, notCountInDamageRate: true);
    }

    [ContextMenu("SpawnNewStickman")]
    private void SpawnNewStickman()
    {
        SpawnNewStickman(false);
    }

    public void SpawnNewStickman(bool destroyImmediately, int newStickmanId = -1)
    {
        // Raised before anything changes, so listeners still see the outgoing stickman and the
        // current IsFirstStickman.
        OnBeforeNewStickmanBorn?.Invoke();

        KillCurrentAndSpawnNewStickman(destroyImmediately, newStickmanId);
        // Must follow the spawn, because SetHealthForNewBornStickman calls SetHealth on the new
        // CurrentStickman.
        SetHealthForNewBornStickman();

        currentImmortalTime = maxImmortalTime;

        OnNewStickmanBorn?.Invoke();

        // Cleared last, so health setup and the born listeners still see the first-spawn flag.
        IsFirstStickman = false;
    }

    [ContextMenu("RecenterCurrentStickman")]
    public void RecenterCurrentStickman()
    {
        // Respawns the same kind of stickman without the born events and without touching health,
        // so its health is kept. With no current stickman, it uses the normal selection.
        KillCurrentAndSpawnNewStickman(true, CurrentStickman == null ? -1 : CurrentStickmanInfo.Id);        
    }

    public void RecoverHealth(double amount)
    {
        // Added first and then clamped to the max health.
        CurrentHealth += amount;

        if (CurrentHealth > CurrentMaxHealth)
        {
            CurrentHealth = CurrentMaxHealth;
        }
    }

    /// <summary>
    /// Tells the old stickman to die before the replacement is created. The new stickman is then
    /// counted, announced and marked as encountered.
    /// </summary>
    private void KillCurrentAndSpawnNewStickman(bool destroyImmediately = false, int newStickmanId = -1)
    {
        if (CurrentStickman != null)
        {
            CurrentStickman.Die(destroyImmediately);
        }

        GetStickmanInfo(newStickmanId);

        CurrentStickman = Instantiate(CurrentStickmanInfo.prototype);

        CurrentStickman.gameObject.SetActive(true);

        ExistingStickmanCount++;

        onSpawnAnyStickman.Invoke();

        // Judged by the id that GetStickmanInfo has just stored in LastStickmanId: any id above 0
        // fires the special event.
        if (playerData.LastStickmanId > 0)
        {
            onSpawnSpecialStickman?.Invoke();
        }

        playerData.SetStickmanAsEncountered(CurrentStickmanInfo.Id);
    }

    /// <summary>
    /// Chooses the stickman kind in this priority order. An explicit id wins. Otherwise, on a first
    /// spawn with a stored last id, that id is used again. Otherwise a pending NextStickmanId is
    /// used, and it is consumed. Otherwise the prototype manager's next stickman is used. The
    /// chosen id is always saved as LastStickmanId.
    /// </summary>
    private void GetStickmanInfo(int newStickmanId = -1)
    {
        StickmanPrototypesManager spManager = Entry.Instance.stickmanPrototypesManager;

        if (newStickmanId < 0)
        {
            if (!IsFirstStickman || playerData.LastStickmanId < 0)
            {
                if (playerData.NextStickmanId < 0)
                {
                    CurrentStickmanInfo = spManager.GetNextStickman();
                }
                else
                {
                    CurrentStickmanInfo = spManager.GetStickmanInfo(playerData.NextStickmanId);

                    // Reset to -1 so the queued stickman is used only once, and the summoning
                    // ad-coin tally is cleared with it.
                    playerData.NextStickmanId = -1;
                    playerData.AdCoinsSpentOnSummoning = 0;
                }
            }
            else
            {
                CurrentStickmanInfo = spManager.GetStickmanInfo(playerData.LastStickmanId);
            }
        }
        else
        {
            CurrentStickmanInfo = spManager.GetStickmanInfo(newStickmanId);
        }

        playerData.LastStickmanId = CurrentStickmanInfo.Id;
    }

    private void SetHealthForNewBornStickman()
    {
        // Only a first spawn with positive saved health restores the saved values. A zero saved
        // health falls back to the calculator.
        if (IsFirstStickman && playerData.StickmanCurrentHealth > 0)
        {
            CurrentMaxHealth = playerData.StickmanCurrentMaxHealth;
            CurrentHealth = playerData.StickmanCurrentHealth;
        }
        else
        {
            double health = stickmanHealthCalculator.GetNextMaxHealth();

            // The stickman kind can adjust the calculated base health.
            CurrentMaxHealth = CurrentStickmanInfo.GetCustomHealth(health);

            CurrentHealth = CurrentMaxHealth;
        }

        CurrentStickman.SetHealth();
    }

    [ContextMenu("Test_TakeDamge")]
    private void Test_TakeDamge()
    {
        TakeDamage(test_damgeToBeTaken, toStorage: false);
    }

    [ContextMenu("Test_SpawnStickmanId")]
    private void Test_SpawnStickmanId()
    {
        SpawnNewStickman(true, test_StickmanId);
    }
}
