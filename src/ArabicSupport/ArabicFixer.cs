using System;


namespace ArabicSupport
{
    public class ArabicFixer
    {
        /// <summary>
        /// Convert Arabic sentence to its correct Unicode form. 
        /// </summary>
        /// <remarks>
        /// By default Hindu numbers are used and letters tashkeel is not shown
        /// because Unity3D could not render them on the screen in a good way.
        /// </remarks>
		/// <param name="str">Input string to convert.</param>
		/// <returns>String with corrected arabic representation.</returns>
		public static String Fix(String str)
        {
			// Defaults: tashkeel hidden and Hindu numbers used.
			return Fix(str, false, true);
        }

        /// <summary>
        /// Convert sentence to its correct Unicode form. 
        /// If the sentence is Arabic then convert it to its correct Unicode form. 
        /// If the sentence is left to right, words whose middle character is a cased letter are kept as they are
        /// and the text between them is converted.
		/// </summary>
		/// <remarks>
		/// By default Hindu numbers are used and letters tashkeel is not shown
		/// because Unity3D could not render them on the screen in a good way.
		/// </remarks>
		/// <param name="str">Input string to convert.</param>
        /// <param name="rtl">Is the sentence is right to left or left to right.</param>
		/// <returns>String with corrected arabic representation.</returns>
		public static String Fix(String str, bool rtl)
        {
            // A right-to-left sentence is fixed whole, with the defaults.
            if (rtl)
            {
                return Fix(str);
            }
            else
            {
                // Throws NullReferenceException on null str. Every word is followed by one space
                // in the result, including empty words made by doubled spaces.
                String[] words = str.Split(' ');

                String result = String.Empty;
                String buffer = String.Empty;

                for (int k = 0; k < words.Length; k++)
                {
                    // A word is kept as typed when its middle character (index Length/2) is a
                    // cased letter, as in Latin text. Letters without case, Arabic among them,
                    // fail the test and go to buffer. The buffered run is fixed as one piece
                    // before the kept word, so it stays on the correct side of it.
                    if (words[k].Length > 0 && Char.IsLower(words[k].ToLower()[words[k].Length/2]))
                    {
                        result += Fix(buffer) + words[k] + " ";
                        buffer = String.Empty;
                    }
                    else
                    {
                        buffer += words[k] + " ";
                    }
                }

                // Flush the words left after the last kept word.
                if (buffer != String.Empty)
                {
                    result += Fix(buffer);
                }

                return result;
            }

        }

		/// <summary>
		/// Convert Arabic sentence to its correct Unicode form. 
		/// Each line of a multi-line string is converted separately.
		/// </summary>
		/// <remarks>
		/// You should be aware that using showTashkeel = true and useHinduNumbers = false 
		/// will result in problem with rendering the text due to Unity3D restriction.
		/// </remarks>
		/// <param name="str">Input string to convert.</param>
		/// <param name="showTashkeel">Show or hide Tashkeel.</param>
		/// <param name="useHinduNumbers">Use Hindu numbers or Arabic numbers.</param>
		/// <returns>String with corrected arabic representation.</returns>
		public static String Fix(String str, Boolean showTashkeel, Boolean useHinduNumbers)
        {
            // These are static settings on ArabicFixerTool, so they stay in effect for later
            // FixLine calls until the next call here.
            ArabicFixerTool.showTashkeel = showTashkeel;
            ArabicFixerTool.useHinduNumbers = useHinduNumbers;

            // Bare \n becomes Environment.NewLine so that one separator can split every line.
            if (str.Contains("\n"))
            {
                str = str.Replace("\n", Environment.NewLine);
            }

            if (str.Contains(Environment.NewLine))
            {
                String[] strArr = str.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

                if (strArr.Length == 0)
                {
                    return ArabicFixerTool.FixLine(str);
                }
                else if (strArr.Length == 1)
                {
                    return ArabicFixerTool.FixLine(str);
                }
                else
                {
                    String newStr = ArabicFixerTool.FixLine(strArr[0]);

                    // Each line is fixed on its own and rejoined with Environment.NewLine.
                    // StringSplitOptions.None keeps empty lines, so "a\n\nb" gives three lines.
                    for (int i = 1; i < strArr.Length; i++)
                    {
                        newStr += Environment.NewLine + ArabicFixerTool.FixLine(strArr[i]);
                    }

                    return newStr;
                }
            }
            else
            {
                return ArabicFixerTool.FixLine(str);
            }
        }
    }
}
