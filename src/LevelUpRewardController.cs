/*
 * Grants rewards from GameBalance on each player level-up. Trial ad coins are given only at one
 * exact level. Free upgrades, free multipliers and ad coins are given on every level at or above
 * their own minimum level.
 */
using UnityEngine;

public class LevelUpRewardController : MonoBehaviour
{
	private PlayerData playerData;
	private GameBalance gameBalance;

	public void Awake()
	{
		playerData = Entry.Instance.playerDataObject.Data;
		gameBalance = Entry.Instance.gameBalance;

		PlayerData.OnPlayerLeveledUp += PlayerData_OnPlayerLeveledUp;
	}

	public void OnDestroy()
	{
		PlayerData.OnPlayerLeveledUp -= PlayerData_OnPlayerLeveledUp;
	}

	private void PlayerData_OnPlayerLeveledUp()
	{
		// The checks are independent, so a single level-up can grant several rewards at once.
		double level = playerData.PlayerLevel;
		if (level == gameBalance.levelToGetTrialAdCoins)
		{
			playerData.AddAdCoins(gameBalance.trialAdCoinsReward);
		}
		if (level >= gameBalance.minLevelToGetFreeUpgrade)
		{
			playerData.AddUnusedFreeUpgrade(gameBalance.freeUpgradeLevelUpReward, false);
		}
		if (level >= gameBalance.minLevelToGetFreeMultiplier)
		{
			playerData.FreeMultiplerCount += gameBalance.freeMultiplierLevelUpReward;
		}
		if (level >= gameBalance.minLevelToGetAdCoins)
		{
			playerData.AddAdCoins(gameBalance.adCoinsLevelUpReward);
		}
	}
}
