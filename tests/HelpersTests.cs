using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class HelpersTests : GameTest
    {
        static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>().First(c => c.name == name);
        static bool OnShown(string tab) => Find<Toggle>(tab).transform.GetChild(0).gameObject.activeSelf;

        [Fact]
        public void HelperComponentsDoTheirPartInTheRunningScene()
        {
            var session = Start();
            Assert.Equal(Entry.Instance.playField.HalftHeight, Camera.main.orthographicSize);
            Assert.Equal(9.6f, Find<Camera>("UICamera").orthographicSize, 3);
            Assert.Equal(540f, Find<RectTransform>("LoadingBar").sizeDelta.x);
            var offset = Find<SpriteRenderer>("Background").material.mainTextureOffset;
            session.Wait(0.5f);
            Assert.NotEqual(offset, Find<SpriteRenderer>("Background").material.mainTextureOffset);

            Assert.True(OnShown("Tab1"));
            Assert.False(OnShown("Tab2"));
            Find<Toggle>("Tab2").isOn = true;
            session.Wait(0.1f);
            Assert.False(OnShown("Tab1"));
            Assert.True(OnShown("Tab2"));
            Assert.Equal("Tab2On", Find<Image>("Tab2").sprite.name);

            var tint = new Color(0.5f, 0.8f, 1f, 1f);
            Find<SpriteRenderer>("Body").color = tint;
            session.Wait(0.1f);
            Assert.Equal(tint, Find<SpriteRenderer>("Decay").color);

            session.Command("tap 540 900", System.IO.TextWriter.Null);
            Assert.Equal(1.2f, Find<Transform>("TapMarker").localScale.x, 3);
            session.Click("CrateStatic");
            Assert.Equal(RigidbodyType2D.Static, Find<Rigidbody2D>("Crate").bodyType);
            Data.AddExp(Entry.Instance.gameBalance.GetLevelMaxExp(0));
            session.Wait(0.1f);
            Assert.Equal(Find<Text>("TargetLevel").text, Find<Text>("TargetLevelCopy").text);
        }
    }
}
