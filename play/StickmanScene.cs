/*
 * Builds the main scene's stickmen in code: the hats setting, the HUD's coin, health and kills
 * displays, a pooled hit effect and debris prefab, one stickman prefab per StickmanList entry, and
 * the StickmanManager. Each stickman has a body plus a head, two arms and two legs joined to the
 * body's rigidbody. Detachables, hats, effects and debris are wired to events on the body and
 * head. StickmanPartsScene.Build iterates the prototypes stored on entry and hooks the non-public
 * onTakeDamage and onSetHealth events created here, so this builder has to run first.
 */
using System.Collections.Generic;
using FENRADEX.Core.Architecture.Pool;
using FMod;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>The main scene's stickmen: their manager, prototypes and tap damage.</summary>
    public static class StickmanScene
    {
        public static void Build(Entry entry, Transform hud)
        {
            // The hats setting is loaded before any prototype because Stickman builds one hat
            // object per entry of hatsSetting.hats.
            entry.hatsSetting = Settings<HatsSetting>("HatsSetting");
            // Collected debris and the storage show their coins on the HUD's collected coins effect.
            var collected = Label(hud, "CollectedCoins");
            // The effect counts coins through a CountingText over the same label, with minDelta 1
            // and a duration of 1.
            entry.collectedCoinsEffect = Add<CollectedCoinEffect>(collected.gameObject, new {
                text = Add<CountingText>(collected.gameObject, new {
                    text = collected, minDelta = 1d, duration = 1f, onStartCounting = new UnityEvent(), onFinishCounting = new UnityEvent(),
                }),
            });

            // The hit effect and debris are built once and shared by every stickman as pool
            // prototypes. The particle system is added with AddComponent, not through Add.
            var hitEffect = Add<GeneralPoolMember>(Prefab("HitEffect"));
            hitEffect.gameObject.AddComponent<ParticleSystem>();
            var debris = Debris();

            var prototypes = FromData(Add<StickmanPrototypesManager>(Obj("StickmanPrototypesManager")), "StickmanList");
            // Each prototype is scaled by 1 + 0.25 × index, so the first is 1, the second 1.25 and
            // the fifth 2. The order of the data list therefore sets the size.
            for (int i = 0; i < prototypes.Stickmans.Count; i++)
            {
                var info = prototypes.Stickmans[i];
                info.prototype = Stickman(info.name, entry.hatsSetting, 1f + 0.25f * i, info.iconColor, hitEffect, debris);
                info.icon = Blank(info.name + "Icon");
                info.thumbnail = Blank(info.name + "Thumbnail");
                // The entry is stored back at index i. If the list holds a value type, the changes
                // above would otherwise stay on the local copy.
                prototypes.Stickmans[i] = info;
            }

            var managerObject = Obj("StickmanManager");
            // The music triggerer is looked up inside the lambda, so PlayFieldScene only needs it
            // set by the time a special stickman spawns, not while this runs.
            var manager = Add<StickmanManager>(managerObject, new {
                stickmanHealthCalculator = Add<StickmanHealthCalculator>(managerObject),
                onSpawnAnyStickman = new UnityEvent(),
                // A special stickman comes with its own music for a while.
                onSpawnSpecialStickman = Listen(() => PlayFieldScene.TemporaryMusicTriggerer.Play(PlayFieldScene.TemporaryMusic)),
            });
            Add<StickmanLifeTimeLogger>(managerObject);
            Add<DamageRateLogger>(managerObject);
            Add<StickmanKillsLogger>(managerObject);
            Add<StickmanRecenterer>(managerObject);
            // Both of these entries are read by StickmanPartsScene.Build, which adds further
            // components to each prototype.
            entry.stickmanMan = manager;
            entry.stickmanPrototypesManager = prototypes;

            // The health HUD.
            var health = Label(hud, "StickmanHealth");
            Add<StickmanHealthNumberDisplayer>(health.gameObject, new { text = health });
            var kills = Formatted(hud, "Kills", "Kills {0}");
            // The Text on the Formatted object is passed as text and the Formatted component
            // itself as formatedText, so both fields refer to one object.
            Add<StickmanKillsDisplayer>(kills.gameObject, new { text = kills.GetComponent<Text>(), formatedText = kills });
            var bar = Add<Image>(Obj("StickmanHealthBar", hud));
            Add<StickmanHealthBarDisplayer>(bar.gameObject, new { healthBar = bar });
            Add<StickmanHealthColor>(bar.gameObject, new { graphic = bar });
            var animatedBar = Add<Image>(Obj("StickmanAnimatedHealthBar", hud));
            Add<StickmanAnimatedHealthBar>(animatedBar.gameObject, new { healthBar = animatedBar, timeToFull = 1f });

            var booster = Add<ReduceHealthBoosterController>(Obj("ReduceHealthBooster", hud), new {
                valueText = Formatted(hud, "ReduceHealthValue", "-{0}% health"),
            });
            Button(hud, "ReduceHealth", booster.ReduceHealth);
        }

        /// <summary>
        /// Every prefab here (the hit effect, the debris and each stickman root) goes through
        /// Prefab, which passes the new object to Host.MakeAsset and returns its result.
        /// </summary>
        internal static GameObject Prefab(string name) => Host.MakeAsset(Obj(name));

        /// <summary>
        /// The hat collider sits on the Hats container. Drop unparents the whole container, keeping
        /// its world position, and turns the collider on so it can be tapped. Collect then destroys
        /// the container together with every hat under it.
        /// </summary>
        static void Drop(this Collider2D hat) { hat.transform.SetParent(null, true); hat.enabled = true; }
        static void Collect(this Collider2D hat) => Object.Destroy(hat.gameObject);

        /// <summary>A piece of debris that pays when tapped, then goes back to the pool.</summary>
        static GeneralPoolMember Debris()
        {
            // A tap on the 0.3-radius collider runs AddValue and then TryReturnToPool, so the
            // value is added before the piece goes back to the pool.
            var go = Prefab("Debris");
            var member = Add<GeneralPoolMember>(go);
            Add<CircleCollider2D>(go, new { radius = 0.3f });
            Add<SpriteRenderer>(go).sprite = Blank("Debris");
            var value = Add<StickmanDebrisValueController>(go, new { scaleReference = go.transform, minValue = 10f });
            Add<ColliderButton>(go, new {
                commonAction = new UnityEvent(), onMouseClick = Listen(value.AddValue, member.TryReturnToPool),
                onMouseEnter = new UnityEvent(), onMouseOver = new UnityEvent(), onMouseDown = new UnityEvent(),
            });
            return member;
        }

        /// <summary>A stickman prefab: a body with head, arms and legs held by joints, each part tappable and detachable.</summary>
        static Stickman Stickman(string name, HatsSetting hatsSetting, float scale, Color color, GeneralPoolMember hitEffect, GeneralPoolMember debris)
        {
            var root = Prefab(name);
            root.transform.localScale = Vector3.one * scale;
            var stickman = Add<Stickman>(root);

            // The body gets no holder and so no joint; every other part is joined to the body's
            // rigidbody. Equal sides give a circle collider, so the 0.7 × 0.7 head gets radius
            // 0.35, while the body and limbs get boxes.
            var body = Part(stickman, "Body", new Vector2(0f, 0f), new Vector2(0.3f, 1.2f), color, hitEffect, null);
            var bodyRigidbody = body.GetComponent<Rigidbody2D>();
            var head = Part(stickman, "Head", new Vector2(0f, 0.95f), new Vector2(0.7f, 0.7f), color, hitEffect, bodyRigidbody);
            // The blood trail that hits may leave on the body or head, once bought.
            StoreScene.Bloodtrail(stickman, body, head);
            // The arms and legs are placed symmetrically about the body's vertical centre line,
            // for example at ±0.45 for the arms.
            var leftArm = Part(stickman, "LeftArm", new Vector2(-0.45f, 0.3f), new Vector2(0.6f, 0.15f), color, hitEffect, bodyRigidbody);
            var rightArm = Part(stickman, "RightArm", new Vector2(0.45f, 0.3f), new Vector2(0.6f, 0.15f), color, hitEffect, bodyRigidbody);
            var leftLeg = Part(stickman, "LeftLeg", new Vector2(-0.2f, -1f), new Vector2(0.15f, 0.8f), color, hitEffect, bodyRigidbody);
            var rightLeg = Part(stickman, "RightLeg", new Vector2(0.2f, -1f), new Vector2(0.15f, 0.8f), color, hitEffect, bodyRigidbody);
            // Each handling point sits 0.3 along its arm, half the arm's 0.6 width, which is the
            // outer end. For the left arm that is -0.45 - 0.3 = -0.75 from the body centre.
            var leftHandlingPoint = Obj("LeftHandlingPoint", leftArm.transform);
            leftHandlingPoint.transform.localPosition = new Vector3(-0.3f, 0f, 0f);
            var rightHandlingPoint = Obj("RightHandlingPoint", rightArm.transform);
            rightHandlingPoint.transform.localPosition = new Vector3(0.3f, 0f, 0f);

            // The body: shaken by tilt, pushed back to the middle when it hits a wall, leaves debris when it dies.
            Add<StickmanShake>(body, new { stickman, rigidbody = bodyRigidbody, shakeFactor = 10f });
            // A collision or a trigger entry with a wall pushes the body, with the push magnitude
            // drawn from 50 to 100.
            var push = Add<PushStickman>(body, new { magnitudeRange = new RandomFloat(50f, 100f) });
            Add<HitWallTriggerer>(body, new { onCollisionEnter = Listen(push.Push), onTriggerEnter = Listen(push.Push) });
            var debrisPoint = Obj("DebrisPoint", body.transform);
            debrisPoint.transform.localPosition = new Vector3(0f, 0f, -1f);
            // Debris spawns at a point offset by -1 on z from the body.
            var spawner = Add<GeneralPoolMemberSpawner>(body, new { prototype = debris, spawningPosition = debrisPoint.transform });
            var dice = Add<DebrisDice>(body, new {
                happeningChance = 0.3f, onHappened = Listen(spawner.Spawn), onNotHappened = new UnityEvent(), minKillsCount = 10,
            });
            // Part gave the body a fresh onDie event. This replaces it with one that rolls the
            // dice, which have a 0.3 chance and minKillsCount 10.
            Set(body.GetComponent<StickmanBodyPart>(), new { onDie = Listen(dice.Roll) });
            Add<StickmanStungPart>(EffectPart("Stung", body.transform), new { stickman, maxScaleRange = new RandomFloat(1f, 1.2f) });
            Add<StickmanDecayPart>(EffectPart("Decay", body.transform), new { stickman, maxScaleRange = new RandomFloat(1f, 1.2f) });
            // The body's own FixedJoint2D starts disabled and is handed to Stickman as fixedJoint.
            var fixedJoint = Add<FixedJoint2D>(body);
            fixedJoint.enabled = false;

            // The head drops its hat when it comes off.
            var hats = Obj("Hats", head.transform);
            hats.transform.localPosition = new Vector3(0f, 0.4f, 0f);
            var hatControllers = new List<StickmanHatController>();
            // A dropped hat (hat 0 is none) leaves the head and is tapped through its collider; tapped, it goes.
            var hatCollider = Add<CircleCollider2D>(hats, new { radius = 0.4f, isTrigger = true });
            // The collider stays off while the hats ride on the head; Drop turns it on.
            hatCollider.enabled = false;
            // hatId is the index in hatsSetting.hats. Only hats with i > 0 drop the container on
            // detach, while a tap on any hat collects it.
            for (int i = 0; i < hatsSetting.hats.Count; i++)
            {
                var hat = Obj(hatsSetting.hats[i].name, hats.transform, false);
                Add<SpriteRenderer>(hat).sprite = Blank(hatsSetting.hats[i].name);
                hatControllers.Add(Add<StickmanHatController>(hat, new {
                    hatId = i, scaleWhenDetach = 1.2f, onDetach = i > 0 ? Listen(hatCollider.Drop) : new UnityEvent(), onTapped = Listen(hatCollider.Collect),
                }));
            }
            // Hats are worn from 12 kills, and detached hats move to z -5.
            var hatsManager = Add<StickmanHatsManager>(hats, new { stickmanHatControllers = hatControllers, detachedZ = -5f, minKillsToWearHat = 12 });

            var detachables = new List<StickmanDetachable>();
            // The head is the first detachable, with weight 1, firstHatDetachableWeight 3 and
            // minTimeToDrop 60. Detaching it calls Die on the head part and Detach on the hats
            // manager.
            detachables.Add(Add<StickmanDetachableHead>(head, new {
                detachableWeight = 1f, firstHatDetachableWeight = 3f, minTimeToDrop = 60f,
                onDetach = Listen(head.GetComponent<StickmanBodyPart>().Die, hatsManager.Detach),
            }));
            foreach (var limb in new[] { leftArm, rightArm, leftLeg, rightLeg })
                detachables.Add(Add<StickmanDetachable>(limb, new { detachableWeight = 1f, onDetach = Listen(limb.GetComponent<StickmanBodyPart>().Die) }));
            // Five detachables, head first, and four descending health-ratio thresholds from 0.8
            // down to 0.2 are given to the detach controller.
            Add<StickmanDetachController>(root, new { stickman, detachables, healthRatioThresholds = new List<float> { 0.8f, 0.6f, 0.4f, 0.2f } });

            // The thunder that a thunder ball lights on the stickman.
            var thunder = Obj("Thunder", body.transform, false);
            Add<SpriteRenderer>(thunder).sprite = Blank("Thunder");

            // onSetHealth is created here as a new event. StickmanPartsScene later reads this
            // field by reflection to start the healer's loop, so it has to be set before that
            // builder runs.
            Set(stickman, new {
                randomForceRange = new RandomFloat(5f, 10f), randomForceTriggerInteverRange = new RandomFloat(2f, 4f),
                diedPhysicsMaterial = new PhysicsMaterial2D(), maxFreezeTime = 5f, freezeColor = new Color(0.5f, 0.8f, 1f, 1f),
                body, head, leftArm, rightArm, leftLeg, rightLeg, bodyRigidbody2D = bodyRigidbody, leftHandlingPoint, rightHandlingPoint,
                fixedJoint, animator = Add<Animator>(root), thunderObjects = new List<GameObject> { thunder },
                radioactiveParts = new List<ChangeRandomCharacter>(), onSetHealth = new UnityEvent(), normalColor = color,
                dieGravityScale = 2f, onDied = new UnityEvent(),
            });
            return stickman;
        }

        /// <summary>
        /// A part of the stickman: a body that floats (no gravity while alive), a collider tagged and layered as
        /// the stickman, a press on it hurts the stickman; it freezes and blinks with the stickman's effects.
        /// </summary>
        static GameObject Part(Stickman stickman, string name, Vector2 position, Vector2 size, Color color,
            GeneralPoolMember hitEffect, Rigidbody2D heldBy)
        {
            // Parts are positioned in the root's local units, so the root's scale applies to all
            // of them. Each part has a gravity scale of 0 and takes its tag and layer from
            // GameConst.
            var go = Obj(name, stickman.transform);
            go.transform.localPosition = position;
            go.tag = GameConst.TagStickman;
            go.layer = LayerMask.NameToLayer(GameConst.LayerStickman);
            var rigidbody2D = Add<Rigidbody2D>(go, new { gravityScale = 0f });
            if (size.x == size.y) Add<CircleCollider2D>(go, new { radius = size.x / 2f });
            else Add<BoxCollider2D>(go, new { size });
            if (heldBy != null) Add<FixedJoint2D>(go, new { connectedBody = heldBy });
            var renderer = Add<SpriteRenderer>(go);
            renderer.sprite = Blank(name);
            renderer.color = color;
            // onTakeDamage starts empty. StickmanPartsScene adds the tap counter to it by
            // reflection.
            Add<StickmanTapDamageTaker>(go, new { hitEffectPrototype = hitEffect, onTakeDamage = new UnityEvent() });
            Add<StickmanBodyPart>(go, new { stickman, blowForceMagnitude = 500f, blowDelay = 0.1f, dyingTimeRange = new RandomFloat(1f, 2f), onDie = new UnityEvent() });
            Add<StickmanFreezing>(go, new { stickman, rigidbody2D, spriteRenderer = renderer });
            // While a part is shocked it moves from sorting order 0 to 10 and blinks every 0.05.
            Add<StickmanElectricShockedPart>(go, new { stickman, spriteRenderer = renderer, normalSortingOrder = 0, shockedSortingOrder = 10, blinkInterval = 0.05f });
            return go;
        }

        /// <summary>The growth shown on the body while an effect lasts (hidden at scale 0 otherwise).</summary>
        static GameObject EffectPart(string name, Transform body)
        {
            // The growth is a child of the body with its own renderer. SpriteColorSync reads the
            // body's SpriteRenderer, which Part added, so the body must already be built.
            var go = Obj(name, body);
            var renderer = Add<SpriteRenderer>(go);
            renderer.sprite = Blank(name);
            // It takes the body's colour, so the freeze tint shows on it too.
            Add<SpriteColorSync>(go, new { sourceSprite = body.GetComponent<SpriteRenderer>(), targetSprite = renderer });
            return go;
        }
    }
}
