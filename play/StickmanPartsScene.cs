using FENRADEX.Core.Gameplay.HelperComponent;
using SL;
using UnityEngine;
using UnityEngine.Events;
using static Play.Inspector;

namespace Play
{
    /// <summary>The stickman prefabs' further parts: tap counting, the healer, the black particle and the decay sound.</summary>
    public static class StickmanPartsScene
    {
        public static void Build(Entry entry)
        {
            // The evil twin (shown by nothing yet) and the point its black particles flow to.
            var evilTwin = Obj("EvilTwin", null, false);
            entry.evilTwinObject = evilTwin;
            entry.blackparticleReceiver = Add<TransformPositionProvider>(Obj("BlackparticleReceiver", evilTwin.transform));

            foreach (var info in entry.stickmanPrototypesManager.Stickmans)
            {
                var stickman = info.prototype;
                var root = stickman.gameObject;

                // Every tap on a part counts in the app-wide tap count.
                var counter = Add<TapHitsCounter>(root);
                foreach (var taker in root.GetComponentsInChildren<StickmanTapDamageTaker>())
                    GetEvent(taker, "onTakeDamage").AddListener(counter.AddHit);

                var particle = Obj("BlackParticle", stickman.body.transform, false);
                Add<ParticleSystem>(particle);
                Add<BlackparticleReceiver>(particle);
                Add<StickmanBlackParticle>(root, new { stickman, blackParcticleObject = particle });

                var sound = Obj("DecaySound", root.transform);
                var source = Add<AudioSource>(sound);
                source.clip = Silence("Decay", 2f);
                source.loop = true;
                Add<StickmanDecaySoundEffect>(sound, new { stickman, soundEffectController = Add<SoundEffectController>(sound) });

                // The healer heals from the moment its health is set, until enough taps make it drop its med kit.
                if (info.name == "Healer Stickman")
                {
                    var healer = Add<HealerStickman>(root, new {
                        stickman, lossRatio = -0.1f, recoveryRatio = 0.05f, firstRecoveryRatio = 0.1f,
                        onHealed = new UnityEvent(), onDropMedKit = new UnityEvent(), onRestoreMedKit = new UnityEvent(),
                    });
                    GetEvent(stickman, "onSetHealth").AddListener(healer.StartHealingLoop);
                }
            }
        }

        static UnityEvent GetEvent(object target, string name)
            => (UnityEvent)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
    }
}
