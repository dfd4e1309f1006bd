/*
 * Decides once per session whether today's daily reward is available, using the date from
 * InternetTime rather than the device clock. The state is kept in statics. On Awake, the tracker
 * waits for the first internet time if none has arrived yet. It then compares today's date with
 * the last collected date and picks the next consecutive day. Collect writes that date and day to
 * player data and raises OnCollected.
 */
using System;
using UnityEngine;

public class DailyRewardTracker : MonoBehaviour
{
    public static event Action OnAvailable;
    public static event Action OnCollected;

    /// <summary>
    /// Stays -1 until Init picks a day; 0 is the first day.
    /// </summary>
    public static int CurrentConsecutiveDay { get; private set; } = -1;
    public static DailyRewardStatus Status { get; private set; } = DailyRewardStatus.Unvailable;

    static DateTime currentDateTime = DateTime.MinValue;

    public void Awake()
    {
        // On first launch the reward counts as already collected for this session, and no wait for
        // internet time is started.
        if (Entry.Instance.IsFirstLaunch)
        {
            Status = DailyRewardStatus.Collected;
            return;
        }

        // LastUpdated stays -1 until a fetch succeeds, so a value of 0 or less means no time is
        // available yet.
        if (InternetTime.LastUpdated <= 0f)
        {
            InternetTime.OnUpdated += InternetTime_OnUpdated;
        }
        else
        {
            Init();
        }
    }

    public static void Collect()
    {
        if(Status != DailyRewardStatus.NotCollected)
        {
            Debug.LogErrorFormat("Tryied collect daily reward when status is {0}", Status);
            return;
        }

        PlayerData playerData = Entry.Instance.playerDataObject.Data;

        // currentDateTime holds only the date part of the internet time.
        playerData.LastTimeCollectedDailyReward = currentDateTime;
        playerData.LastDailyRewardConsecutiveDay = CurrentConsecutiveDay;

        Status = DailyRewardStatus.Collected;

        OnCollected?.Invoke();
    }

    private static void InternetTime_OnUpdated()
    {
        InternetTime.OnUpdated -= InternetTime_OnUpdated;
        Init();
    }

    static void Init()
    {
        currentDateTime = InternetTime.UpdatedDateTime.Date;

        DateTime lastRewardDateTime = Entry.Instance.playerDataObject.Data.LastTimeCollectedDailyReward.Date;

        if(currentDateTime == lastRewardDateTime)
        {
            Status = DailyRewardStatus.Collected;
            return;
        }

        // After the last consecutive day the streak wraps to 0; e.g. with a max of 6, a last day
        // of 6 gives day 0, and a last day of 5 gives day 6.
        if (Entry.Instance.playerDataObject.Data.LastDailyRewardConsecutiveDay >= GameConst.MaxDailyRewardConsecutiveDay)
        {
            CurrentConsecutiveDay = 0;
        }
        else
        {
            CurrentConsecutiveDay = Entry.Instance.playerDataObject.Data.LastDailyRewardConsecutiveDay + 1;
        }

        Status = DailyRewardStatus.NotCollected;

        OnAvailable?.Invoke();
    }
}
