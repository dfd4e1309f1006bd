using System.Linq;
using Xunit;
using UnityEngine.UI;

namespace Game.Tests
{
    public class RewardsTests : GameTest
    {
        static string Shown(string name) => UnityEngine.Object.FindObjectsOfType<Text>().First(t => t.name == name && t.isActiveAndEnabled).text;

        [Fact]
        public void ASpinTakesTheBetAndAfterTheInterstitialPaysTheSlotsMultipleOrNothing()
        {
            var session = Start();
            Data.AddCoins(1000);
            session.Click("LuckyWheel");
            session.Slide("BetSlider", 0.5f);
            session.Click("Spin");
            Assert.Equal(500, Data.Coins);

            // The wheel stops and the interstitial closes; the result waits for its coins popup.
            session.Wait(4f);
            Assert.Equal(0, Data.LuckyWheelSpinsCount);
            double interCoins = double.Parse(Shown("InterAdsCoins"));
            session.Click("GetInterAdsCoins");

            double slot = (Data.Coins - 500 - interCoins) / 500 - 1;
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.name.StartsWith("Slot") && t.text == ((int)(slot * 100)).ToString("+#;-#;0") + "%");
            Assert.Equal(slot > 0 ? 1 : 0, Data.LuckyWheelWinCount);
            Assert.Equal(slot > 0 ? 0 : 1, Data.LuckyWheelLoseCount);
        }
    }
}
