/*
 * A scene-wide singleton set in Awake that exposes the managers, settings and popups wired in the
 * inspector. On Awake it records the install time on first launch and measures how long the app
 * was away since the last saved timestamp. It repeats that measurement whenever the app regains
 * focus. Each frame it calls InactiveUpdate on registered components that are inactive or
 * disabled, and it can report whether any popup is open.
 */
using System;
using System.Collections.Generic;
using BS;
using FENRADEX.Core.Gameplay.HelperComponent;
using Facebook.Unity;
using UnityEngine;

public class Entry : MonoBehaviour {
    public PlayField playField;
    public PlayerDataObject playerDataObject;
    public GameBalance gameBalance;
    public CollectedCoinEffect collectedCoinsEffect;
    public StickmanManager stickmanMan;
    public BallsSetting ballsSetting;
    public ActiveBallsManager activeBallsManager;
    public BrickThrower brickThrower;
    public BackgroundMiner backgroundMiner;
    public AdCoinReward adCoinReward;
    public LevelUpInterAdsController levelUpInterAdsController;
    public TargetLevel targetLevel;
    public BossfightSceneSetup bossfightSceneSetup;
    public InfoPopup infoPopup;
    public HatsSetting hatsSetting;
    public HatRewardPopup hatRewardPopup;
    public Transform coinPosition;
    public AddRawPresCoinsEffect addRawPresCoinsEffect;
    public Resetter resetter;
    public TimedBonusManager timedBonusManager;
    public ShowingFullAdsTracker showingFullAdsTracker;
    public InterAdsRewardController interAdsRewardController;
    public StickmanPrototypesManager stickmanPrototypesManager;
    public LuckyWheelSpinner luckyWheelSpinner;
    public BallsCorruptionManager ballsCorruptionManager;
    public TapSkinsSetting tapSkinsSetting;
    public MusicCollection musicCollection;
    public SocialPopups socialPopups;
    public RewardAdCoinPopup rewardAdCoinPopup;
    public SharableCenter sharableCenter;
    public SharableContentBuilder sharableContentBuilder;
    public CameraVibrator cameraVibrator;
    public AskLoginFacebookPopupController askLoginFacebookPopupController;
    public InternetTime internetTime;
    public DailyRewardTracker dailyRewardTracker;
    public GameObject dailyRewardPopup;
    public DailyRewardDataSetting dailyRewardDataSetting;
    public PresCoinInfoPopup presCoinInfoPopup;
    public PlayerDataSaver playerDataSaver;
    public PopupManager popupManager;
    public WaitingScreenManager waitingScreenManager;
    public Popup communityChannelsPopup;

    /// <summary>
    /// Extra GameObjects whose active state counts as a showing popup in IsAnyPopupShowing.
    /// </summary>
    [Space] [SerializeField]
    private List<GameObject> popups = new List<GameObject> ();
    /// <summary>
    /// Unity does not call Update on inactive components, so Entry calls InactiveUpdate on these
    /// each frame while they are inactive or disabled.
    /// </summary>
    public List<InactiveUpdatable> updatableObjects = new List<InactiveUpdatable> ();

    [Space]
    public TransformPositionProvider blackparticleReceiver;
    public static Entry Instance { get; private set; }
    public LifeTimeMusic LifeTimeMusic => LifeTimeMusic.Instance;

    public GameObject evilTwinObject;
    public GeneralPool GeneralPool { get; private set; }
    public TimeSpan LastOfflineTimeSpan { get; private set; }
    public bool IsFirstLaunch { get; private set; }
    #region MonoBehaviour

    public void Awake () {
        this.GeneralPool = new GeneralPool ();
        // Components that read Entry.Instance depend on this assignment having happened first.
        Entry.Instance = this;
        // The install time is recorded before the offline span is computed; both read the same
        // player data.
        this.TrySaveInstallTime ();

        this.CalculateLastOfflineTime ();
    }

    public void Update () {
        foreach (var updatable in this.updatableObjects) {
            if (!updatable.isActiveAndEnabled)
                updatable.InactiveUpdate ();
        }
    }

    /// <summary>
    /// Base class for components that need a per-frame call while their own Update is not running.
    /// </summary>
    public abstract class InactiveUpdatable : MonoBehaviour {
        public abstract void InactiveUpdate ();
    }
    #endregion

    private void TrySaveInstallTime () {
        var playerData = this.playerDataObject.Data;
        // True only when no install time was stored yet, which marks the first launch. The data is
        // saved at once so the install time is kept.
        if (playerData.TrySetNowAsInstallTime ()) {
            this.IsFirstLaunch = true;
            this.playerDataObject.SaveData ();
        } else {
            this.IsFirstLaunch = false;
        }
    }

    /// <summary>
    /// Checks the popup manager, then the invite and social popups, then each listed GameObject.
    /// The first one found showing ends the search.
    /// </summary>
    public bool IsAnyPopupShowing () {
        if (this.popupManager.ActivePopup != null)
            return true;

        if (InviteFriendsPopup.IsShowing)
            return true;

        if (this.socialPopups.IsShowingAnyPopup)
            return true;

        for (int i = 0; i < this.popups.Count; i++) {
            if (this.popups[i].activeSelf)
                return true;
        }
        return false;
    }

    public void OnApplicationFocus (bool focus) {
        if (focus) {
            // Regaining focus is treated as a return from being away, so the offline span is
            // measured again.
            this.CalculateLastOfflineTime ();
        }
    }

    private void CalculateLastOfflineTime () {
        var playerData = this.playerDataObject.Data;
        TimeSpan timeSpan;

        var now = DateTime.Now;

        // A stored value of zero or less means there is no earlier timestamp, so the offline span
        // is zero.
        if (playerData.LastTimeSaved > 0) {
            timeSpan = now - new DateTime (playerData.LastTimeSaved);
        } else {
            timeSpan = TimeSpan.FromSeconds (0);
        }

        // Stamps the current time into the player data, so the next measurement starts from this
        // point.
        playerData.LastTimeSaved = now.Ticks;

        this.LastOfflineTimeSpan = timeSpan;
    }
}
