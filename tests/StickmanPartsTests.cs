/*
 * Checks the stickman's body parts and the healer: a limb knocked off by damage, every part
 * shrinking after a kill, and healing that stops after enough taps. The tests reach the game
 * through the static Manager and advance frames with Wait or Host.Step.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StickmanPartsTests : GameTest
    {
        static StickmanManager Manager => Entry.Instance.stickmanMan;

        [Fact]
        public void StickmanKilledWhileALimbStillShrinksGoesAway()
        {
            var session = Start();
            session.Wait(0.6f);
            var first = Manager.CurrentStickman;
            // A hit of 30% of max health takes a limb off, which shows up a frame later as a
            // Detached part.
            Manager.TakeDamage(Manager.CurrentMaxHealth * 0.3, false);
            session.Wait(0.1f);
            Assert.Contains(first.GetComponentsInChildren<StickmanBodyPart>(), p => p.Detached);
            Manager.KillNow();
            // Every part shrinks now, the limb that came off first too.
            Assert.Equal(first.GetComponentsInChildren<StickmanBodyPart>().Length, first.DyingParts);
            session.Wait(3f);
            // Unity's overloaded == makes a destroyed object compare equal to null, so this checks
            // that the first stickman was destroyed, leaving only its successor.
            Assert.True(first == null);
            Assert.Equal(1, Manager.ExistingStickmanCount);
        }

        [Fact]
        public void HealerHealsBackALossUntilTapsMakeItDropItsMedKit()
        {
            var session = Start();
            Manager.SpawnNewStickman(true, Entry.Instance.stickmanPrototypesManager.Stickmans.FindIndex(i => i.name == "Healer Stickman"));
            session.Wait(0.6f);
            double max = Manager.CurrentMaxHealth;
            Manager.TakeDamage(max * 0.3, false);
            session.Wait(0.1f);
            // Within 0.1 s the healer heals back most of the 30% loss, so health is above 90%
            // again.
            Assert.True(Manager.CurrentHealth > max * 0.9);

            // 50 taps on the healer drop the med kit: for a while a loss stays.
            for (int i = 0, taps = TapHitsCounter.Count + 50; i < 150 && TapHitsCounter.Count < taps; i++)
            {
                Input.SetMouse(Camera.main.WorldToScreenPoint(Manager.CurrentStickman.body.transform.position), true);
                Host.Step(Play.Session.Frame);
                Input.SetMouse(Vector3.zero, false);
                Host.Step(Play.Session.Frame);
            }
            Manager.TakeDamage(max * 0.5, false);
            session.Wait(1f);
            // With the med kit dropped, half the health lost stays lost for at least a second.
            Assert.True(Manager.CurrentHealth < max * 0.5);
        }
    }
}
