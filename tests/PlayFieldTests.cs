/*
 * Plays the field through tap commands and frame steps. A tap throws a brick that hurts the
 * stickman and pays coins and experience. A boosted brick shakes the camera and plays a hit sound,
 * and a special stickman replaces the music with its own track. A tap over the banner area throws
 * nothing.
 */
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayFieldTests : GameTest
    {
        // A point in the field's upper left, away from the stickman.
        const string TapAside = "tap 200 1600";

        [Fact]
        public void ATapThrowsABrickThatReachesAndHurtsTheStickman()
        {
            var session = Start();
            session.Wait(2f);
            var stickman = Entry.Instance.stickmanMan;
            double health = stickman.CurrentHealth, tap = Data.TapValue;

            session.Command(TapAside, TextWriter.Null);
            session.Wait(1f);

            // A hit takes at least the tap value off the health and pays at least as many coins;
            // experience counts as gained when it is above zero or a level was reached.
            Assert.True(stickman.CurrentHealth <= health - tap);
            Assert.True(Data.Coins >= tap);
            Assert.True(Data.PlayerExp > 0 || Data.PlayerLevel > 0);
        }

        [Fact]
        public void MusicPlaysAndABoostedBrickShakesTheCameraAndSoundsItsHit()
        {
            var session = Start();
            var music = LifeTimeMusic.Instance.GetComponent<AudioSource>();
            Assert.True(music.isPlaying);
            Assert.Same(Entry.Instance.musicCollection.musics[0].audioClip, music.clip);
            session.Wait(2f);
            Entry.Instance.updatableObjects.OfType<CardTapBooster>().First().StartBoost();
            var camera = Camera.main.transform;
            var home = camera.position;

            session.Command(TapAside, TextWriter.Null);
            bool shook = false, sounded = false;
            // Sixty single frames are stepped by hand so that the brief shake and sound are caught
            // on any frame; the camera must also end back where it started.
            for (int i = 0; i < 60; i++)
            {
                Host.Step(Session.Frame);
                shook |= camera.position != home;
                sounded |= Object.FindObjectsOfType<CommonSoundFxAudioSource>().Any(s => s.GetComponent<AudioSource>().isPlaying);
            }

            Assert.True(shook);
            Assert.True(sounded);
            Assert.Equal(home, camera.position);
            Assert.True(Data.Coins > 0);
        }

        [Fact]
        public void ASpecialStickmanDucksTheMusicForItsOwnUntilThatEnds()
        {
            var session = Start();
            var music = LifeTimeMusic.Instance.GetComponent<AudioSource>();
            var track = PlayFieldScene.TemporaryMusic;

            Entry.Instance.stickmanMan.SpawnNewStickman(true, 1);
            session.Wait(1f);
            // The music drops to zero while the special track plays, and returns to full once that
            // clip's length plus two seconds has passed.
            Assert.Equal(0f, music.volume);
            Assert.True(track.IsPlaying);

            session.Wait(track.GetComponent<AudioSource>().clip.length + 2f);
            Assert.Equal(1f, music.volume);
            Assert.False(track.IsPlaying);
        }

        [Fact]
        public void ATapBelowTheFieldOverTheBannerThrowsNothing()
        {
            var session = Start();
            session.Wait(2f);
            double health = Entry.Instance.stickmanMan.CurrentHealth;

            // This screen point lies near the bottom edge, over the banner, so the health and the
            // coins must stay as they were.
            session.Command("tap 540 40", TextWriter.Null);
            session.Wait(1f);

            Assert.Equal(health, Entry.Instance.stickmanMan.CurrentHealth);
            Assert.Equal(0, Data.Coins);
        }
    }
}
