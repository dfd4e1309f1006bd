using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using FENRADEX.Core.Architecture.Pool;
using FMod;
using SL;
using TELRANOR;
using UnityEngine;
using UnityEngine.UI;
using static Play.Inspector;
using static Play.Scenes;
using static Play.StickmanScene;

namespace Play
{
    /// <summary>
    /// The weapons that attack on their own: one child of ActiveBallsManager for each card, in the card order;
    /// the later cards are stronger ones of the same kinds.
    /// </summary>
    public static class BallsScene
    {
        static readonly Func<GameObject, Ball>[] Kinds = {
            Bounce, Throwing, Thunder, Laser<RedLaserBall>, Landmines, AcidRain, FreezeBeam, AirStrike, Decay, Liquid, TippedSaw, GalaxyNo7,
        };

        public static void Build(Entry entry, Transform manager)
        {
            var balls = entry.ballsSetting.Balls;
            for (int i = 0; i < balls.Count; i++)
            {
                var go = Obj(balls[i].name, manager, false);
                Add<SpriteRenderer>(go).sprite = balls[i].sprite;
                Kinds[i % Kinds.Length](go);
            }
        }

        /// <summary>A weapon that does not stop by itself leaves the field when switched off or corrupted.</summary>
        static UnityEngine.Events.UnityEvent Hide(GameObject go) => Listen(() => go.SetActive(false));

        /// <summary>Throws a handful of bricks at the stickman from around the field.</summary>
        static Ball Throwing(GameObject go) => Add<ThrowingBall>(go, new { brickPrototype = Brick("ThrownBrick") });

        /// <summary>A ball pushed towards the middle now and then, hurting the stickman as it passes through; it colors by speed.</summary>
        static Ball Bounce(GameObject go)
        {
            go.tag = "ball";
            go.transform.localPosition = new Vector3(0f, -6f, 0f);
            var body = Add<Rigidbody2D>(go, new { gravityScale = 0f });
            Add<CircleCollider2D>(go, new { radius = 1.2f });
            var ball = Add<BounceBall>(go, new { addForceIntervalRange = new RandomFloat(1f, 2f), forceMagnitudeRange = new RandomFloat(300f, 500f), onSwitchToDisable = Hide(go) });
            Add<HitPlayerTriggerer>(go, new { onCollisionEnter = Listen(ball.CauseDamage) });
            // A wall sends it back inwards, as its bounce did.
            var inward = Add<PlayfieldInwardForce>(go, new { rigidbody2D = body, forceMagnitude = 1500f });
            Add<HitWallTriggerer>(go, new { onCollisionEnter = Listen(inward.ApplyDelay) });
            Add<ColorBySpeed>(go, new { rigidbody2D = body, spriteRenderer = go.GetComponent<SpriteRenderer>(), maxSpeed = 10f, colorMinH = 0.6f, colorS = 1f, colorV = 1f });
            return ball;
        }

        /// <summary>Strikes the stickman with thunder a few times, shocking it, with a sound; it holds the stickman still meanwhile.</summary>
        static Ball Thunder(GameObject go)
        {
            var shock = Add<AddElectricShockTime>(go);
            var sound = Sound(go.transform, "ThunderSound");
            var hold = Add<AttachStickmanToRigidbody>(go, new { rigidbody2D = Add<Rigidbody2D>(Obj("Hold", go.transform), new { gravityScale = 0f }) });
            return Add<ThunderBall>(go, new { onActivate = Listen(() => shock.AddTime(1f), sound.Play, hold.TryAttach), onDeactivate = Listen(hold.TryDetach) });
        }

        /// <summary>A laser that circles the field and burns the stickman when its ray meets it.</summary>
        static Ball Laser<T>(GameObject go) where T : RedLaserBall
        {
            var rotation = Obj("Rotation", go.transform).transform;
            var scan = Obj("Scan", rotation).transform;
            var origin = Obj("Origin", scan);
            Add<SpriteRenderer>(origin).sprite = Blank("LaserOrigin");
            var tip = Obj("Tip", go.transform).transform;
            var ball = Add<T>(go, new { rotationTransform = rotation, scanTransform = scan });
            Add<LaserBallRenderer>(go, new {
                originViewObject = origin, tipRoot = tip, hitWallTip = Obj("HitWallTip", tip), hitPlayerTip = Obj("HitPlayerTip", tip),
                lineRenderer = Add<LineRenderer>(go), lineStart = scan, lineStop = tip,
            });
            return ball;
        }

