/*
 * Checks the prestige reset. The first Reset press only asks for confirmation; the second banks
 * the raw prestige coins, clears weapons and coins, and keeps the ad coins. It also raises the tap
 * value by the per-coin bonus.
 */
using Xunit;

namespace Game.Tests
{
    public class PrestigeTests : GameTest
    {
        [Fact]
        public void ConfirmedResetBanksTheRawPresCoinsForADamageBonusAndKeepsTheAdCoins()
        {
            var session = Start();
            double tap = Data.TapValue;
            Data.UnlockBall(0);
            Data.AddCoins(500);
            Data.AddAdCoins(3);
            Data.RawPresCoins = 10;
            int adCoins = Data.AdCoins;

            Assert.True(session.Click("Prestige"));
            Assert.True(session.Click("Reset"));
            Assert.Equal(0, Data.PresCoins);
            Assert.True(session.Click("Reset"));

            Assert.Equal(10, Data.PresCoins);
            Assert.Equal(0, Data.RawPresCoins);
            Assert.Equal(0, Data.BallsCount);
            Assert.Equal(0, Data.Coins);
            Assert.Equal(adCoins, Data.AdCoins);
            Assert.Equal(1, Data.ResetsCount);
            // With 10 banked coins, the tap value is the old one times 1 plus 10 times the
            // balance's extra profit per prestige coin.
            Assert.Equal(tap * (1 + 10 * Entry.Instance.gameBalance.extraProfitPerPresCoin), Data.TapValue, 6);
            Assert.False(session.Click("Reset"));

            // A stickman met after the reset is the player's: the defaults, read by the next reset, stay as they were.
            Data.NextStickmanId = 2;
            // With the next id set to 2, the kill brings on stickman 2, which marks it as met in
            // the player's data.
            Entry.Instance.stickmanMan.KillNow();
            Assert.True(Data.DidEncounterStickman(2));
            Assert.False(Entry.Instance.playerDataObject.DefaultData.DidEncounterStickman(2));
        }
    }
}
