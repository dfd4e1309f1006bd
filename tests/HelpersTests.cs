/*
 * Checks small helpers in a running scene: both camera sizes, a scrolling background, the tab
 * switch between the weapons and boosts panels, and a decay sprite that copies its body's colour.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class HelpersTests : GameTest
    {
        /// <summary>
        /// Returns the first component of type T with that object name; First throws when none
        /// matches, which fails the test.
        /// </summary>
        static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>().First(c => c.name == name);

        [Fact]
        public void HelperComponentsDoTheirPartInTheRunningScene()
        {
            var session = Start();
            Assert.Equal(Entry.Instance.playField.HalftHeight, Camera.main.orthographicSize);
            Assert.Equal(9.6f, Find<Camera>("UICamera").orthographicSize, 3);
            var offset = Find<SpriteRenderer>("Background").material.mainTextureOffset;
            session.Wait(0.5f);
            // The material is read afresh after half a second; a changed offset shows the
            // background scrolls over time.
            Assert.NotEqual(offset, Find<SpriteRenderer>("Background").material.mainTextureOffset);

            // The weapons tab is chosen at start; the boosts tab swaps the shown panel and both tabs' sprites.
            Assert.DoesNotContain("Title: Tap x10", Show(session));
            Assert.Equal("WeaponsTabOn", Find<Image>("WeaponsTab").sprite.name);
            Assert.True(session.Click("BoostsTab"));
            var screen = Show(session);
            Assert.Contains("Title: Tap x10", screen);
            Assert.DoesNotContain("Title: Bounce Ball", screen);
            Assert.Equal("WeaponsTabOff", Find<Image>("WeaponsTab").sprite.name);
            Assert.Equal("BoostsTabOn", Find<Image>("BoostsTab").sprite.name);

            var tint = new Color(0.5f, 0.8f, 1f, 1f);
            Find<SpriteRenderer>("Body").color = tint;
            // One short wait lets the decay sprite pick up the body's new colour.
            session.Wait(0.1f);
            Assert.Equal(tint, Find<SpriteRenderer>("Decay").color);
        }
    }
}