        /// <summary>The blue laser freezes the stickman while it burns; its origin glows and cools down when it shows.</summary>
        static Ball FreezeBeam(GameObject go)
        {
            var ball = Laser<BlueLaserBall>(go);
            var view = go.transform.GetChild(0).GetChild(0).GetChild(0).gameObject;
            Add<global::FreezeBeam>(view);
            Add<Cooler>(view, new { graphic = Add<Image>(view), refObject = view });
            return ball;
        }

        /// <summary>Lays mines over a grid of the field; a mine goes off when the stickman touches it. Beside them, the mine field of coin mines.</summary>
        static Ball Landmines(GameObject go)
        {
            var mine = Add<Landmine>(Prefab("Landmine"));
            // A mine covers most of its cell (2 x 3 cells on the field), from its top-left corner.
            Add<BoxCollider2D>(mine.gameObject, new { isTrigger = true, size = new Vector2(5f, 5.5f), offset = new Vector2(2.5f, -2.75f) });
            Add<MineElastic>(mine.gameObject);
            Add<HitPlayerTriggerer>(mine.gameObject, new { onTriggerEnter = Listen(mine.CauseDamage, mine.TryReturnToPool) });

            var coinMine = Prefab("Mine");
            Add<CircleCollider2D>(coinMine, new { radius = 0.4f });
            Add<MineElastic>(coinMine);
            Add<Mine>(coinMine, new {
                valueText = Add<TextMesh>(Obj("Value", coinMine.transform)), tapParticle = Add<ParticleSystem>(coinMine),
                spriteRenderer = Add<SpriteRenderer>(coinMine), maxColor = Color.white,
            });
            Add<MineField>(Obj("MineField", go.transform), new { mineRows = 4, mineColumns = 3, mineWidth = 0.8f, mineHeight = 0.8f, minePrototype = coinMine.GetComponent<Mine>() });

            return Add<LandmineBall>(go, new {
                mineRows = 3, mineColumns = 2, mineWidth = 5f, mineHeight = 5.5f, minesCountRange = new RandomInt(3, 6), minePrototype = mine,
            });
        }

        /// <summary>Rains acid drops from the top of the field; a drop that meets the stickman hurts and stings it.</summary>
        static Ball AcidRain(GameObject go)
        {
            var drop = Add<Drop>(Prefab("Drop"));
            Add<Rigidbody2D>(drop.gameObject, new { gravityScale = 1f });
            Add<CircleCollider2D>(drop.gameObject, new { radius = 0.1f });
            var stung = Add<AddStungTime>(drop.gameObject);
            Add<HitPlayerTriggerer>(drop.gameObject, new { onCollisionEnter = Listen(drop.CauseDamage, () => stung.AddTime(0.3f), drop.TryReturnToPool) });
            Add<HitWallTriggerer>(drop.gameObject, new { onCollisionEnter = Listen(drop.TryReturnToPool) });
            var high = Obj("HighSpawn", go.transform);
            high.transform.localPosition = new Vector3(0f, 9f, 0f);
            var low = Obj("LowSpawn", go.transform);
            low.transform.localPosition = new Vector3(0f, 7f, 0f);
            return Add<global::AcidRain>(go, new { dropPrototype = drop, highSpawnTransform = high.transform, lowSpawnTransform = low.transform, dropCountPerWidthUnit = 10 });
        }

        /// <summary>A plane crosses the top of the field dropping bombs that explode on the stickman.</summary>
        static Ball AirStrike(GameObject go)
        {
            var bomb = Brick("Bomb");
            var explosion = Add<GeneralPoolMember>(Prefab("Explosion"));
            Add<ParticleSystem>(explosion.gameObject);
            Add<StickmanCollisionExplosion>(bomb.gameObject, new { explosionPrototype = explosion, onCollision = true });
            var sound = Sound(go.transform, "ExplosionSound");
            Add<HitPlayerTriggerer>(bomb.gameObject, new { onCollisionEnter = Listen(sound.Play) });
            var plane = Obj("AirCraft", go.transform, false);
            plane.transform.localPosition = new Vector3(-7f, 8f, 0f);
            Add<SpriteRenderer>(plane).sprite = Blank("AirCraft");
            return Add<AirStrikeBall>(go, new {
                airCraft = plane, startLocalX = -7f, endLocalX = 7f, duration = 4f, bombPrototype = bomb,
                dropBombTransform = Obj("BombBay", plane.transform).transform, dropBombInterval = new RandomFloat(0.3f, 0.6f),
            });
        }

