using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each weapon is unlocked and then checked alone, so a broken weapon is not hidden by earnings
    /// from the others.
    /// </summary>
    public class BallsTests : GameTest
    {
        [Fact]
        public void EachWeaponUnlockedInTurnHurtsTheStickmanIntoTheStorageAndStopsWhenSwitchedOff()
        {
            var session = Start();
            double damage = 0;
            // The handler is kept in a variable so the same delegate can be taken off the static
            // event at the end; an inline lambda could not be removed.
            StickmanManager.TakeDamageHandler count = (_, taken) => damage += taken;
            StickmanManager.OnTakeDamage += count;
            var balls = Entry.Instance.ballsSetting.Balls;
            for (int i = 0; i < 12; i++)
            {
                if (i > 0)
                {
                    // The previous weapon is switched off and given 2 s to settle, so any new
                    // storage and damage come from weapon i alone.
                    Assert.True(session.Click("Switch " + balls[i - 1].name));
                    session.Wait(2f);
                }
                double storage = Data.coinsStorage;
                damage = 0;
                // This pays exactly weapon i's unlock cost, so the unlock click must succeed with
                // no coins to spare.
                Data.AddCoins(Entry.Instance.gameBalance.GetBallUnlockCost(i));
                session.Wait(0.05f);
                Assert.True(session.Click("Unlock " + balls[i].name));
                WaitFor(session, () => Data.coinsStorage > storage && damage > 0, 60f);
                Assert.True(Data.coinsStorage > storage, balls[i].name + " earned nothing");
                // The stickman's health is hit (a healer stickman may heal it back meanwhile).
                Assert.True(damage > 0, balls[i].name + " hurt nobody");
                if (balls[i].name == "Acid Rain")
                {
                    // A rain pours its 108 drops at 10.8 a second: the time left over after each drop carries over.
                    var rain = UnityEngine.Object.FindObjectsOfType<global::AcidRain>().Single();
                    // Wait out the rain already falling, then wait for the next one to start. Each
                    // loop is capped at 300 steps of 0.05 s, which is 15 s.
                    for (int n = 0; n < 300 && rain.IsBallActive; n++) session.Wait(0.05f);
                    for (int n = 0; n < 300 && !rain.IsBallActive; n++) session.Wait(0.05f);
                    float start = UnityEngine.Time.time;
                    for (int n = 0; n < 300 && rain.IsBallActive; n++) session.Wait(0.05f);
                    // 108 drops at 10.8 a second take 10 s. The range allows for the 0.05 s step
                    // size.
                    Assert.InRange(UnityEngine.Time.time - start, 9.5f, 10.3f);
                }
            }

            Assert.True(session.Click("Switch " + balls[11].name));
            // After the last weapon is switched off, 5 s lets hits already in flight land before
            // storage must hold still for 10 s.
            session.Wait(5f);
            double stopped = Data.coinsStorage;
            session.Wait(10f);
            Assert.Equal(stopped, Data.coinsStorage);
            StickmanManager.OnTakeDamage -= count;
        }
    }
}
