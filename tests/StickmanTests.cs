using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StickmanTests : GameTest
    {
        static StickmanManager Manager => Entry.Instance.stickmanMan;
        static Stickman Current => Manager.CurrentStickman;

        /// <summary>The press of a finger on a world point, for one frame (the release follows).</summary>
        static void Press(Vector3 world, bool down = true)
        {
            Input.SetMouse(Camera.main.WorldToScreenPoint(world), down);
            Host.Step(Play.Session.Frame);
        }

        [Fact]
        public void KilledStickmanGivesWayToAStrongerOneAndTheCurrentHealthSurvivesARestart()
        {
            var session = Start();
            var first = Current;
            double firstHealth = Manager.CurrentMaxHealth;
            Assert.True(firstHealth > 0 && Manager.CurrentHealth == firstHealth);

            // A hit past the first threshold takes a limb off; the kill makes the next stickman.
            session.Wait(0.6f);
            Manager.TakeDamage(firstHealth * 0.3, false);
            session.Wait(0.1f);
            Assert.Contains(first.GetComponentsInChildren<StickmanBodyPart>(), p => p.Detached);
            session.Wait(2f); // the limb has shrunk away
            Data.StickmanKilledCount = 19;
            Manager.KillNow();
            Assert.Equal(20, Data.StickmanKilledCount);
            Assert.NotSame(first, Current);
            Assert.True(first.DiedFlag);
            Assert.True(Manager.CurrentMaxHealth > firstHealth);
            session.Wait(3f);
            Assert.True(first == null);
            Assert.Contains("Kills 20", Show(session));

            // The head comes off with the hat, which then is no longer worn.
            Current.head.GetComponent<StickmanDetachableHead>().Detach();
            Assert.True(Current.head.GetComponent<StickmanBodyPart>().Detached);
            Assert.Equal(-99, Data.StickmanCurrentHat);
            Assert.Empty(Host.Errors);

            session.Wait(0.6f);
            Manager.TakeDamage(5, false);
            double health = Manager.CurrentHealth;
            session.Command("quit", TextWriter.Null);
            Restart();
            Assert.Equal(health, Manager.CurrentHealth);
            Assert.Equal(20, Data.StickmanKilledCount);
        }

        [Fact]
        public void PressOnTheStickmanHurtsItAndPaysCoinsAndExp()
        {
            var session = Start();
            session.Wait(0.6f);
            double health = Manager.CurrentHealth, coins = Data.Coins, tap = Data.TapValue;
            Press(Current.body.transform.position);
            Assert.Equal(health - tap, Manager.CurrentHealth);
            Assert.Equal(coins + tap, Data.Coins);
            Assert.True(Data.PlayerExp > 0);
            Assert.Contains(Object.FindObjectsOfType<FENRADEX.Core.Architecture.Pool.GeneralPoolMember>(), m => m.name.StartsWith("HitEffect"));
            Press(Current.body.transform.position, false);
            Assert.Contains("StickmanHealth: " + Manager.CurrentHealth, Show(session));

            // Tapping on for more than the damage rate's 30 one-second windows, the rate comes to the damage dealt a second.
            double damage = 0;
            StickmanManager.TakeDamageHandler count = (hit, _) => damage += hit.notCountInDamageRate ? 0 : hit.amount;
            StickmanManager.OnTakeDamage += count;
            for (int i = 0; i < 140; i++)
            {
                Press(Current.body.transform.position);
                Press(Current.body.transform.position, false);
                session.Wait(0.25f - 2 * Play.Session.Frame);
            }
            StickmanManager.OnTakeDamage -= count;
            Assert.True(Data.CurrentDamageRate > 0.8 * damage / 35, Data.CurrentDamageRate + " for " + damage);
        }

        [Fact]
        public void StickmanEffectsShowAndWearOff()
        {
            var session = Start();
            session.Wait(0.6f);
            var body = Current.body.GetComponent<Rigidbody2D>();
            Current.AddFreezeTime(1f);
            Current.AddStungTime(1f);
            Current.AddDecayTime(1f);
            Current.AddElectricShockTime(1f);
            session.Wait(0.1f);
            Assert.Equal(RigidbodyType2D.Kinematic, body.bodyType);
            Assert.True(Current.body.GetComponentInChildren<StickmanStungPart>().transform.localScale.x > 0f);
            Assert.True(Current.body.GetComponentInChildren<StickmanDecayPart>().transform.localScale.x > 0f);
            session.Wait(1f);
            Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
            Assert.Equal(Current.normalColor, Current.body.GetComponent<SpriteRenderer>().color);
            Assert.Equal(0f, Current.body.GetComponentInChildren<StickmanStungPart>().transform.localScale.x);
            Assert.Equal(0, Current.body.GetComponent<SpriteRenderer>().sortingOrder);

            // The booster takes a share of the health to storage.
            double health = Manager.CurrentHealth;
            session.Click("ReduceHealth");
            Assert.True(Manager.CurrentHealth < health);
            Assert.Equal(health - Manager.CurrentHealth, Data.coinsStorage, 6);

            // At a wall the stickman is pushed back; out of the field it is put back in the middle.
            Current.transform.position = new Vector3(Entry.Instance.playField.HalftWidth, 0f, 0f);
            session.Wait(0.1f);
            Assert.True(body.velocity.x < 0f);
            var pushed = Current;
            Current.transform.position = new Vector3(50f, 0f, 0f);
            session.Wait(0.2f);
            Assert.NotSame(pushed, Current);
            Assert.True(Entry.Instance.playField.IsInPlayField(Current.body.transform.position));
            Assert.Equal(health - Data.coinsStorage, Manager.CurrentHealth, 6);

            // Past ten kills a dead stickman may leave debris, which pays when tapped.
            Data.StickmanKilledCount = 10;
            StickmanDebrisValueController debris = null;
            for (int i = 0; i < 60 && debris == null; i++)
            {
                Host.Step(Play.Session.Frame);
                Manager.KillNow();
                debris = Object.FindObjectsOfType<StickmanDebrisValueController>().FirstOrDefault();
            }
            double coins = Data.Coins;
            Press(debris.transform.position);
            Press(debris.transform.position, false);
            Assert.Equal(coins + 10, Data.Coins);
            Assert.Equal(1, Data.DebrisScore);
            Assert.False(debris.gameObject.activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void NewStickmanCannotBeHurtForItsFirstMoments()
        {
            var session = Start();
            Manager.KillNow();
            double health = Manager.CurrentHealth;
            Press(Current.body.transform.position);
            Press(Current.body.transform.position, false);
            Assert.Equal(health, Manager.CurrentHealth);

            // Killed and at once put back in the middle, the new stickman is gone at once: the manager counts the dying one
            // and the newest.
            session.Wait(3f);
            Manager.KillNow();
            Manager.RecenterCurrentStickman();
            Host.Step(Play.Session.Frame);
            Assert.Equal(2, Manager.ExistingStickmanCount);
        }
    }
}

