using Xunit;

namespace Game.Tests
{
    public class BallsTests : GameTest
    {
        [Fact]
        public void EachWeaponUnlockedInTurnHurtsTheStickmanIntoTheStorageAndStopsWhenSwitchedOff()
        {
            var session = Start();
            var manager = Entry.Instance.stickmanMan;
            var balls = Entry.Instance.ballsSetting.Balls;
            for (int i = 0; i < 12; i++)
            {
                if (i > 0)
                {
                    Assert.True(session.Click("Switch " + balls[i - 1].name));
                    session.Wait(2f);
                }
                double storage = Data.coinsStorage, health = manager.CurrentHealth;
                long kills = Data.StickmanKilledCount;
                Data.AddCoins(Entry.Instance.gameBalance.GetBallUnlockCost(i));
                session.Wait(0.05f);
                Assert.True(session.Click("Unlock " + balls[i].name));
                session.Wait(15f);
                Assert.True(Data.coinsStorage > storage, balls[i].name + " earned nothing");
                Assert.True(Data.StickmanKilledCount > kills || manager.CurrentHealth < health, balls[i].name + " hurt nobody");
            }

            Assert.True(session.Click("Switch " + balls[11].name));
            session.Wait(5f);
            double stopped = Data.coinsStorage;
            session.Wait(10f);
            Assert.Equal(stopped, Data.coinsStorage);
        }
    }
}
