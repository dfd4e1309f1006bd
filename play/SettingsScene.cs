/*
 * Builds the main scene's settings side in code: shared popup plumbing, local notification
 * components, the new-version popup with its detector, and the settings popup with login, volume,
 * battery saver, pause and time warp controls. Build reads PopupRoot and BlackBackground from
 * entry.popupManager, so that manager must already be set. It stores the waiting screen manager
 * back on entry. Popups made through Popup start inactive. HUD buttons turn them on, and their own
 * buttons or Close hide them again.
 */
using BS;
using FENRADEX.Core.HelperComponent;
using TELRANOR;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Play.Scenes;
using static Play.Inspector;

namespace Play
{
    /// <summary>The main scene's reminders, new version check, settings, pause, time warp and common popups.</summary>
    public static class SettingsScene
    {
        public static void Build(Entry entry, Transform hud)
        {
            var root = entry.popupManager.PopupRoot;
            Add<CommonPopupUIController>(Obj("CommonPopupUIController"));
            // Taps on the shared black background are forwarded to its own TriggerOnTapped. If the
            // background has no Button, GetComponent returns null and this line throws.
            entry.popupManager.BlackBackground.GetComponent<Button>().onClick.AddListener(entry.popupManager.BlackBackground.TriggerOnTapped);
            var waitingRoot = Obj("WaitingScreens").transform;
            // The waiting screens get their own root, and the background created under it starts
            // inactive. The manager is kept on entry.
            entry.waitingScreenManager = Add<WaitingScreenManager>(Obj("WaitingScreenManager"), new {
                root = waitingRoot, blackBackground = Obj("WaitingBackground", waitingRoot, false) });
            Add<SetScreenNeverSleep>(Obj("ScreenNeverSleep"));

            Reminders(entry, hud);
            NewVersion(root);
            Settings(root, hud);
        }

        /// <summary>A DumbPopup under the popup root, hidden until asked for, with its content and the common popup look.</summary>
        static DumbPopup Popup(Transform root, string name, PopupQueueOption popupQueueOption)
        {
            // For example, Popup(root, "SettingsPopup", ...) makes an inactive SettingsPopup under
            // root with a SettingsPopupContent child. Callers reach that child through
            // DumbPopup.Content to place their buttons.
            var go = Obj(name, root, false);
            Add<CommonPopupUISetting>(go);
            return Add<DumbPopup>(go, new { content = Obj(name + "Content", go.transform), popupQueueOption });
        }

        static void Reminders(Entry entry, Transform hud)
        {
            var reminders = Obj("LocalNotifications");
            Add<LocalNotificationsManager>(reminders);
            Add<LocalNotificationsScheduler>(reminders);
#pragma warning disable CS0618 // kept in the scene though it does nothing, as the game's scene has it
            Add<LogLocalNotification>(reminders);
#pragma warning restore CS0618
        }

        static void NewVersion(Transform root)
        {
            var popup = Popup(root, "NewVersionPopup", PopupQueueOption.ShowLast);
            var content = popup.Content.transform;
            var newVersionPopup = Add<NewVersionPopup>(popup.gameObject, new {
                notesText = Label(content, "VersionNotes"),
                currentVersionText = Formatted(content, "CurrentVersion", "Your version {0}"),
                latestVersionText = Formatted(content, "LatestVersion", "New version {0}"),
            });
            // Update now leaves the popup open, while Later calls UpdateLater and then closes the
            // popup.
            Button(content, "UpdateNow", newVersionPopup.UpdateNow);
            Button(content, "Later", () => { newVersionPopup.UpdateLater(); popup.Close(); });
            Add<NewVersionDetector>(Obj("NewVersionDetector"));
            // The triggerer is handed the popup component built above, so the popup has to exist
            // before this line.
            Add<NewVersionPopupTriggerer>(Obj("NewVersionPopupTriggerer"), new { newVersionPopup });
        }

        static void Settings(Transform root, Transform hud)
        {
            var settings = Popup(root, "SettingsPopup", PopupQueueOption.ShowFirst);
            var content = settings.Content.transform;
            // The HUD button shows the popup by activating its GameObject directly, while
            // CloseSettings goes through DumbPopup.Close.
            Button(hud, "Settings", () => settings.gameObject.SetActive(true));
            Button(content, "CloseSettings", settings.Close);
            // loginTab is still null when the lambda is created, but it is read only on tap, after
            // the next line assigns it. The button must exist first because the component is given
            // its GameObject.
            LoginWithFacebookButtonInSettingTab loginTab = null;
            var login = Button(content, "LoginWithFacebook", () => loginTab.OnTapped());
            loginTab = Add<LoginWithFacebookButtonInSettingTab>(Obj("LoginWithFacebookInSettings", content), new { button = login.gameObject });
            Volume<MusicSettingController>(content, "Music");
            Volume<SoundSettingController>(content, "Sound");
            Add<TemporaryMuter>(Obj("TemporaryMuter"));

            // The battery saver stops the game time while it is on.
            var times = Add<TimeScaleSetter>(Obj("TimeScaleSetter"));
            // On maps to time scale 0 and off to 1, so switching the saver off always restores
            // normal speed, not whatever scale was set before.
            var batterySaver = Add<BatterySaverController>(Obj("BatterySaver"), new {
                setOnDelegate = Listen(() => times.Set(0f)), setOffDelegate = Listen(() => times.Set(1f)) });
            Button(content, "BatterySaver", batterySaver.Switch);
            var info = Add<InfoPopupLauncher>(Obj("BatterySaverInfo", content), new {
                title = "Battery saver", content = "Stops the game and lowers the frame rate to save battery." });
            Button(content, "BatterySaverInfoButton", info.Launch);

            // The pause popup is queued AlwaysOnTop, unlike the settings popup (ShowFirst) and the
            // new-version popup (ShowLast).
            var pausePopup = Popup(root, "PausePopup", PopupQueueOption.AlwaysOnTop);
            // The pause state only toggles the pause popup's GameObject. The popup affects the
            // pause state only through Resume and its onClose below.
            var pause = Add<PauseGameController>(Obj("PauseGameController"), new {
                onPaused = Listen(() => pausePopup.gameObject.SetActive(true)),
                onUnpaused = Listen(() => pausePopup.gameObject.SetActive(false)) });
            Add<PauseGameManager>(pause.gameObject);
            Button(hud, "Pause", pause.SwitchState);
            Button(pausePopup.Content.transform, "Resume", pause.Unpause);
            Set(pausePopup, new { onClose = Listen(pause.Unpause) }); // closed any way, the game goes on

            // The warp's start and finish events are created empty, and no listener is attached to
            // them in this builder.
            var warp = Add<TimeWarpController>(Obj("TimeWarpController"), new { onStartWarp = new UnityEvent(), onFinishWarp = new UnityEvent() });
            Button(hud, "TimeWarp", warp.StartWarp);
        }

        /// <summary>A volume slider with its on/off text and image, set by controller T.</summary>
        static void Volume<T>(Transform parent, string name) where T : Component
        {
            // For the name "Music" this makes MusicIcon, MusicSetting, MusicSlider and MusicStatus
            // under parent, plus blank MusicOn and MusicOff sprites. The icon is built first so
            // its Image can be passed as statusImage.
            var image = Add<Image>(Obj(name + "Icon", parent));
            Add<T>(Obj(name + "Setting", parent), new {
                slider = Add<Slider>(Obj(name + "Slider", parent)), statusText = Label(parent, name + "Status"),
                statusImage = image, onSprite = Blank(name + "On"), offSprite = Blank(name + "Off") });
        }

    }
}
