/*
 * Builds the dev panel under the HUD and fills it with dev components, each wired to a labelled
 * button that calls one of its methods. Three service objects go to the scene root instead. Every
 * button and label is a child of the panel.
 */
using BS.Test;
using FENRADEX.Core.Architecture;
using FENRADEX.Core.HelperComponent;
using FMod;
using TELRANOR;
using UnityEngine;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>The dev panel: the test and dev components that ship in src, each with buttons for its public methods.</summary>
    public static class DevScene
    {
        public static void Build(Transform hud)
        {
            var panel = Obj("DevPanel", hud);
            var p = panel.transform;
            Add<DevModeMarker>(panel);
            Add<BuildConsoleLog>(panel, new { buildMark = "dev" });
            // A blank 32 by 32 texture serves as the cursor image.
            Add<SetCursorTexture>(panel, new { texture2D = new Texture2D(32, 32) });
            // These three get their own objects at the scene root, outside the panel.
            Add<UnityThreadHelper>(Obj("UnityThreadHelper"));
            Add<FirstAwakeService>(Obj("FirstAwakeService"));
            Add<InitTenjin>(Obj("Tenjin"));

            // The social and sharable testers are kept in locals because each one backs three
            // buttons; the other testers are added inline.
            var social = Add<TestGetSocial>(panel);
            Button(p, "OpenGlobalFeed", social.OpenGlobalFeed);
            Button(p, "PostToGlobalVideo", social.PostToGlobal_Video);
            Button(p, "PostImageUrl", social.PostImageUrl);
            var sharable = Add<Test_AddSharableContent>(panel);
            Button(p, "ShareWonLuckyWheel", sharable.WonLuckyWheel);
            Button(p, "ShareCollectedHat", sharable.CollectedHat);
            Button(p, "ShareBeatSpecialStickman", sharable.BeatSpecialStickman);
            Button(p, "Schedule30sNotification", Add<Test_LocalNotification>(panel).Schedule30sLocalNotif);
            Button(p, "ShareFb", Add<TestShareFacebook>(panel).ShareFb);
            Button(p, "SendTenjinTestEvent", Add<SendTenjinCustomTestEvent>(panel).SendTestEvent);
            Button(p, "ShowIDFA", Add<ShowIDFA>(panel).Log);
            Button(p, "ReloadMainScene", Add<SceneLoader>(panel, new { sceneName = GameConst.MainSceneName }).Load);
            // The switcher's buttonText is the separate AdsState label on the panel, not the Ads
            // button's own label.
            Button(p, "Ads", Add<AdsSwitcher>(panel, new { buttonText = Label(p, "AdsState") }).Switch);
            Add<LogTypesCountDisplayer>(panel, new { text = Label(p, "LogCounts") });
        }
    }
}
