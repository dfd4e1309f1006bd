/*
 * Holds the player's saved state: currencies, experience and level, prestige, stickman progress,
 * boosts, tap and ball upgrades, hats, tap skins and daily reward. Most changes go through
 * properties that clamp values and raise static events, so listeners subscribe once rather than
 * per instance. Per-ball state lives in five parallel lists indexed by ball id. UnlockBall appends
 * to all five together, and CorrectData trims them after loading and pads three of them to the
 * length of ballsLevel. ResetData copies selected fields from a default instance, and its
 * resetCompletely flag decides whether ad coins and prestige coins survive.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TELRANOR;
using FENRADEX.Core;
using FENRADEX.Core.Architecture.WritableData;
using UnityEngine;

[Serializable]
public class PlayerData
{
	// Events.
	public static event Action OnBallsChanged = () => { };
	public static event BallUpgradedHandler OnBallUpgraded;
	public static event TapUpgradedHandler OnTapUpgraded;
	public static event Action OnFreeUpgradeChanged = () => { };
	public static event Action OnUnusedFreeUpgradeChanged = () => { };
	public static event BallCorruptionHandler OnBallCorrupted;
	public static event BallChangedHandler OnBallUnlocked;
	public static event BallChangedHandler OnBallRecovered;
	public static event Action OnPlayerLeveledUp = () => { };
	public static event Action<UpgradeMultiplier> OnUpgradeMultiplierChanged = upgradeMultiplier => { };
	public static event Action OnFreeMultipliersCountChange = () => { };
	public static event AdCoinsAddedHandler OnAdCoinsAdded;
	public static event Action OnAdCoinsChanged = () => { };
	public static event ActiveTapSkinIdChanged OnCurrentTapSkinIdChanged;
	public static event Action OnPresCoinsChanged;
	public static event Action OnLastKnownPlayerNameChanged;
	public static event Action OnNextStickmanChanged;
	
	// Delegates.
	public delegate void BallUpgradedHandler(int ballId, long oldLevel, long newLevel);
	public delegate void TapUpgradedHandler(long oldLevel, long newLevel);
	public delegate void BallCorruptionHandler(int ballId, int themeId);
	public delegate void BallChangedHandler(int ballId);
	public delegate void AdCoinsAddedHandler(int amount);
	public delegate void ActiveTapSkinIdChanged(int currentSkinId);
	
	#region Globals
	/// <summary>
	/// Floor applied by the CurrentDamageRate getter, so a stored rate below 1 still reads as 1.
	/// </summary>
	private const double PlayerMinDamageRate = 1d;
	
	// Currency.
	[Header("Currency")]
	[SerializeField] private double coins;
	[SerializeField] private int adCoins = 0; // Unused.
	/// <summary>
	/// Backing store of the AdCoins property; ResetData keeps it unless resetCompletely is true.
	/// </summary>
	[SerializeField] private int adCoinsMobile = 0;

	// Player.
	[Header("Player")]
	[SerializeField] private double playerExp;
	[SerializeField] private double playerLevel;
	[SerializeField] private double currentDamageRate;
	[SerializeField] private string lastKnownPlayerName = "";

	// Prestige.
	[Header("Prestige")]
	[SerializeField] private double presCoins;
	/// <summary>
	/// Prestige coins earned but not yet banked; a partial ResetData moves them into presCoins.
	/// </summary>
	[SerializeField] private double rawPresCoins;
	[SerializeField] private int resetsCount;
	
	// Stickmen.
	[Header("Stickman")]
	[SerializeField] private int lastStickmanId = -1;
	[SerializeField] private double stickmanCurrentHealth = -99;
	[SerializeField] private double stickmanCurrentMaxHealth = -99;
	[SerializeField] private int stickmanCurrentHat = -99;
	[SerializeField] private double stickmanLastMaxHealth;
	[SerializeField] private double stickmanLastLifeTime = -99;
	[SerializeField] private int stickmanKilledCount;
	[SerializeField] private int nextStickmanId = -1;
	[SerializeField] private int adCoinsSpentOnSummoning;
	/// <summary>
	/// Stickman ids with no duplicates, because SetStickmanAsEncountered checks Contains before
	/// adding.
	/// </summary>
	[SerializeField] private List<int> encounteredStickman = new List<int>();
	
	// Lucky wheel.
	[Header("Lucky wheel")]
	[SerializeField] private int luckyWheelSpinsCount = 0;
	[SerializeField] private int luckyWheelWinCount = 0;
	[SerializeField] private int luckyWheelLoseCount = 0;
	
	#region Time
	[Header("Time log")]
	[SerializeField] private long lastTimeSaved = -99;
	[SerializeField] private long installTime = -1;
	[SerializeField] private float timeSpentInGame;
	public long lastTimeGetSteamDailyAdCoins = -99;
	#endregion

	#region Daily Reward
	[Header("Daily Reward")] 
	[SerializeField] private long lastTimeCollectedDailyReward = -1;
	[SerializeField] private int lastDailyRewardConsecutiveDay = -1;
	#endregion
	
	#region Free Stuff
	[Header("Free stuff")]
	[SerializeField] private int freeUpgradesCount;
	[SerializeField] private int unusedFreeUpgradesCount;
	[SerializeField] private bool sharedFacebookForFreeUpgrade = false;
	[SerializeField] private int freeMultiplerCount;
	#endregion
	
	#region Tap
	[Header("Tap")]
	[SerializeField] private long tapLevel = 0;
	[SerializeField] private bool isTapBoosted;
	/// <summary>
	/// Boost timestamps are stored as DateTime ticks; DateTime.MinValue.Ticks is 0.
	/// </summary>
	[SerializeField] private long lastTimeTapBoosted = DateTime.MinValue.Ticks;
	[SerializeField] private double tapMultiplier = 1;
	#endregion

	#region Tap Skins
	[Header("Tap skin")] 
	[SerializeField] private int currentTapSkinId;
	/// <summary>
	/// Indexed by tap skin id; CorrectTapSkinUnlockedStatus marks skin 0 unlocked on an empty list
	/// and pads the list to the number of configured skins.
	/// </summary>
	[SerializeField] private List<bool> tapSkinUnlockedStatus;
	#endregion
	
	#region Collect
	[Header("Collect")]
	[SerializeField] private bool isCollectBoosted;
	[SerializeField] private long lastTimeCollectBoosted = DateTime.MinValue.Ticks;
	#endregion

	#region Bossfight
	[Header("Bossfight")]
	[SerializeField] private int bossCoins;
	#endregion

	#region Hats
	[Header("Hats")]
	[SerializeField] private int hatDropsCount = 0; // Not reset after delete, only for logging.
	[SerializeField] private int hatScore;
	/// <summary>
	/// Indexed by hat id and grown on demand by AddHat.
	/// </summary>
	[SerializeField] private List<int> hatsCount;
	#endregion

	#region Blood Trail
	[Header("Blood trail")]
	[SerializeField] private bool purchasedBloodtrail;
	[SerializeField] private bool enableBloodtrail = false;
	#endregion

	#region Hold Level

	[Header("Hold level")] 
	[SerializeField] private int holdLevel = -1;
	#endregion
	
	#region Other Global
	[Header("Other")]
	[SerializeField] private UpgradeMultiplier upgradeMultiplier;
	[SerializeField] private long debrisScore;
	[SerializeField] private bool isBatterySaverOn;
	#endregion
	
	#endregion

	#region Ball
	[Header("Balls")]
	[SerializeField] private bool isBallBoosted;
	[SerializeField] private long lastTimeBallBoosted = DateTime.MinValue.Ticks;
	/// <summary>
	/// The five ball lists are parallel and indexed by ball id, so an entry added to one must be
	/// added to all of them, as UnlockBall does.
	/// </summary>
	[SerializeField] private List<long> ballsLevel = new List<long>();
	[SerializeField] private List<bool> ballsEnable = new List<bool>();
	[SerializeField] private List<double> ballsMultiplier = new List<double>();
	[SerializeField] private List<int> ballsCorruptionThemeId = new List<int>();
	/// <summary>
	/// A value of -1 means the ball is not corrupted; 0 or above means it is corrupted, and the
	/// value is its recovery progress.
	/// </summary>
	[SerializeField] private List<float> ballsRecoverProgress = new List<float>();
	#endregion
	// End.


	#region Variables
	// Other.
	public double coinsStorage;
	public double backgroundStorage;
	public double unreceivedRawPresCoinsByIdling;
	#endregion


	#region Acceses
	/// <summary>
	/// Returns false here; it gates the free-upgrade branches in UnlockBall, AddUnusedFreeUpgrade
	/// and UseUnusedFreeUpgrade.
	/// </summary>
	public bool IsUnlockedMasterWeapon => false;
	
	// Global.
	public int BallsCount => ballsLevel != null ? ballsLevel.Count : 0;
	public double PlayerLevel
	{
		get => playerLevel;
		private set => playerLevel = value;
	}

	#region Currencies
	// Coins.
	public double Coins
	{
		get => coins;
		// Clamps at zero, so subtracting more than the balance stores 0 rather than a negative
		// value.
		private set => coins = (value > 0 ? value : 0);
	}
	
	/// <summary>
	/// All or nothing: with 100 coins, spending 150 returns false and leaves the balance at 100.
	/// </summary>
	public bool SpendCoins(double amount)
	{
		if (Coins >= amount)
		{
			Coins -= amount;
			return true;
		}

		return false;
	}
	
	// Exp.
	public double PlayerExp
	{
		get => playerExp;
		private set => playerExp = value;
	}
	
	// Tap.
	public double TapValue => Entry.Instance.gameBalance.GetTapValue(TapLevel);

	public long TapLevel{
	    get => tapLevel; 
	    set => tapLevel = value; 
	}
	public bool IsTapBoosted
	{
		get => isTapBoosted;
		set => isTapBoosted = value;
	}
	public long LastTimeTapBoosted
	{
		get => lastTimeTapBoosted;
		set => lastTimeTapBoosted = value;
	}
	
	// Ball.
	public bool IsBallBoosted
	{
		get => isBallBoosted;
		set => isBallBoosted = value;
	}
	public long LastTimeBallBoosted
	{
		get => lastTimeBallBoosted;
		set => lastTimeBallBoosted = value;
	}
	
	// Collect.
	public bool IsCollectBoosted
	{
		get => isCollectBoosted;
		set => isCollectBoosted = value;
	}
	public long LastTimeCollectBoosted
	{
		get => lastTimeCollectBoosted;
		set => lastTimeCollectBoosted = value;
	}
	
	// Time.
	public long LastTimeSaved
	{
		get => lastTimeSaved;
		set => lastTimeSaved = value;
	}

	public float TimeSpentInGame
	{
		get => timeSpentInGame;
		private set => timeSpentInGame = value;
	}

	public long InstallTime
	{
		get => installTime;
		private set => installTime = value;
	}

	// Lucky Wheel.
	public int LuckyWheelSpinsCount
	{
		get => luckyWheelSpinsCount;
		private set => luckyWheelSpinsCount = value;
	}
	public int LuckyWheelWinCount
	{
		get => luckyWheelWinCount;
		private set => luckyWheelWinCount = value;
	}
	public int LuckyWheelLoseCount
	{
		get => luckyWheelLoseCount;
		private set => luckyWheelLoseCount = value;
	}
	
	// Free stuff.
	public UpgradeMultiplier UpgradeMultiplier
	{
		get => upgradeMultiplier;
		set
		{
			upgradeMultiplier = value;
			OnUpgradeMultiplierChanged(value);
		}
	}
	public bool HasFreeUpgrade => freeUpgradesCount > 0;
	public int FreeUpgradesCount
	{
		get => freeUpgradesCount;
		// Negative values are stored as 0, and the change event fires on every assignment, even
		// when the value is unchanged.
		set { freeUpgradesCount = Mathf.Max(value, 0); OnFreeUpgradeChanged(); }
	}
	public int UnusedFreeUpgradesCount
	{
		get => unusedFreeUpgradesCount;
		// Unlike FreeUpgradesCount, this setter does not clamp; AddUnusedFreeUpgrade and
		// UseUnusedFreeUpgrade keep the value in range.
		private set { unusedFreeUpgradesCount = value; OnUnusedFreeUpgradeChanged(); }
	}
	public bool SharedFacebookForFreeUpgrade
	{
		get => sharedFacebookForFreeUpgrade;
		set => sharedFacebookForFreeUpgrade = value;
	}
	
	// Ad coins.
	public int AdCoins
	{
		// Reads adCoinsMobile; the adCoins field is not used here.
		get => adCoinsMobile;
		private set
		{
			// A save is requested and OnAdCoinsChanged fires only when the value actually differs,
			// so adding 0 does neither.
			bool changed = (adCoinsMobile != value);
			adCoinsMobile = value;

			if (changed)
			{
				Entry.Instance.playerDataSaver.SaveThisFrame = true;
				OnAdCoinsChanged();
			}
		}
	}
	
	// Free multiplers count.
	public int FreeMultiplerCount
	{
		get => freeMultiplerCount;
		set { freeMultiplerCount = value; OnFreeMultipliersCountChange(); }
	}
	
	// Tap multiplier.
	public double TapMultiplier { get => tapMultiplier; set => tapMultiplier = value; }
	
	// Bossfight.
	public int BossCoins
	{
		get => bossCoins;
		set => bossCoins = value;
	}

	// Double.
	public double StickmanLastLifeTime { get => stickmanLastLifeTime; set => stickmanLastLifeTime = value; }
	public double StickmanLastMaxHealth { get => stickmanLastMaxHealth; set => stickmanLastMaxHealth = value; }
	public double CurrentDamageRate
	{
		// The getter never returns less than 1. The setter keeps the larger of the new and stored
		// values, so the rate only rises: with 3 stored, setting 2 leaves 3. Only ResetData lowers
		// it.
		get => Math.Max(currentDamageRate, PlayerMinDamageRate);
		set => currentDamageRate = Math.Max(value, currentDamageRate);
	}

	// Integer.
	public int StickmanKilledCount { get => stickmanKilledCount; set => stickmanKilledCount = value; }
	public int HatScore { get => hatScore; private set => hatScore = value; }
	public List<int> HatsCount { get => hatsCount; private set => hatsCount = value; }
	public int HatDropsCount { get => hatDropsCount; set => hatDropsCount = value; }
	public double StickmanCurrentHealth { get => stickmanCurrentHealth; set => stickmanCurrentHealth = value; }
	public double StickmanCurrentMaxHealth { get => stickmanCurrentMaxHealth; set => stickmanCurrentMaxHealth = value; }
	public int StickmanCurrentHat { get => stickmanCurrentHat; set => stickmanCurrentHat = value; }
	public long DebrisScore { get => debrisScore; set => debrisScore = value; }
	public bool IsBatterySaverOn { get => isBatterySaverOn; set => isBatterySaverOn = value; }

	public double PresCoins
	{
		get => presCoins;
		private set => presCoins = value;
	}
	public double RawPresCoins
	{
		get => rawPresCoins;
		// Negative assignments are ignored and the previous value is kept.
		set => rawPresCoins = (value < 0 ? rawPresCoins : value);
	}

	public int ResetsCount{ get => resetsCount; set => resetsCount = value; }
	
	// Bool.
	public bool EnableBloodtrail { get => enableBloodtrail; set => enableBloodtrail = value; }
	public bool PurchasedBloodtrail
	{
		get => purchasedBloodtrail;
		private set => purchasedBloodtrail = value;
	}

	// Last Stickman ID.
	public int LastStickmanId { get => lastStickmanId; set => lastStickmanId = value; }
	public int HoldLevel
	{
		get => holdLevel;
		private set => holdLevel = value;
	}

	public int CurrentTapSkinId
	{
		get => currentTapSkinId;
		set
		{
			currentTapSkinId = value;
			OnCurrentTapSkinIdChanged?.Invoke(value);
		}
	}

	#region Daily Reward
	public DateTime LastTimeCollectedDailyReward
	{
		// Ticks of 0 or less, including the initial -1, read as DateTime.MinValue.
		get => lastTimeCollectedDailyReward > 0 ? new DateTime(lastTimeCollectedDailyReward) : DateTime.MinValue;
		set => lastTimeCollectedDailyReward = value.Ticks;
	}
	public int LastDailyRewardConsecutiveDay
	{
		get => lastDailyRewardConsecutiveDay;
		set => lastDailyRewardConsecutiveDay = value;
	}
	#endregion

	public string LastKnownPlayerName
	{
		get => lastKnownPlayerName;
		set
		{
			lastKnownPlayerName = value;
			OnLastKnownPlayerNameChanged?.Invoke();
		}
	}

	public int NextStickmanId
	{
		get => nextStickmanId;
		set
		{
			// Returns early so the event fires only on a real change.
			if (nextStickmanId == value) return;

			nextStickmanId = value;
			OnNextStickmanChanged?.Invoke();
		}
	}

	public int EncounteredStickmansCount => encounteredStickman.Count;

	public int AdCoinsSpentOnSummoning
	{
		get => adCoinsSpentOnSummoning;
		set => adCoinsSpentOnSummoning = value;
	}
	#endregion
	#endregion
	// End.

	
	#region Methods
	// Add.
	public void AddCoins(double value)
	{
		// Goes through the Coins setter, so the result is clamped at zero.
		Coins += value;
	}
	
	/// <summary>
	/// Experience is added first, so TryLevelUp sees the new total.
	/// </summary>
	public void AddExp(double value)
	{
		PlayerExp += value;
		TryLevelUp();
	}
	
	/// <summary>
	/// Spends experience level by level until the remainder is below the next requirement. For
	/// example, at level 1 with a requirement of 100 and 250 exp, the player reaches level 2 with
	/// 150 exp; if level 2 needs 120, the player reaches level 3 with 30. The level-up event,
	/// leaderboard report and analytics fire once per call, however many levels were gained.
	/// </summary>
	private int TryLevelUp()
	{
		int levelsCount = 0;
		double levelMaxExp = Entry.Instance.gameBalance.GetLevelMaxExp(playerLevel);
		while (PlayerExp >= levelMaxExp)
		{
			playerLevel++;
			PlayerExp -= levelMaxExp;
			levelsCount++;
			levelMaxExp = Entry.Instance.gameBalance.GetLevelMaxExp(playerLevel);
		}

		if (levelsCount > 0)
		{
			OnPlayerLeveledUp();
			MultiLeaderboard.ReportLevelToLeaderboards();
			MyAnalytics.LogPlayerLevel((int)PlayerLevel);
		}

		return levelsCount;
	}

	/// <summary>
	/// Writes the field directly, so there is no clamp here; CorrectData raises negative totals to
	/// 0 on load.
	/// </summary>
	public void AddPresCoins(double amount)
	{
		presCoins += amount;
		OnPresCoinsChanged?.Invoke();
	}
	
	// Ball.
	public long GetBallLevel(int ballId)
	{
		// Ids at or past the number of unlocked balls return -1 instead of throwing.
		if (ballId < ballsLevel.Count)
		{
			return ballsLevel[ballId];
		}
		else
		{
			return -1;
		}
	}
	
	/// <summary>
	/// Locked ids report a neutral 1.0 multiplier.
	/// </summary>
	public double GetBallFinalMultiplier(int ballId)
	{
		if (ballId < ballsMultiplier.Count)
		{
			return ballsMultiplier[ballId];
		}
		else
		{
			return 1.0d;
		}
	}

	/// <summary>
	/// The ball must already be unlocked, or the list indexer throws. Both events fire after the
	/// level is stored, so listeners read the new value.
	/// </summary>
	public void UpgradeBall(int ballId, long levelsCount = 1)
	{
		long oldLevel = ballsLevel[ballId];
		long newLevel = ballsLevel[ballId] + levelsCount;
		ballsLevel[ballId] = newLevel;
		OnBallsChanged();
		OnBallUpgraded?.Invoke(ballId, oldLevel, newLevel);
		MyAnalytics.LogUpgradeBall(ballId, levelsCount, newLevel);
	}

	public void UnlockBall(int ballId)
	{
		// Appends only when ballId is the next free index, so balls unlock strictly in order. With
		// 3 balls, UnlockBall(3) adds a fourth ball, while UnlockBall(5) or UnlockBall(1) changes
		// nothing.
		if (ballId == ballsLevel.Count)
		{
			ballsLevel.Add(0);
			ballsEnable.Add(true);
			ballsMultiplier.Add(1.0d);
			ballsCorruptionThemeId.Add(0);
			ballsRecoverProgress.Add(-1); // -1 means empty.
			OnBallsChanged();
			OnBallUnlocked?.Invoke(ballId);
		}

		if (IsUnlockedMasterWeapon)
		{
			FreeUpgradesCount = 0;
			UnusedFreeUpgradesCount = 0;
		}
	}
	
	// Lucky wheel
	public void AddLuckyWheelResult(bool win)
	{
		LuckyWheelSpinsCount++;

		if (win == true)
		{
			LuckyWheelWinCount++;
		}
		else
		{
			LuckyWheelLoseCount++;
		}
	}
	
	// Time
	public void AddTimeSpentInGame(float seconds)
	{
		TimeSpentInGame += seconds;
	}
	
	/// <summary>
	/// Sets the time only while it still holds a negative value, such as the initial -1, so later
	/// calls return false and keep the first install time, taken in local time.
	/// </summary>
	public bool TrySetNowAsInstallTime()
	{
		if (installTime < 0)
		{
			installTime = DateTime.Now.Ticks;
			return true;
		}

		return false;
	}
	
	public bool IsBallEnable(int ballId)
	{
		return ballsEnable[ballId];
	}
	
	public void SetBallEnable(int ballId, bool enable)
	{
		ballsEnable[ballId] = enable;
	}
	
	public bool DidEncounterStickman(int id)
	{
		return encounteredStickman.Contains(id);
	}
	
	/// <summary>
	/// Skips ids that are already present, which keeps the list free of duplicates.
	/// </summary>
	public void SetStickmanAsEncountered(int stickmanId)
	{
		if (DidEncounterStickman(stickmanId)) return;
		encounteredStickman.Add(stickmanId);
	}
	#endregion


	#region Data
	/// <summary>
	/// Repairs loaded data. The null-list corrections run first, before any Count below is read.
	/// Trimming runs before padding, so padding targets the already-trimmed length of ballsLevel.
	/// </summary>
	public void CorrectData()
	{
		ListHelper.CorrectNullList(ref ballsLevel);
		ListHelper.CorrectNullList(ref ballsEnable);
		ListHelper.CorrectNullList(ref ballsMultiplier);
		ListHelper.CorrectNullList(ref hatsCount);
		ListHelper.CorrectNullList(ref ballsCorruptionThemeId);
		ListHelper.CorrectNullList(ref ballsRecoverProgress);
		ListHelper.CorrectNullList(ref encounteredStickman);

		RemoveRedundantWeapons();
		// Pads with neutral values: a 1x multiplier, theme 0 and -1 (not corrupted); ballsEnable
		// is not padded here.
		CorrectListSize(ballsMultiplier, 1d);
		CorrectListSize(ballsCorruptionThemeId, 0);
		CorrectListSize(ballsRecoverProgress, -1f);
		CorrectTapSkinUnlockedStatus();

		if (RawPresCoins < 0)
		{
			RawPresCoins = 0;
		}
		if (PresCoins < 0)
		{
			PresCoins = 0;
		}
	}
	
	/// <summary>
	/// Example: with 4 levels and a list of 2, two copies of value are added.
	/// </summary>
	private void CorrectListSize<T>(List<T> list, T value)
	{
		while (list.Count < ballsLevel.Count) list.Add(value);
	}

	private void RemoveRedundantWeapons()
	{
		// AllBallsCount must be a compile-time constant to be assigned to a local const.
		const int defaultWeaponsCount = GameConst.AllBallsCount;
		while (ballsLevel.Count > defaultWeaponsCount) ballsLevel.RemoveAt(ballsLevel.Count - 1);
		while (ballsEnable.Count > defaultWeaponsCount) ballsEnable.RemoveAt(ballsEnable.Count - 1);
		while (ballsMultiplier.Count > defaultWeaponsCount) ballsMultiplier.RemoveAt(ballsMultiplier.Count - 1);
		while (ballsCorruptionThemeId.Count > defaultWeaponsCount) ballsCorruptionThemeId.RemoveAt(ballsCorruptionThemeId.Count - 1);
		while (ballsRecoverProgress.Count > defaultWeaponsCount) ballsRecoverProgress.RemoveAt(ballsRecoverProgress.Count - 1);
	}
	
	private void CorrectTapSkinUnlockedStatus()
	{
		if (tapSkinUnlockedStatus == null)
		{
			tapSkinUnlockedStatus = new List<bool>();
		}
		
		if (tapSkinUnlockedStatus.Count == 0)
		{
			tapSkinUnlockedStatus.Add(true);
		}

		// Needs Entry.Instance and its tap skin settings to be available when data loads.
		var tapSkinsCount = Entry.Instance.tapSkinsSetting.Count;
		while (tapSkinUnlockedStatus.Count < tapSkinsCount)
		{
			tapSkinUnlockedStatus.Add(false);
		}
	}
	#endregion


	#region Methods
	/// <summary>
	/// Returns early once the stored count is at or above the cap. Otherwise, with a cap of 5, a
	/// count of 4 and count = 3, forceLimit false stores 5 and forceLimit true stores 7.
	/// </summary>
	public void AddUnusedFreeUpgrade(int count = 1, bool forceLimit = false)
	{
		if (IsUnlockedMasterWeapon) return;

		if (UnusedFreeUpgradesCount >= Entry.Instance.gameBalance.maxUnusedFreeUpgrades) return;

		if (forceLimit == false)
		{
			UnusedFreeUpgradesCount = Mathf.Min(UnusedFreeUpgradesCount + count, Entry.Instance.gameBalance.maxUnusedFreeUpgrades);
		}
		else
		{
			UnusedFreeUpgradesCount += count;
		}
	}

	/// <summary>
	/// Moves free upgrades from the unused pool to the usable pool, all or nothing; both properties
	/// raise their own change events.
	/// </summary>
	public bool UseUnusedFreeUpgrade(int count = 1)
	{
		if (IsUnlockedMasterWeapon) return false;

		if (UnusedFreeUpgradesCount >= count)
		{
			UnusedFreeUpgradesCount -= count;
			FreeUpgradesCount += count;
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public bool SpendAdCoins(int amount)
	{
		if (AdCoins >= amount)
		{
			// Subtracting through AdCoins flags a save and raises the change event.
			AdCoins -= amount;
			return true;
		}

		return false;
	}

	public void AddAdCoins(int amount)
	{
		AdCoins += amount;
		// Raised after AdCoins has stored the value and raised its own change event, so handlers
		// see the new balance.
		OnAdCoinsAdded?.Invoke(amount);
	}
	
	public void AddFreeMultiplier(int amount)
	{
		FreeMultiplerCount += amount;
	}
	
	/// <summary>
	/// Multipliers compound: applying 2 and then 3 gives 6 times the starting value.
	/// </summary>
	public void MultiplyTap(double multiplier)
	{
		tapMultiplier *= multiplier;
	}
	
	public void UpgradeTap(long levelsCount)
	{
		long oldLevel = TapLevel;
		long newLevel = TapLevel + levelsCount;
		TapLevel = newLevel;
		// Unlike UpgradeBall, this raises no OnBallsChanged event and logs no analytics.
		OnTapUpgraded?.Invoke(oldLevel, newLevel);
	}

	public void MultiplyBall(int ballId, double multiplier)
	{
		// Compounds like MultiplyTap; the ball id must already exist in the list.
		ballsMultiplier[ballId] *= multiplier;
	}
	
	public void AddHat(int hatId, int amount = 1)
	{
		if (HatsCount == null) HatsCount = new List<int>();
		
		while (HatsCount.Count <= hatId) HatsCount.Add(0);

		HatsCount[hatId] += amount;
		// Score grows by the hat's per-unit score times amount.
		HatScore += Entry.Instance.hatsSetting.GetScore(hatId) * amount;
	}

	public void CorruptBall(int ballId, int themeId)
	{
		// Setting progress to 0 is what marks the ball as corrupted (see ballsRecoverProgress).
		ballsRecoverProgress[ballId] = 0;
		ballsCorruptionThemeId[ballId] = themeId;
		OnBallCorrupted?.Invoke(ballId, themeId);
		MyAnalytics.LogBallCorrupted();
	}

	public void GetBallCorruptionInfo(int ballId, out float recoverProgress, out int themeId)
	{
		if (ballId < ballsRecoverProgress.Count)
		{
			recoverProgress = ballsRecoverProgress[ballId];
			themeId = ballsCorruptionThemeId[ballId];
		}
		else
		{
			// Out-of-range ids report the same values as an uncorrupted ball.
			recoverProgress = -1;
			themeId = 0;
		}
	}

	public void SetBallRecoverProgress(int ballId, float recoverProgress)
	{
		float oldRecoverProgress = ballsRecoverProgress[ballId];
		ballsRecoverProgress[ballId] = recoverProgress;

		// Raises the recovery event and analytics only on a change from corrupted (0 or above) to
		// uncorrupted (negative), so setting -1 on a ball that is already uncorrupted does
		// nothing.
		if (oldRecoverProgress >= 0 && recoverProgress < 0)
		{
			OnBallRecovered?.Invoke(ballId);
			MyAnalytics.LogBallRecovered();
		}
	}

	public bool IsBallCorrupted(int ballId)
	{
		if (ballId >= ballsRecoverProgress.Count)
		{
			return false;
		}

		return ballsRecoverProgress[ballId] >= 0;
	}

	public void UnlockBloodtrail()
	{
		PurchasedBloodtrail = true;
	}

	public void UpgradeHoldLevel(int levelsCount = 1)
	{
		HoldLevel += levelsCount;

		// The clamp is applied after adding, so any overshoot lands exactly on
		// GameBalance.HoldLevelMax; there is no lower bound.
		if (holdLevel > GameBalance.HoldLevelMax) holdLevel = GameBalance.HoldLevelMax;
	}

	public void UncorruptBall(int ballId)
	{
		// Routed through SetBallRecoverProgress so the recovery event and analytics fire.
		SetBallRecoverProgress(ballId, -1);
	}

	public bool IsTapSkinUnlocked(int skinId)
	{
		// skinId must be below the length set by CorrectTapSkinUnlockedStatus, or the indexer
		// throws.
		return tapSkinUnlockedStatus[skinId];
	}

	public void UnlockTapSkin(int skinId)
	{
		tapSkinUnlockedStatus[skinId] = true;
	}
	
	/// <summary>
	/// Restores progress from defaultData but leaves other fields untouched, including the time
	/// log, lucky wheel, hats, tap skins, blood trail, hold level, daily reward, resets count and
	/// player name. When resetCompletely is false, ad coins are kept and raw prestige coins are
	/// banked: presCoins 10 with raw 4 becomes 14, with raw 0. When it is true, both come from the
	/// default.
	/// </summary>
	public void ResetData(PlayerData defaultData, bool resetCompletely)
	{
		Coins = defaultData.Coins;
		if (resetCompletely)
		{
			adCoins = defaultData.adCoins;
			adCoinsMobile = defaultData.adCoinsMobile;
		}
		playerExp = defaultData.playerExp;
		playerLevel = defaultData.playerLevel;
		currentDamageRate = defaultData.currentDamageRate;
		if (resetCompletely == false)
		{
			presCoins += rawPresCoins;
			rawPresCoins = 0;
		}
		else
		{
			presCoins = defaultData.presCoins;
			rawPresCoins = defaultData.rawPresCoins;
		}
		lastStickmanId = defaultData.lastStickmanId;
		stickmanCurrentHealth = defaultData.stickmanCurrentHealth;
		stickmanCurrentMaxHealth = defaultData.stickmanCurrentMaxHealth;
		stickmanCurrentHat = defaultData.stickmanCurrentHat;
		stickmanLastMaxHealth = defaultData.stickmanLastMaxHealth;
		stickmanLastLifeTime = defaultData.stickmanLastLifeTime;
		stickmanKilledCount = defaultData.stickmanKilledCount;
		// Assigned to the field directly, so OnNextStickmanChanged does not fire.
		nextStickmanId = defaultData.NextStickmanId;
		ListHelper.CopyList(ref defaultData.encounteredStickman, ref encounteredStickman);
		
		// These three go through their properties, so their change events fire.
		FreeUpgradesCount = 0;
		UnusedFreeUpgradesCount = 0;
		FreeMultiplerCount = 0;
		tapLevel = defaultData.tapLevel;
		// Boost flags are cleared outright, while the boost timestamps are taken from the default
		// instance.
		isTapBoosted = false;
		lastTimeTapBoosted = defaultData.lastTimeTapBoosted;
		tapMultiplier = defaultData.tapMultiplier;
		isCollectBoosted = false;
		lastTimeCollectBoosted = defaultData.lastTimeCollectBoosted;

		bossCoins = defaultData.bossCoins;

		isBallBoosted = false;
		lastTimeBallBoosted = defaultData.lastTimeBallBoosted;

		// The ball lists are taken from the default instance through ListHelper.CopyList, which
		// sets the number of unlocked balls back to the default.
		ListHelper.CopyList(ref defaultData.ballsLevel, ref ballsLevel);
		ListHelper.CopyList(ref defaultData.ballsEnable, ref ballsEnable);
		ListHelper.CopyList(ref defaultData.ballsMultiplier, ref ballsMultiplier);
		ListHelper.CopyList(ref defaultData.ballsCorruptionThemeId, ref ballsCorruptionThemeId);
		ListHelper.CopyList(ref defaultData.ballsRecoverProgress, ref ballsRecoverProgress);

		coinsStorage = defaultData.coinsStorage;
		backgroundStorage = defaultData.backgroundStorage;
		unreceivedRawPresCoinsByIdling = defaultData.unreceivedRawPresCoinsByIdling;
	}
	#endregion
}
