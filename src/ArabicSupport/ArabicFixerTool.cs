using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;


namespace ArabicSupport
{
    /// <summary>
    /// Shapes one line of Arabic or Persian text into presentation forms and reverses it, so that a
    /// renderer that draws left to right and cannot join letters shows it correctly.
    /// </summary>
    internal static class ArabicFixerTool
    {
        /// <summary>Keep tashkeel (harakat) in the output; they are dropped when false.</summary>
        public static bool showTashkeel = false;

        /// <summary>Turn ASCII digits into Arabic-Indic digits (U+0660..U+0669).</summary>
        public static bool useHinduNumbers = true;

        private const char Lam = '\u0644';

        // Letters that join only the letter before them: alef and its hamza/madda variants, waw
        // with hamza, teh marbuta, dal, thal, reh, zain, waw, alef maksura and jeh. They have an
        // isolated and a final form only.
        private const String RightJoining = "\u0622\u0623\u0624\u0625\u0627\u0629\u062F\u0630\u0631\u0632\u0648\u0649\u0698";

        // Alef, alef with madda, hamza above, hamza below, and the isolated lam-alef ligature of each.
        private const String Alefs = "\u0627\u0622\u0623\u0625";
        private const String LamAlefs = "\uFEFB\uFEF5\uFEF7\uFEF9";

        // Isolated presentation form of each letter; the final, initial and medial forms follow it
        // in that order (only the final one for right-joining letters, none for hamza).
        private static readonly Dictionary<char, char> Isolated = BuildIsolated();

        private static Dictionary<char, char> BuildIsolated()
        {
            Dictionary<char, char> forms = new Dictionary<char, char>
            {
                { '\u067E', '\uFB56' }, // peh
                { '\u0686', '\uFB7A' }, // tcheh
                { '\u0698', '\uFB8A' }, // jeh
                { '\u06A9', '\uFB8E' }, // keheh
                { '\u06AF', '\uFB92' }, // gaf
                { '\u06CC', '\uFBFC' }, // Farsi yeh
            };

            // Forms-B lists hamza..ghain and feh..yeh in Unicode order, each letter taking as many
            // code points as it has forms, starting at U+FE80.
            char form = '\uFE80';
            for (char c = '\u0621'; c <= '\u064A'; c++)
            {
                if (c > '\u063A' && c < '\u0641')
                {
                    continue;
                }
                forms[c] = form;
                form += (char)FormCount(c);
            }
            return forms;
        }

        private static int FormCount(char c)
        {
            return c == '\u0621' ? 1 : RightJoining.IndexOf(c) >= 0 ? 2 : 4;
        }

        private static bool IsTashkeel(char c)
        {
            return (c >= '\u064B' && c <= '\u065F') || c == '\u0670';
        }

        // Tatweel (U+0640) has no forms but joins on both sides.
        private static bool JoinsNext(char c)
        {
            return c == '\u0640' || (Isolated.ContainsKey(c) && FormCount(c) == 4);
        }

        private static bool JoinsPrevious(char c)
        {
            return c == '\u0640' || (Isolated.ContainsKey(c) && FormCount(c) > 1);
        }

        // The nearest character from index i in direction step, skipping tashkeel; '\0' if none.
        private static char Neighbour(String str, int i, int step)
        {
            for (i += step; i >= 0 && i < str.Length; i += step)
            {
                if (!IsTashkeel(str[i]))
                {
                    return str[i];
                }
            }
            return '\0';
        }

        private static bool IsLeftToRight(char c)
        {
            bool arabicLetter = ((c >= '\u0600' && c <= '\u06FF') || (c >= '\uFB50' && c <= '\uFEFF')) && !Char.IsDigit(c);
            return Char.IsLetterOrDigit(c) && !arabicLetter;
        }

        /// <summary>
        /// Shapes the letters of one line and returns it in left-to-right drawing order. Runs of
        /// digits and Latin text, with any neutral characters between them, keep their reading order.
        /// </summary>
        public static String FixLine(String str)
        {
            // One item per drawn character, in logical order, with its combining marks attached.
            List<String> glyphs = new List<String>();
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (IsTashkeel(c) && !showTashkeel)
                {
                    continue;
                }
                if (glyphs.Count > 0 && (Char.IsLowSurrogate(c) || CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark))
                {
                    glyphs[glyphs.Count - 1] += c;
                    continue;
                }
                if (Alefs.IndexOf(c) >= 0 && Neighbour(str, i, -1) == Lam)
                {
                    continue; // Already drawn as part of the lam-alef ligature.
                }

                char next = Neighbour(str, i, 1);
                bool joinedBefore = JoinsPrevious(c) && JoinsNext(Neighbour(str, i, -1));
                if (c == Lam && Alefs.IndexOf(next) >= 0)
                {
                    c = (char)(LamAlefs[Alefs.IndexOf(next)] + (joinedBefore ? 1 : 0));
                }
                else if (Isolated.ContainsKey(c))
                {
                    bool joinedAfter = JoinsNext(c) && JoinsPrevious(next);
                    int form = joinedBefore ? (joinedAfter ? 3 : 1) : (joinedAfter ? 2 : 0);
                    c = (char)(Isolated[c] + form);
                }
                else if (useHinduNumbers && c >= '0' && c <= '9')
                {
                    c = (char)(c - '0' + '\u0660');
                }
                glyphs.Add(c.ToString());
            }

            // Reverse the glyphs, but copy each left-to-right run forwards as a block.
            StringBuilder result = new StringBuilder(str.Length);
            for (int end = glyphs.Count; end > 0; )
            {
                int start = end - 1;
                while (IsLeftToRight(glyphs[start][0]))
                {
                    int j = start - 1;
                    while (j >= 0 && !Char.IsLetterOrDigit(glyphs[j][0]))
                    {
                        j--;
                    }
                    if (j < 0 || !IsLeftToRight(glyphs[j][0]))
                    {
                        break;
                    }
                    start = j;
                }
                for (int k = start; k < end; k++)
                {
                    result.Append(glyphs[k]);
                }
                end = start;
            }
            return result.ToString();
        }
    }
}
