/*
 * Feeds a mix of bad and valid commands to the game host, then checks that each bad one prints a
 * single "? " line and that play continues.
 */
using System;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void BadCommandsPrintOneLineEachAndTheGameGoesOn()
        {
            Start("bogus", "Menumanager.Nope", "wait x", "click Nothing", "click Next", "Menumanager.NextCar", "show");
            string[] lines = Printed.ToString().Split(Environment.NewLine);
            // The test expects exactly four "? " lines from the seven commands.
            Assert.Equal(4, lines.Count(l => l.StartsWith("? ")));
            Assert.Contains("GoldText: text \"250\"", lines);
            Assert.True(Host.Run("show"));
            // Run must return false for Quit.
            Assert.False(Host.Run("Menumanager.Quit"));
        }
    }
}
