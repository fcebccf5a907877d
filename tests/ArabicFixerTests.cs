using System;
using ArabicSupport;
using Xunit;

namespace Game.Tests
{
    public class ArabicFixerTests
    {
        // Both strings appear already shaped in the game (TestDokan, CarRepairSystem).
        [Theory]
        [InlineData("خرید با موفقیت انجام شد!", "!ﺪﺷ ﻡﺎﺠﻧﺍ ﺖﯿﻘﻓﻮﻣ ﺎﺑ ﺪﯾﺮﺧ")]
        [InlineData("سکه کافی ندارید!", "!ﺪﯾﺭﺍﺪﻧ ﯽﻓﺎﮐ ﻪﮑﺳ")]
        public void Fix_ShapesLettersAndReversesLine(string input, string expected)
        {
            Assert.Equal(expected, ArabicFixer.Fix(input));
        }

        [Fact]
        public void Fix_RightToLeft_FixesWholeLineWithLamAlefLigature()
        {
            Assert.Equal("ﻡﻼﺳ", ArabicFixer.Fix("سلام", true));
        }

        [Fact]
        public void Fix_LeftToRight_KeepsLatinWordsInPlace()
        {
            // Each word is followed by a space, and the fixed Arabic run "بازی " is reversed whole.
            Assert.Equal("Play  ﯼﺯﺎﺑnow ", ArabicFixer.Fix("Play بازی now", false));
        }

        [Fact]
        public void Fix_MultiLine_FixesEachLine()
        {
            Assert.Equal("ﻡﻼﺳ" + Environment.NewLine + "ﺪﯾﺮﺧ", ArabicFixer.Fix("سلام\nخرید"));
        }

        [Fact]
        public void Fix_Tashkeel_KeptOnlyWhenShown()
        {
            // Fatha on seen; it stays after its letter and does not break the joining.
            Assert.Equal("ﻡﻼﺳ\u064E", ArabicFixer.Fix("س\u064Eلام", true, false));
            Assert.Equal("ﻡﻼﺳ", ArabicFixer.Fix("س\u064Eلام", false, false));
        }

        [Fact]
        public void Fix_Digits_HinduOrAsciiInReadingOrder()
        {
            Assert.Equal("\u0661\u0662 ﻪﻠﺣﺮﻣ", ArabicFixer.Fix("مرحله 12", false, true));
            Assert.Equal("12 ﻪﻠﺣﺮﻣ", ArabicFixer.Fix("مرحله 12", false, false));
        }
    }
}
