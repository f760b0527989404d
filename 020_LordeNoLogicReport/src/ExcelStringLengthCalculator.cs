/*
 * Estimates a pixel width for a string, for the Arial7 case the method names describe, by adding
 * up fixed widths for each character. The public method adds a start margin and a one-pixel gap
 * for each character, and asks the private lookup for each glyph's width. The lookup is a
 * hard-coded table. Characters outside the table get a fallback width that depends on the current
 * culture read from Localizator, so the same text can measure differently after a culture change.
 */
using LordeNo.Localization;

namespace LordeNo.Logic.Report
{
    public static class ExcelStringLengthCalculator
    {
        /// <summary>
        /// The result is 4 plus, for each character, 1 plus its glyph width. For example, "Ab"
        /// gives 4 + (1+6) + (1+4) = 16, and an empty string gives 4. A null string makes the
        /// foreach throw a NullReferenceException. The sum is a plain int with no overflow check.
        /// </summary>
        public static int GetPixelLengthForArial7(string text)
        {
            // add some start-up margins
            int sumUpPixel = 0;
            // The margin is added once per string, not once per character, so for empty input it
            // is the whole result.
            sumUpPixel = sumUpPixel + 4;

            foreach (char c in text)
            {
                // This is the gap between characters, so every character costs at least 2 pixels,
                // even one with width 1 such as 'i', '.' or a space.
                sumUpPixel += 1;
                int charLenght = GetCharacterPixelLengthForArial7(c);
                sumUpPixel = sumUpPixel + charLenght;
            }
            return sumUpPixel;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so 'a' and 'A' have separate entries. Accented
        /// letters other than the six umlauts listed, such as 'é' or 'ß', are not matched and fall
        /// to the default.
        /// </summary>
        private static int GetCharacterPixelLengthForArial7(char c)
        {
            switch (c)
            {
                case 'a':
                    return 4;
                case 'b':
                    return 4;
                case 'c':
                    return 4;
                case 'd':
                    return 4;
                case 'e':
                    return 4;
                case 'f':
                    return 2;
                case 'g':
                    return 4;
                case 'h':
                    return 4;
                case 'i':
                    return 1;
                case 'j':
                    return 1;
                case 'k':
                    return 4;
                case 'l':
                    return 1;
                case 'm':
                    return 7;
                case 'n':
                    return 4;
                case 'o':
                    return 5;
                case 'p':
                    return 4;
                case 'q':
                    return 4;
                case 'r':
                    return 2;
                case 's':
                    return 4;
                case 't':
                    return 2;
                case 'u':
                    return 4;
                case 'v':
                    return 4;
                case 'w':
                    return 5;
                case 'x':
                    return 3;
                case 'y':
                    return 3;
                case 'z':
                    return 3;

                case 'A':
                    return 6;
                case 'B':
                    return 6;
                case 'C':
                    return 6;
                case 'D':
                    return 6;
                case 'E':
                    return 5;
                case 'F':
                    return 5;
                case 'G':
                    return 6;
                case 'H':
                    return 6;
                case 'I':
                    return 1;
                case 'J':
                    return 4;
                case 'K':
                    return 5;
                case 'L':
                    return 4;
                case 'M':
                    return 8;
                case 'N':
                    return 6;
                case 'O':
                    return 6;
                case 'P':
                    return 6;
                case 'Q':
                    return 6;
                case 'R':
                    return 6;
                case 'S':
                    return 5;
                case 'T':
                    return 5;
                case 'U':
                    return 5;
                case 'V':
                    return 5;
                case 'W':
                    return 7;
                case 'X':
                    return 5;
                case 'Y':
                    return 5;
                case 'Z':
                    return 5;

                case '0':
                    return 4;
                case '1':
                    return 2;
                case '2':
                    return 4;
                case '3':
                    return 4;
                case '4':
                    return 4;
                case '5':
                    return 4;
                case '6':
                    return 4;
                case '7':
                    return 4;
                case '8':
                    return 4;
                case '9':
                    return 4;

                case '.':
                    return 1;
                case ',':
                    return 1;
                case ':':
                    return 1;
                case ';':
                    return 1;
                case '/':
                    return 2;
                case '-':
                    return 2;
                case '_':
                    return 4;

                case 'ä':
                    return 4;
                case 'ö':
                    return 5;
                case 'ü':
                    return 4;
                case 'Ä':
                    return 6;
                case 'Ö':
                    return 6;
                case 'Ü':
                    return 5;

                case '#':
                    return 5;

                case ' ':
                    return 1;

                // This covers every character without its own case, including unlisted punctuation
                // such as '!' or '(' as well as CJK characters.
                default:
                    // When the current culture's language is Chinese, unmatched characters count 8
                    // pixels instead of 4, so "中文" measures 4 + (1+8) + (1+8) = 22 rather than 14.
                    // The culture is read again for every unmatched character.
                    if (Localizator.CurrentCulture.TwoLetterISOLanguageName == "zh")
                    {
                        return 8;
                    }
                    return 4;
            }
        }
    }
}
