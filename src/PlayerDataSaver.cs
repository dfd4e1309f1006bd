using System;
using UnityEngine;

/// <summary>
/// Saves the player data when asked to (SaveThisFrame), every saveInterval seconds, when the app
/// loses focus or pauses, and on quit. It also counts the play time into PlayerData.
/// </summary>
public class PlayerDataSaver : MonoBehaviour {
    /// <summary>
    /// Raised just before each save, so listeners can write their state into the data first.
    /// </summary>
    public static event Action OnBeforeSave;

    [SerializeField]
    private float saveInterval = 10f;

    private float lastTime;
    private float nextSaveTime;

    public bool SaveThisFrame { get; set; }

    public void Start () {
        this.lastTime = Time.unscaledTime;
        this.nextSaveTime = Time.unscaledTime + this.saveInterval;
    }

    /// <summary>
    /// Play time is counted in unscaled seconds, so pausing or warping the game does not change it.
    /// </summary>
    public void Update () {
        Entry.Instance.playerDataObject.Data.AddTimeSpentInGame (Time.unscaledTime - this.lastTime);
        this.lastTime = Time.unscaledTime;
    }

    /// <summary>
    /// Runs after every Update, so a save asked for during this frame includes all of its changes.
    /// </summary>
    public void LateUpdate () {
        if (this.SaveThisFrame || Time.unscaledTime >= this.nextSaveTime)
            this.Save ();
    }

    public void OnApplicationFocus (bool focus) {
        if (focus) {
            // Time away from the app is not play time.
            this.lastTime = Time.unscaledTime;
        } else {
            this.Save ();
        }
    }

    public void OnApplicationPause (bool pause) {
        if (pause)
            this.Save ();
        else
            this.lastTime = Time.unscaledTime;
    }

    public void OnApplicationQuit () {
        this.Save ();
    }

    /// <summary>
    /// Stamps the save time, which the next start and the next return to focus measure the
    /// offline time from.
    /// </summary>
    private void Save () {
        OnBeforeSave?.Invoke ();

        var playerDataObject = Entry.Instance.playerDataObject;
        playerDataObject.Data.LastTimeSaved = DateTime.Now.Ticks;
        playerDataObject.SaveData ();

        this.SaveThisFrame = false;
        this.nextSaveTime = Time.unscaledTime + this.saveInterval;
    }
}
