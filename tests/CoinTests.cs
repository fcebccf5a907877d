/*
 * Checks that CoinManager shows the stored balance in CoinText and adds coins to it, and that a
 * negative balance is shown once and then saved as zero.
 */
using Xunit;

namespace Game.Tests
{
    public class CoinTests : GameTest
    {
        [Fact]
        public void ShowsTheBalanceAndAddsCoins()
        {
            Coins = 40;
            Start("CoinManager.AdCoin 25");
            Assert.Equal("65", Text("CoinText"));
            Assert.Equal(65, Coins);
        }

        [Fact]
        public void NegativeBalanceShowsOnceThenResetsToZero()
        {
            Coins = -5;
            Start();
            Assert.Equal("-5", Text("CoinText"));
            Assert.Equal(0, Coins);
        }
    }
}
