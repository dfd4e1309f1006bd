/*
 * Schedules timed bonus offers. After each interval it waits until the global conditions allow an
 * offer, activates one randomly chosen bonus that can run, and keeps ActiveBonus set until that
 * bonus finishes. MainLoop waits for TryActivateBonus to complete, so the next interval starts
 * only after the previous offer ends. A reset finishes every bonus and restarts the loop from
 * scratch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TELRANOR;

public class TimedBonusManager : MonoBehaviour
{
    public TimedBonus ActiveBonus { get; private set; }

    [SerializeField]
    private float interval = 90f;
    [SerializeField]
    private float recheckInterval = 5f;
    [Space]
    [SerializeField]
    private int minPlayerLevel = 1;
    [Space]
    [SerializeField]
    private List<TimedBonus> timedBonuses = new List<TimedBonus>();

    [Header("Test")]
    [SerializeField]
    private int test_bonusId = 1;

    private List<TimedBonus> tmpTimedBonuses = new List<TimedBonus>();


    public void Awake()
    {
        for (int i = 0; i < timedBonuses.Count; i++)
        {
            // Each bonus's list index becomes its analytics id and is also the value
            // TryActivateBonus accepts as bonusId.
            timedBonuses[i].Init(i);
        }

        StartCoroutine(MainLoop());

        Resetter.OnReset += Resetter_OnReset;
    }

    public void OnDestroy()
    {
        Resetter.OnReset -= Resetter_OnReset;
    }

    private void Resetter_OnReset()
    {
        foreach (TimedBonus bonus in timedBonuses)
        {
            bonus.Finish();
        }

        ActiveBonus = null;

        // Stops the running MainLoop and any pending TryActivateBonus before starting a fresh
        // loop, so the interval restarts from zero.
        StopAllCoroutines();

        StartCoroutine(MainLoop());
    }

    private IEnumerator MainLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(interval);

            yield return StartCoroutine(TryActivateBonus());
        }
    }

    private IEnumerator TryActivateBonus(int bonusId = -1)
    {
        TimedBonus bonus = GetBonusToActivate(bonusId);

        // Polls every recheckInterval real seconds. A bonus found inside this loop is activated
        // only after that wait.
        while (bonus == null)
        {
            bonus = GetBonusToActivate(bonusId);

            yield return new WaitForSecondsRealtime(recheckInterval);
        }

        bonus.Activate();
        ActiveBonus = bonus;

        while (bonus.IsActive)
        {
            yield return null;
        }

        ActiveBonus = null;
    }

    private TimedBonus GetBonusToActivate(int bonusId = -1)
    {

        if (ShouldActivateAnyBonus() == false)
        {
            return null;
        }

        return GetBonusToActivateFromList(bonusId);
    }

    private TimedBonus GetBonusToActivateFromList(int bonusId = -1)
    {
        tmpTimedBonuses.Clear();
        // A non-negative id restricts the draw to that single bonus; the default of -1 considers
        // all of them.
        if (bonusId >= 0)
        {
            tmpTimedBonuses.Add(timedBonuses[bonusId]);
        }
        else
        {
            foreach (TimedBonus bonus in timedBonuses)
            {
                tmpTimedBonuses.Add(bonus);
            }
        }

        TimedBonus targetBonus = null;
        // Draws candidates at random until one passes CanActivateNow, and returns null when none
        // qualifies. The loop ends only by finding a bonus or emptying the list, so it relies on
        // TakeRandomItem removing the item it returns.
        while (tmpTimedBonuses.Count > 0)
        {
            targetBonus = ListHelper.TakeRandomItem(tmpTimedBonuses);

            if (targetBonus.CanActivateNow() == false)
            {
                targetBonus = null;
                continue;
            }
            else
            {
                break;
            }
        }

        return targetBonus;
    }

    /// <summary>
    /// Global gates shared by all bonuses: no wheel spin, a rewarded ad available, level at least
    /// minPlayerLevel, no popup and no full-screen ad showing.
    /// </summary>
    private bool ShouldActivateAnyBonus()
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;

        if (LuckyWheelSpinner.IsSpinning)
        {
            return false;
        }

        if (FMod.RewardedAds.IsAvailable == false)
        {
            return false;
        }

        if (playerData.PlayerLevel < minPlayerLevel)
        {
            return false;
        }

        if (Entry.Instance.IsAnyPopupShowing())
        {
            return false;
        }

        if (Entry.Instance.showingFullAdsTracker.IsShowingFullAds)
        {
            return false;
        }

        return true;
    }

    public void TryFinishActiveBonus()
    {
        ActiveBonus?.Finish();
    }
}
