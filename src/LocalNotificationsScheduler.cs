/*
 * Queues local notifications each time LocalNotificationsManager raises OnRequestNotification,
 * which happens when the app loses focus. It adds four kinds of notification: a warning before the
 * collect boost expires, a rotating series of reminders, an offline-earnings reminder, and a
 * weapons-corruption notice. It needs LocalNotificationsManager.Instance to exist by Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalNotificationsScheduler : MonoBehaviour
{
    [Header("Collect X2")]
    private const string collectX2Title = "Collect Now 💸!";
    /// <summary>
    /// {0} is filled with expiringTimeInMinutes.
    /// </summary>
    private const string collectX2Body = "Collect Booster is expiring in {0} minutes ⏳. Come and collect now before it is expired 😒.";

    [SerializeField] private int expiringTimeInMinutes = 15;

    [Header("Corruption")]
    [SerializeField] private float weaponsCorruptionDelayInHours = 5;
    private const string weaponsCorruptionTitle = "Weapons are corrupted 😈";
    private const string weaponsCorruptionBody = "Some of your weapons are corrupted 😲. Come on, open the game and fix them now 🛠!";

    [Header("Loop Notif")]
    [SerializeField] private int loopsCount = 10;
    [SerializeField] private int loopNotificationStartInHours = 12;
    [SerializeField] private int loopNotificationInterval = 24;

    private List<LocalNotificationsManager.Notification> loopNotifications = new List<LocalNotificationsManager.Notification>
    {
        new LocalNotificationsManager.Notification { title = "It's meant to be beaten 🙃", content = "Help him! It's been a while since the last time you beat the Stickman. Come and help him with his destiny." },
        new LocalNotificationsManager.Notification { title = "It's getting stronger 😯...", content = "...and it's not a good sign. Come and beat the stickman now!" },
        new LocalNotificationsManager.Notification { title = "What is the point 🤔...", content = "...of keeping the Stickman on your device without beating him up for a very long time? Come and beat it now!" },
        new LocalNotificationsManager.Notification { title = "It's funny 🙄...", content = "...but it's true that the Stickman was born to be beaten 😛. And you, you want entertainment. What a coincidence, huh? Let's go beating him up now!" },
        new LocalNotificationsManager.Notification { title = "It's Beat Stickman 🤪😂...", content = "This game got its name for a reason. Its name isn't \"Install and forget\". So open it up, beat the Stickman up and get your name showing up on the leaderboard." },
    };

    public void Start()
    {
        LocalNotificationsManager.Instance.OnRequestNotification += Instance_OnRequestNotification;
    }

    private void Instance_OnRequestNotification()
    {
        ScheduleCollectX2();
        ScheduleLoop();
        ScheduleCollect();
        ScheduleWeaponsCorruption();
    }

    private void ScheduleCollectX2()
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        System.TimeSpan expireAdvanceTime = System.TimeSpan.FromMinutes(expiringTimeInMinutes);
        // Nothing is queued unless the collect boost is active.
        if (!playerData.IsCollectBoosted)
        {
            return;
        }

        // The stored value is used as ticks. For example, a boost started at 10:00 with a 3600 s
        // duration and a 15 minute advance gives a warning time of 10:45; at 10:30, the delay is
        // 15 minutes.
        System.DateTime  lastTimeCollectBoosted = new System.DateTime(playerData.LastTimeCollectBoosted);
        System.DateTime expireTime = lastTimeCollectBoosted.AddSeconds(Entry.Instance.gameBalance.collectBoostDuration) - expireAdvanceTime;
        System.TimeSpan delay = expireTime - System.DateTime.Now;
        // Skipped when the warning time has already passed.
        if (delay.TotalSeconds <= 0)
        {
            return;
        }

        LocalNotificationsManager.Notification scheduledNotification = new LocalNotificationsManager.Notification()
        {
            content = string.Format(collectX2Body, expiringTimeInMinutes),
            delay = delay,
            title = collectX2Title,
        };

        LocalNotificationsManager.Instance.AddScheduledNotification(scheduledNotification);
    }

    private void ScheduleLoop()
    {
        // The first delay is 12 hours plus loopNotificationStartInHours. With the defaults, that
        // is 24 h, and each of the 10 notifications comes 24 h after the previous one, the last at
        // 240 h.
        System.TimeSpan firstNotificationDelay = System.TimeSpan.FromHours(12 + loopNotificationStartInHours);
        System.TimeSpan delay = firstNotificationDelay;

        int notificationIterator = 0;

        for (int i = 0; i < loopsCount; i++)
        {
            // This copies the struct, so setting its delay leaves the template in the list
            // unchanged.
            LocalNotificationsManager.Notification scheduledNotification = loopNotifications[notificationIterator];
            scheduledNotification.delay = delay;
            LocalNotificationsManager.Instance.AddScheduledNotification(scheduledNotification);

            delay = delay.Add(System.TimeSpan.FromHours(loopNotificationInterval));
            notificationIterator++;
            // The index wraps around, so with 5 templates and 10 loops each template is used
            // twice.
            if (notificationIterator >= loopNotifications.Count)
            {
                notificationIterator = 0;
            }
        }
    }

    private void ScheduleCollect()
    {
        // 12 * 60 * 60 is 43200 seconds, the same 12 hours as the notification delay below.
        double backgroundCoins = Entry.Instance.backgroundMiner.GetBackgroundCoins(12 * 60 * 60, true);

        System.TimeSpan delay = System.TimeSpan.FromHours(12);
        LocalNotificationsManager.Notification scheduledNotification = new LocalNotificationsManager.Notification()
        {
            content = string.Format("Come and collect {0} you've earned while offline 💵.", BigNumberStringUnited.ToLargeNumberString(backgroundCoins)),
            delay = delay,
            title = "It's Collect Time 🤑",
        };
        LocalNotificationsManager.Instance.AddScheduledNotification(scheduledNotification);
    }

    private void ScheduleWeaponsCorruption()
    {
        // No corruption notice is queued when the player has no balls.
        if (Entry.Instance.playerDataObject.Data.BallsCount == 0)
        {
            return;
        }

        LocalNotificationsManager.Notification scheduledNotification = new LocalNotificationsManager.Notification()
        {
            content = weaponsCorruptionBody,
            delay = System.TimeSpan.FromHours(weaponsCorruptionDelayInHours),
            title = weaponsCorruptionTitle,
        };
        LocalNotificationsManager.Instance.AddScheduledNotification(scheduledNotification);
    }
}