        /// <summary>Hurts the stickman a little every frame for a while, decaying it; flies settle on one of its parts meanwhile.</summary>
        static Ball Decay(GameObject go)
        {
            var decay = Add<AddDecayTime>(go);
            var flies = Prefab("DecayFlies");
            Add<SpriteRenderer>(flies).sprite = Blank("DecayFlies");
            Add<AttachToStickman>(flies, new { stickmanTarget = new StickmanTargetProvider() });
            GameObject swarm = null;
            return Add<DamageOverTimeBall>(go, new {
                onStart = Listen(() => decay.AddTime(5f), () => (swarm = UnityEngine.Object.Instantiate(flies)).GetComponent<AttachToStickman>().Attach()),
                onFinish = Listen(() => UnityEngine.Object.Destroy(swarm)),
            });
        }

        /// <summary>Pours boiling water over the stickman from above.</summary>
        static Ball Liquid(GameObject go)
        {
            var particle = Add<BoiledWaterParticle>(Prefab("BoiledWater"));
            particle.rigidbody2D = Add<Rigidbody2D>(particle.gameObject, new { gravityScale = 1f });
            Add<CircleCollider2D>(particle.gameObject, new { radius = 0.15f });
            Add<LiquidParticleMovement>(particle.gameObject, new { liquidParticle = particle, factor = 20f });
            Add<LiquidParticleSize>(particle.gameObject, new { liquidParticle = particle });

            var point = Obj("SpawnPoint", go.transform, false);
            point.transform.localPosition = new Vector3(0f, 5f, 0f);
            var pointType = typeof(LiquidBall).GetNestedType("SpawnPoint", BindingFlags.NonPublic);
            var points = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(pointType));
            points.Add(Set(Activator.CreateInstance(pointType), new { transform = point.transform, radius = 1f }));
            return Add<LiquidBall>(go, new {
                spawnPoints = points, liquidParticlePrototype = particle, maxLifeTimeRange = new RandomFloat(2f, 3f), maxParticles = 60, spawnRate = 20f,
            });
        }

        /// <summary>A saw on a long tip that runs round the field's edges, reaching the stickman in the middle as it passes the sides.</summary>
        static Ball TippedSaw(GameObject go)
        {
            var ball = Add<WallBall>(go, new { onSwitchToDisable = Hide(go) });
            Add<CircleCollider2D>(go, new { radius = 5.6f, isTrigger = true });
            Add<global::TippedSaw>(go, new { edgeTime = 2f });
            Add<HitPlayerTriggerer>(go, new { onTriggerEnter = Listen(ball.CauseDamage) });
            return ball;
        }

        /// <summary>A phone stuck in the stickman's hand that explodes after its charge.</summary>
        static Ball GalaxyNo7(GameObject go)
        {
            var phone = Obj("Phone", go.transform, false);
            Add<SpriteRenderer>(phone).sprite = Blank("Phone");
            var sound = Sound(go.transform, "PhoneExplosion");
            return Add<GalaxyNo7Ball>(go, new { phoneObject = phone, forceMagnitudeRange = new RandomFloat(300f, 500f), onExplode = Listen(sound.Play) });
        }

        /// <summary>A pooled brick that flies at the stickman and hurts it into the storage.</summary>
        static Brick Brick(string name)
        {
            var go = Prefab(name);
            var body = Add<Rigidbody2D>(go, new { gravityScale = 0f });
            Add<CircleCollider2D>(go, new { radius = 0.2f });
            Add<SpriteRenderer>(go).sprite = Blank(name);
            return Add<global::Brick>(go, new { forceMagnitude = 150f, rigidbody2D = body });
        }

        /// <summary>A sound that stacks copies of itself when played again before it ends.</summary>
        static MultiSoundFx Sound(Transform parent, string name)
        {
            var go = Obj(name, parent);
            var source = Add<AudioSource>(go);
            source.clip = Silence(name, 0.5f);
            source.playOnAwake = false;
            Add<SoundEffectController>(go);
            return Add<MultiSoundFx>(go, new { audioSource = source });
        }
    }
}
