/*
 * Builds the main scene's play field: a tagged camera that can shake, the field with four wall
 * colliders, pooled one-shot sound sources, looping music and a temporary track on silent clips,
 * and a brick thrower with plain and boosted prototypes. The temporary music parts are kept in
 * static properties. At the end, playField, cameraVibrator, musicCollection and brickThrower are
 * written into entry by field name.
 */
using System.Collections.Generic;
using System.Linq;
using FENRADEX.Core.Architecture.Pool;
using SL;
using TELRANOR;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using static Play.Inspector;

namespace Play
{
    /// <summary>The main scene's play field: camera, walls, the brick thrower, sound, music and vibration.</summary>
    public static class PlayFieldScene
    {
        /// <summary>The scene's temporary music and its triggerer, which a special stickman's spawn plays.</summary>
        public static TemporaryMusicTriggerer TemporaryMusicTriggerer { get; private set; }
        /// <summary>
        /// Both properties are reassigned on every Build, so they refer to the most recently built
        /// objects.
        /// </summary>
        public static ScaledAudioClip TemporaryMusic { get; private set; }

        public static void Build(Entry entry, Transform hud)
        {
            // The camera shows the 1920-pixel-high screen at 100 pixels a unit; it shakes itself.
            var cameraObject = Obj("Main Camera");
            // HelpersScene finds this camera through Camera.main, which looks for the MainCamera
            // tag.
            cameraObject.tag = "MainCamera";
            cameraObject.transform.position = new Vector3(0f, 0f, -10f);
            // Orthographic size is half the view height: 9.6 units up and down at 100 pixels a
            // unit gives 1920 pixels.
            Add<Camera>(cameraObject, new { orthographicSize = 9.6f });
            var cameraVibrator = Add<CameraVibrator>(cameraObject, new { radius = 0.1f, duration = 0.2f });
            Add<EventSystem>(Obj("EventSystem"));

            // The field fills the screen above the banner; PlayField places the walls at its edges.
            var field = Obj("PlayField");
            // With the 18.2 height set below, a field centred 0.5 up spans -8.6 to 9.6, the view's
            // top. That leaves the bottom 1 unit, the bannerAdsHeight, below it.
            field.transform.position = new Vector3(0f, 0.5f, 0f);
            var heightReference = Obj("HeightReference", field.transform).transform;
            heightReference.localScale = new Vector3(1f, 18.2f, 1f);
            // Each wall is 40 units long, against a 19.2-unit view height; each property must
            // match a PlayField field name, or Set throws.
            var playField = Add<PlayField>(field, new {
                heightReference, bannerAdsHeight = 1f,
                wallLeft = Wall(field, "WallLeft", new Vector2(1f, 40f)), wallRight = Wall(field, "WallRight", new Vector2(1f, 40f)),
                wallTop = Wall(field, "WallTop", new Vector2(40f, 1f)), wallBottom = Wall(field, "WallBottom", new Vector2(40f, 1f)),
            });

            // Sounds: pooled one-shot sources, and the music that lives through the whole run.
            var soundPrototype = Host.MakeAsset(Obj("CommonSoundFxAudioSource"));
            var source = Add<AudioSource>(soundPrototype);
            // Off, so the prototype and each pooled copy stay silent until played.
            source.playOnAwake = false;
            Add<CommonSoundFxPlayer>(Obj("CommonSoundFxPlayer"), new {
                audioSourcePrototype = Add<CommonSoundFxAudioSource>(soundPrototype, new { audioSource = source }),
            });

            var musicCollection = Settings<MusicCollection>("MusicCollection");
            // Each entry keeps its name but gets a 120-second silent clip; musics[0] below needs
            // the data file to list at least one music.
            musicCollection.musics = musicCollection.musics.Select(m => new MusicInfo { name = m.name, audioClip = Silence(m.name, 120f) }).ToList();
            var music = Obj("LifeTimeMusic");
            var musicSource = Add<AudioSource>(music);
            musicSource.clip = musicCollection.musics[0].audioClip;
            musicSource.loop = true;
            Add<LifeTimeMusic>(music);

            var temporary = Obj("TemporaryMusic");
            TemporaryMusicTriggerer = Add<TemporaryMusicTriggerer>(temporary);
            var temporarySource = Add<AudioSource>(Obj("TemporaryTrack", temporary.transform));
            temporarySource.clip = Silence("TemporaryTrack", 10f);
            // Off, so the 10-second track waits to be played instead of starting with the scene.
            temporarySource.playOnAwake = false;
            TemporaryMusic = Add<ScaledAudioClip>(temporarySource.gameObject, new { audioSource = temporarySource });
            Add<ResetSoundAfterPrestige>(Obj("ResetSoundAfterPrestige"));

            // Bricks: a tap throws one at the stickman; a boosted one also shakes the camera.
            var brick = BrickPrototype("Brick", false);
            // The plain brick doubles as the test prototype; the super brick list starts empty.
            var brickThrower = Add<BrickThrower>(Obj("BrickThrower"), new {
                brickPrototype = brick, boostedBrickPrototype = BrickPrototype("BoostedBrick", true),
                superBrickPrototypes = new List<Brick>(), test_brickPrototype = brick,
            });

            // Copies the four locals onto entry's fields of the same names, searching base types
            // too.
            Set(entry, new { playField, cameraVibrator, musicCollection, brickThrower });
        }

        static GameObject Wall(GameObject field, string name, Vector2 size)
        {
            var wall = Obj(name, field.transform);
            wall.tag = GameConst.TagWall;
            wall.layer = LayerMask.NameToLayer(GameConst.LayerWall);
            Add<BoxCollider2D>(wall, new { size });
            return wall;
        }

        static Brick BrickPrototype(string name, bool vibrates)
        {
            var go = Host.MakeAsset(Obj(name));
            // Zero gravity, so a thrown brick moves only by its force.
            var body = Add<Rigidbody2D>(go, new { gravityScale = 0f });
            Add<BoxCollider2D>(go, new { size = new Vector2(0.4f, 0.2f) });
            var brick = Add<Brick>(go, new { forceMagnitude = 150f, rigidbody2D = body });
            Set(brick, new { stickmanTarget = new StickmanTargetProvider() });
            // A brick that hits the stickman leaves its silhouette on the part it hit.
            var silhouette = Add<GeneralPoolMember>(Host.MakeAsset(Obj(name + "Silhouette")));
            Add<SpriteRenderer>(silhouette.gameObject).sprite = Blank(name + "Silhouette");
            Add<BrickStickToStickman>(go, new { silhouettePrototype = silhouette, onFailedToStick = new UnityEvent() });
            var onHit = new UnityEvent();
            // Listeners run in the order added: first the hit sound, then, for a boosted brick,
            // the camera shake.
            onHit.AddListener(Add<CommonSoundFxHelper>(go, new { audioClip = Silence(name + "Hit", 0.3f), channel = SoundFxChannel.Default }).Play);
            if (vibrates) onHit.AddListener(Add<CameraVibratorHelper>(go).VibrateTheCamera);
            Add<HitPlayerTriggerer>(go, new { onCollisionEnter = onHit });
            return brick;
        }
    }
}
