using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CollectionsTests : GameTest
    {
        static StickmanManager Manager => Entry.Instance.stickmanMan;

        /// <summary>
        /// The world point is turned into screen pixels. Press and release happen on separate
        /// frames, so the input sees a down and then an up.
        /// </summary>
        static void Tap(Vector3 world)
        {
            var point = Camera.main.WorldToScreenPoint(world);
            Input.SetMouse(point, true);
            Host.Step(Play.Session.Frame);
            Input.SetMouse(point, false);
            Host.Step(Play.Session.Frame);
        }

        [Fact]
        public void DroppedHatTappedPaysRaisesTheHatScoreAndJoinsTheCollection()
        {
            // The first stickman wears the saved hat: the crown.
            var session = Start();
            Data.StickmanCurrentHat = 3;
            // Quitting saves the hat id, and the restarted session reads it when it spawns the
            // first stickman.
            session.Command("quit", TextWriter.Null);
            session = Restart();
            session.Wait(0.6f);

            var hats = Manager.CurrentStickman.GetComponentInChildren<StickmanHatsManager>();
            Assert.False(hats.GetComponent<Collider2D>().enabled); // worn, it is not a button
            // Detaching the head is what frees the hat: it loses its parent and becomes tappable.
            Manager.CurrentStickman.head.GetComponent<StickmanDetachableHead>().Detach();
            session.Wait(2.5f); // the head shrinks away; the hat stays
            Assert.True(hats != null && hats.transform.parent == null);
            Tap(hats.transform.position);
            Assert.Contains("HatTitle: Crown (100)", Show(session));
            Assert.False(session.Click("CollectHat")); // shown for a moment first
            session.Wait(1f);
            double coins = Data.Coins;
            Assert.True(session.Click("CollectHat"));
            // The reward is the crown's own reward value, so the coins rise by exactly that
            // amount.
            Assert.Equal(coins + Entry.Instance.hatsSetting.hats[3].GetRewardValue(), Data.Coins);
            Assert.Equal(100, Data.HatScore);
            // Unity's overloaded == reports a destroyed object as null, so this shows that
            // collecting destroyed the hat.
            Assert.True(hats == null);

            session.Click("Hats");
            var shown = Show(session);
            Assert.Contains("HatName: Crown", shown);
            Assert.Contains("HatCount: x1", shown);
            Assert.Contains("HatScore: Hat score 100", shown);
        }

        [Fact]
        public void TapSkinIsUnlockedWithAdCoinsAndUsed()
        {
            var session = Start();
            session.Click("TapSkins");
            session.Click("UnlockSkin");
            Assert.False(Data.IsTapSkinUnlocked(1)); // no ad coins: offered more instead
            session.Click("CloseBuyMore");

            Data.AddAdCoins(5);
            session.Click("UnlockSkin");
            session.Click("SpendAdCoin");
            // The unlock cost 3 ad coins: 5 given, 2 left.
            Assert.Equal(2, Data.AdCoins);
            Assert.Equal(1, Data.CurrentTapSkinId);
            // The tap skin icon takes the unlocked skin's colour.
            Assert.Equal(new Color(1f, 0.4f, 0f, 1f), Object.FindObjectsOfType<UnityEngine.UI.Image>().First(i => i.name == "TapSkinIcon").color);

            session.Click("UseSkin");
            // Pressing Use on the skin in use goes back to skin 0.
            Assert.Equal(0, Data.CurrentTapSkinId);
        }

        [Fact]
        public void SummonedStickmanIsTheNextToSpawn()
        {
            var session = Start();
            Data.SetStickmanAsEncountered(2);
            Data.AddAdCoins(60);
            session.Click("Summons");
            Assert.Contains("StickmanName: Tough Stickman", Show(session));
            session.Click("Summon");
            session.Click("SpendAdCoin");
            // A summon costs 50 ad coins: 60 given, 10 left.
            Assert.Equal(10, Data.AdCoins);
            Assert.Contains("Next: Tough Stickman", Show(session));

            session.Wait(0.6f);
            // KillNow spawns the next stickman at once. That is the summoned one, and -1 shows the
            // summon is used up.
            Manager.KillNow();
            Assert.Equal(2, Manager.CurrentStickmanInfo.Id);
            Assert.Equal(-1, Data.NextStickmanId);
        }
    }
}
