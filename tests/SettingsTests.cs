/*
 * Checks settings and popups through the session. Focus changes schedule and cancel notifications,
 * and a newer version served by local web services opens a popup with its notes. The volume
 * sliders keep their values through ad muting and a restart. Battery saver, pause and time warp
 * change the game time, and popups asked for together are shown one at a time in queue order.
 * Logged cuts the shared log down to one action's output; Hidden finds a popup under the popup
 * root whether or not it is active.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BS;
using SL;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests : GameTest
    {
        /// <summary>
        /// The popup manager's current popup, which is null when none is showing.
        /// </summary>
        static Popup ActivePopup => Entry.Instance.popupManager.ActivePopup;

        /// <summary>What the game logs while action runs.</summary>
        string Logged(Action action)
        {
            // The length before the action marks where its output starts, so earlier log text from
            // the same test is left out.
            int from = Log.GetStringBuilder().Length;
            action();
            return Log.ToString().Substring(from);
        }

        /// <summary>
        /// Transform enumerates its children untyped, hence the cast; Single fails unless exactly
        /// one direct child of the popup root has that name.
        /// </summary>
        static GameObject Hidden(string name) => Entry.Instance.popupManager.PopupRoot.Cast<Transform>().Single(t => t.name == name).gameObject;

        [Fact]
        public void LosingFocusSchedulesTheRemindersAndRegainingItCancelsThem()
        {
            var session = Start();
            string scheduled = Logged(() => session.Command("focus off", TextWriter.Null));
            // Ten loop reminders a day apart from a day on, and the collect reminder in 12 hours.
            Assert.Contains("Notification 1 scheduled in 1.00:00:00: It's meant to be beaten", scheduled);
            Assert.Contains("Notification 10 scheduled in 10.00:00:00", scheduled);
            Assert.Contains("scheduled in 12:00:00: It's Collect Time", scheduled);
            Assert.DoesNotContain("Weapons are corrupted", scheduled); // no weapons yet
            // The eleven cancelled are the ten loop reminders and the collect reminder scheduled
            // above.
            Assert.Contains("Notifications cancelled: 11", Logged(() => session.Command("focus on", TextWriter.Null)));
        }

        [Fact]
        public void ANewerVersionOnTheServerShowsItsNotesAndUpdateNowOpensTheStore()
        {
            // Port 0 asks the system for a free port, which is read and released before the web
            // services take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var versions = Path.GetTempFileName();
            // Version 11 is listed alongside version 10; only the newer notes may be shown.
            File.WriteAllText(versions, "{\"versions\":[{\"versionId\":11,\"notes\":[\"Faster weapons\"]},{\"versionId\":10,\"notes\":[\"Old\"]}]}");
            using var server = WebServices.Start(port.ToString(), versions);
            var before = Environment.GetEnvironmentVariable("GAME_WEB_SERVICES");
            Environment.SetEnvironmentVariable("GAME_WEB_SERVICES", $"http://127.0.0.1:{port}");
            try
            {
                var session = Start();
                // Polls up to 200 times, sleeping 10 ms and playing 0.1 s each time, until a popup
                // appears.
                for (int i = 0; i < 200 && ActivePopup == null; i++) { Thread.Sleep(10); session.Wait(0.1f); }
                Assert.Equal("NewVersionPopup", ActivePopup.name);
                var shown = Show(session);
                Assert.Contains("VersionNotes: * Faster weapons", shown);
                Assert.DoesNotContain("Old", shown); // the installed version's notes
                Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Logged(() => session.Click("UpdateNow")));
                // Update now stores 11 as the last accepted version; the default of -1 would mean
                // nothing was stored.
                Assert.Equal(11, PlayerPrefs.GetInt("LastAcceptedVersion", -1));
                session.Click("Later");
                Assert.Null(ActivePopup);
            }
            finally { Environment.SetEnvironmentVariable("GAME_WEB_SERVICES", before); }
        }

        [Fact]
        public void SlidersSetTheVolumesWhichAFullScreenAdMutesWithoutChangingAndARestartKeeps()
        {
            var session = Start();
            session.Click("Settings");
            // Sliding by command sets the saved volumes directly, and the music source's volume
            // must then follow above zero.
            session.Command("slide MusicSlider 0.3", TextWriter.Null);
            session.Command("slide SoundSlider 0", TextWriter.Null);
            Assert.Equal(0.3f, SoundManager.MusicVolume);
            Assert.Equal(0f, SoundManager.EffectVolume);
            var music = Entry.Instance.LifeTimeMusic.GetComponent<AudioSource>();
            float heard = music.volume;
            Assert.True(heard > 0);

            // A full-screen ad mutes by the scales; a temporary mute meanwhile restores the set volumes.
            SoundManager.MusicVolumeScale = SoundManager.EffectVolumeScale = 0f;
            Assert.Equal(0f, music.volume);
            // Exactly one TemporaryMuter must exist. Muting and restoring it while the scales are
            // zero must keep the set volumes, so the music returns to its level once the scales
            // are 1 again.
            var muter = UnityEngine.Object.FindObjectsOfType<TELRANOR.TemporaryMuter>().Single();
            muter.MuteAudio();
            muter.RestoreAudio();
            SoundManager.MusicVolumeScale = SoundManager.EffectVolumeScale = 1f;
            Assert.Equal(0.3f, SoundManager.MusicVolume);
            Assert.Equal(heard, music.volume);

            session.Command("quit", TextWriter.Null);
            // Start in the same data folder must show the slider at the saved 0.3.
            session = Start();
            session.Click("Settings");
            Assert.Equal(0.3f, UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Slider>().Single(s => s.name == "MusicSlider").value);
        }

        [Fact]
        public void BatterySaverAndPauseStopTheGameTimeAndTimeWarpSpeedsItUp()
        {
            var session = Start();
            session.Click("Settings");
            session.Click("BatterySaver");
            // Battery saver stops the game time and lowers the frame rate from 60 to 30; pressing
            // it again restores both.
            Assert.Equal((0f, 30), (Time.timeScale, Application.targetFrameRate));
            session.Click("BatterySaver");
            Assert.Equal((1f, 60), (Time.timeScale, Application.targetFrameRate));
            session.Click("CloseSettings");

            session.Click("Pause");
            float time = Time.time;
            session.Wait(1f);
            // While paused, a second of waiting leaves the game time unchanged.
            Assert.Equal(time, Time.time);
            Assert.Equal("PausePopup", ActivePopup.name);
            session.Click("Resume");
            Assert.Null(ActivePopup);

            session.Click("TimeWarp");
            time = Time.time;
            session.Wait(1f);
            // Warp runs the game three times as fast, so one second waited moves game time by
            // about 3, within one decimal place.
            Assert.Equal(3f, Time.time - time, 1);
            session.Click("TimeWarp"); // pressed again while warping
            // Twelve seconds after the second press, the time scale must be back to 1.
            session.Wait(12f);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void PopupsAskedForWhileAnotherShowsComeInTheOrderOfTheirQueueOptions()
        {
            var session = Start();
            session.Click("Pause"); // always on top: the others wait
            Hidden("NewVersionPopup").SetActive(true); // show last
            Hidden("SettingsPopup").SetActive(true); // show first
            Assert.Equal("PausePopup", ActivePopup.name);
            // The settings popup, asked for under the pause, is switched off until its turn comes.
            Assert.False(Hidden("SettingsPopup").activeSelf);
            session.Click("Resume");
            Assert.Equal("SettingsPopup", ActivePopup.name);
            session.Click("BlackBackground"); // a tap beside the popup closes it
            Assert.Equal("NewVersionPopup", ActivePopup.name);
            session.Click("Later");
            Assert.Null(ActivePopup);

            // A popup that comes and goes above another within a frame leaves it under the popup root once closed.
            session.Click("Settings");
            UnityEngine.Object.FindObjectsOfType<PauseGameController>().Single().SwitchState(); // the pause's tap, without a frame
            session.Click("Resume");
            Assert.Equal("SettingsPopup", ActivePopup.name);
            session.Click("CloseSettings");
            // Once closed, the settings popup is inactive again under the popup root.
            Assert.False(Hidden("SettingsPopup").activeSelf);
        }
    }
}
