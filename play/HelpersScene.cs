using FENRADEX.Core.Architecture;
using FENRADEX.Core.HelperComponent;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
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

            // The top bar moves down out of a notch; the notch mockup shows where a notch is.
            var topBar = Obj("TopBar", hud).AddComponent<RectTransform>();
            Add<OnNotchEvent>(topBar.gameObject, new {
                onNotch = Listen(Add<UIMoveBy>(topBar.gameObject, new { targetRectTransform = topBar, distance = new Vector2(0f, -80f), duration = 0.3f }).Move) });
            Add<NotchMockupController>(Obj("NotchMockup", hud), new { notch = Obj("Notch", hud) });

            // The time spent in game shows in hours.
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
        }
    }
}
