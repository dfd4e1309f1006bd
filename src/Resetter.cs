/*
 * Runs a full game reset in three phases, before, reset and after. In each phase it raises the
 * static event and then the instance UnityEvent. Player data is restored from the defaults between
 * the reset phase and the after phase. The reset count is then incremented, the result is logged,
 * and the complete-reset flag is cleared.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class Resetter : MonoBehaviour
{
    [Space]
    [SerializeField]
    private UnityEvent onBeforeReset = new UnityEvent();

    [SerializeField]
    private UnityEvent onReset = new UnityEvent();

    [SerializeField]
    private UnityEvent onAfterReset = new UnityEvent();

    /// <summary>
    /// Read once by ResetPlayerData and cleared at the end of every StartResetting, so it has to be
    /// set again before each complete reset.
    /// </summary>
    public static bool ResetCompletelyFlag { get; set; }

    public static event Action OnBeforeReset;
    public static event Action OnReset;
    public static event Action OnAfterReset;

    /// <summary>
    /// True only while StartResetting is running. If any handler throws, this stays true and the
    /// later steps are skipped.
    /// </summary>
    public static bool IsInResetProcess { get; private set; }

    public void StartResetting()
    {
        IsInResetProcess = true;

        OnBeforeReset?.Invoke();
        onBeforeReset.Invoke();

        OnReset?.Invoke();
        onReset.Invoke();

        // This runs after the OnReset handlers and before OnAfterReset, so only the after-phase
        // listeners see the restored data.
        ResetPlayerData();

        OnAfterReset?.Invoke();
        onAfterReset.Invoke();

        // This comes after ResetData, so the ResetData call cannot wipe out the increment.
        Entry.Instance.playerDataObject.Data.ResetsCount++;

        MyAnalytics.LogResetSucceeded();

        ResetCompletelyFlag = false;

        IsInResetProcess = false;
    }

    /// <summary>
    /// Has to be called before StartResetting for the flag to reach ResetData.
    /// </summary>
    public void SetResetCompletelyFlagFlag()
    {
        ResetCompletelyFlag = true;
    }

    void ResetPlayerData()
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        PlayerData defaultPlayerData = Entry.Instance.playerDataObject.DefaultData;

        playerData.ResetData(defaultPlayerData, ResetCompletelyFlag);
    }

}
