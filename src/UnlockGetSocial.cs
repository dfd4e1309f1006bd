/*
 * Stores in PlayerPrefs whether GetSocial features are unlocked, and loads it lazily on the first
 * read of Unlocked or on Awake. The flag turns on by itself once the player has at least 5 balls;
 * this is checked at init and on each ball unlock. Other code can also set it. Setting it true
 * raises OnUnlockedGetSocial, once per change. Each component instance invokes the UnityEvent that
 * matches the current state, and switches to the unlocked one when the event fires.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class UnlockGetSocial : MonoBehaviour
{
    private const string UnlockedKey = "UnlockedGetSocialKey";
    private const int MinBallCountToUnlock = 5;
    
    private static bool unlocked;
    private static bool inited;
    public static event Action OnUnlockedGetSocial;

    [SerializeField]
    private UnityEvent notUnlockedDelegate;
    [SerializeField]
    private UnityEvent unlockedDelegate;

    public static bool Unlocked
    {
        get
        {
            TryInit();
            return unlocked;
        }
        set
        {
            // Writing the same value again does nothing: no save and no event.
            if (unlocked != value)
            {
                unlocked = value;
                PlayerPrefs.SetInt(UnlockedKey, value ? 1 : 0);
                PlayerPrefs.Save();

                if (value)
                {
                    OnUnlockedGetSocial?.Invoke();
                }
            }
        }
    }

    public void Awake()
    {
        TryInit();
        if (Unlocked)
        {
            unlockedDelegate?.Invoke();
        }
        else
        {
            notUnlockedDelegate?.Invoke();
            // Only locked instances listen for the unlock event.
            OnUnlockedGetSocial += UnlockGetSocial_OnUnlockedGetSocial;
        }
    }

    private void UnlockGetSocial_OnUnlockedGetSocial()
    {
        unlockedDelegate?.Invoke();
        // The handler removes itself after its single use.
        OnUnlockedGetSocial -= UnlockGetSocial_OnUnlockedGetSocial;
    }

    private static void TryInit()
    {
        if (inited)
        {
            return;
        }
        
        // A stored 1 means unlocked; a missing key reads as 0.
        unlocked = PlayerPrefs.GetInt(UnlockedKey, 0) == 1;
        if (!unlocked)
        {
            if (ShouldUnlockNow())
            {
                // The setter does not call TryInit, so setting it here does not recurse even
                // though inited is still false.
                Unlocked = true;
            }
            else
            {
                // While the player has fewer than 5 balls, each ball unlock re-checks the count.
                PlayerData.OnBallUnlocked += PlayerData_OnBallUnlocked;
            }
        }

        inited = true;
    }

    private static void PlayerData_OnBallUnlocked(int ballId)
    {
        if (ShouldUnlockNow())
        {
            Unlocked = true;
            // The handler unsubscribes itself once the unlock happens, so it runs no more checks.
            PlayerData.OnBallUnlocked -= PlayerData_OnBallUnlocked;
        }
    }

    static bool ShouldUnlockNow()
    {
        return Entry.Instance.playerDataObject.Data.BallsCount >= MinBallCountToUnlock;
    }
}
