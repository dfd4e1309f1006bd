using System.Collections.Generic;
using FENRADEX.Core.Architecture;
using FENRADEX.Core.HelperComponent;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TELRANOR;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>The scene's helper components, each on the object that it serves.</summary>
    public static class HelpersScene
    {
        public static void Build(Transform hud)
        {
            // The cameras: the main one fits the play field; the UI camera fits the canvas and follows the main one's colour and rotation.
            var mainCamera = Camera.main;
            var canvas = Obj("Canvas").AddComponent<RectTransform>();
            canvas.sizeDelta = new Vector2(1080f, 1920f);
            canvas.localScale = new Vector3(0.01f, 0.01f, 1f);
            var uiCameraObject = Obj("UICamera");
            var uiCamera = Add<Camera>(uiCameraObject);
            Add<SyncCameraSizeToCanvas>(uiCameraObject, new { canvasRectTransform = canvas, targetCamera = uiCamera });
            var shown = Listen(
                Add<SetCameraSizeToPlayField>(mainCamera.gameObject, new { targetCamera = mainCamera }).Set,
                Add<CopyCameraColor>(uiCameraObject, new { sourceCamera = mainCamera, targetCamera = uiCamera }).Copy,
                Add<LocalRotationCopier>(uiCameraObject, new { sourceTransform = mainCamera.transform, targetTransform = uiCameraObject.transform }).Copy);

            // The background scrolls its texture; once it shows, the cameras are set.
            var background = Obj("Background");
            var backgroundSprite = Add<SpriteRenderer>(background);
            backgroundSprite.sprite = Blank("Background");
            Add<TextureScroller>(background, new { speed = new Vector2(0.05f, 0f), targetRenderer = backgroundSprite });
            Add<RendererVisibilityTriggerer>(background, new { onVisible = Dispatcher(shown), onInvisible = Dispatcher(new UnityEvent()) });
            var dust = Add<ParticleSystem>(Obj("BackgroundDust", background.transform));
            Add<ParticleStartCorlorSync>(dust.gameObject, new { sourceSprite = backgroundSprite, targetParticles = dust });

            // A tap marks where the player taps, and makes the marker a little bigger.
            var tapMarker = Obj("TapMarker", hud);
            Add<TapTriggerer>(tapMarker, new { onTapped = Listen(Add<SetLocalScale>(tapMarker, new { localScale = new Vector3(1.2f, 1.2f, 1f) }).Set) });

            // The top bar moves down out of a notch; the notch mockup shows where a notch is.
            var topBar = Obj("TopBar", hud).AddComponent<RectTransform>();
            Add<OnNotchEvent>(topBar.gameObject, new {
                onNotch = Listen(Add<UIMoveBy>(topBar.gameObject, new { targetRectTransform = topBar, distance = new Vector2(0f, -80f), duration = 0.3f }).Move) });
            Add<NotchMockupController>(Obj("NotchMockup", hud), new { notch = Obj("Notch", hud) });

            // The copy of the next target level follows it on each level-up; the time spent in game shows in hours.
            var levelCopy = Label(hud, "TargetLevelCopy");
            var source = System.Array.Find(hud.GetComponentsInChildren<Text>(), t => t.name == "TargetLevel");
            var copier = Add<TextCopier>(levelCopy.gameObject, new { sourceText = source, targetText = levelCopy });
            Add<PlayerLevelUpHandler>(levelCopy.gameObject, new { onLeveledUp = Listen(copier.Copy) });
            Add<TimeSpentInGameDisplayer>(Obj("TimeSpentInGame", hud), new { text = Label(hud, "TimeSpentInGame") });

            // The target levels list: the first row is cloned for each target level.
            var list = Obj("TargetLevelList", hud);
            var row = Obj("TargetLevelRow", list.transform);
            var progress = Add<Image>(Obj("TargetLevelProgress", row.transform));
            progress.type = Image.Type.Filled;
            Add<TargetLevelListDisplayer>(list, new {
                firstTargetLevelItemDisplayer = Add<TargetLevelItemDisplayer>(row, new {
                    levelText = Label(row.transform, "TargetLevelRowLevel"), descriptionText = Label(row.transform, "TargetLevelRowDescription"),
                    progressImage = progress, lockedColor = Color.gray, unlockedColor = Color.white }) });

            // The tabs: the first is chosen at start; each tab swaps its on and off objects and sprites.
            var tabs = Obj("Tabs", hud);
            var group = Add<ToggleGroup>(tabs);
            var first = Tab(tabs.transform, group, "Tab1", false);
            Tab(tabs.transform, group, "Tab2", true);
            Add<SetDefaultTab>(tabs, new { toggleGroup = group, defaultToggle = first });
            var loading = Obj("LoadingBar", hud).AddComponent<RectTransform>();
            Add<UISetWidthByPercentage>(loading.gameObject, new { targetRectTransform = loading, minValue = 0f, maxValue = 1080f });

            // Dev buttons for the helpers that nothing in the scene calls.
            var crate = Obj("Crate");
            var body = Add<Rigidbody2D>(crate);
            var bodyType = Add<SetRigidbodyType>(crate, new { rigidbody2D = body });
            Button(hud, "CrateKinematic", bodyType.SetAsKinematic);
            Button(hud, "CrateStatic", bodyType.SetAsStatic);
            Button(hud, "CrateDynamic", bodyType.SetAsDynamic);
            Button(hud, "SwitchTapMarker", Add<ObjectActivationSwitcher>(hud.gameObject, new { targetObject = tapMarker }).Switch);
        }

        static Toggle Tab(Transform parent, ToggleGroup group, string name, bool multiGraphic)
        {
            var go = Obj(name, parent);
            var on = Obj(name + "On", go.transform);
            var off = Obj(name + "Off", go.transform);
            var onImage = Add<Image>(on);
            var offImage = Add<Image>(off);
            var toggle = multiGraphic ? Add<MultiGraphicToggle>(go, new { additionalTargetGraphics = new List<Graphic> { offImage } }) : Add<Toggle>(go);
            toggle.group = group;
            Add<ToggleObjectSwaper>(go, new { toggle, onObject = Swap(on, onImage), offObject = Swap(off, offImage) });
            Add<ToggleSpriteSwaper>(go, new { targetGraphic = Add<Image>(go), onSprite = Blank(name + "On"), offSprite = Blank(name + "Off") });
            return toggle;
        }

        static object Swap(GameObject mainObject, Graphic targetGraphic)
        {
            var swap = System.Activator.CreateInstance(typeof(ToggleObjectSwaper).GetNestedType("SwapObject", System.Reflection.BindingFlags.NonPublic));
            return Set(swap, new { mainObject, targetGraphic });
        }

    }
}
