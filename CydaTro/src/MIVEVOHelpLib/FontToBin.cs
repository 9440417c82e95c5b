/*
 * Built-in pixel fonts for the small screens. ToColor3_5 draws 3x5 glyphs, ToColor5_9 5x9 glyphs.
 * Every glyph is followed by one blank column, so glyphs stand one column apart and a line ends
 * in a blank column. "\r\n" starts a new line one blank row below. Lower case is drawn as upper
 * case; a character without a glyph is blank.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace MIVEVOHelpLib
{
    public class FontToBin
    {
        private const string Signs = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ :-.°%/";

        /// <summary>
        /// 3x5 glyphs of Signs, one octal digit per row (4 = left pixel).
        /// </summary>
        private static readonly string[] Glyphs3_5 =
        {
            "75557", "26227", "71747", "71717", "55711", "74717", "74757", "71111", "75757", "75717",
            "25755", "65656", "34443", "65556", "74647", "74644", "34553", "55755", "72227", "11152",
            "55655", "44447", "57755", "57775", "25552", "65644", "25563", "65655", "34216", "72222",
            "55557", "55552", "55775", "55255", "55222", "71247",
            "00000", "02020", "00700", "00002", "66000", "51245", "11244"
        };

        /// <summary>
        /// 5x7 glyphs of Signs, two hex digits per row (0x10 = left pixel); ToColor5_9 repeats
        /// rows 1 and 5 to make them 9 rows high.
        /// </summary>
        private static readonly string[] Glyphs5_7 =
        {
            "0E11131519110E", "040C040404040E", "0E11010204081F", "1F02040201110E",
            "02060A121F0202", "1F101E0101110E", "0608101E11110E", "1F010204080808",
            "0E11110E11110E", "0E11110F01020C",
            "0E11111F111111", "1E11111E11111E", "0E11101010110E", "1C12111111121C",
            "1F10101E10101F", "1F10101E101010", "0E11101711110F", "1111111F111111",
            "0E04040404040E", "0702020202120C", "11121418141211", "1010101010101F",
            "111B1515111111", "11111915131111", "0E11111111110E", "1E11111E101010",
            "0E11111115120D", "1E11111E141211", "0F10100E01011E", "1F040404040404",
            "1111111111110E", "11111111110A04", "1111111515150A", "11110A040A1111",
            "1111110A040404", "1F01020408101F",
            "00000000000000", "000C0C000C0C00", "0000001F000000", "00000000000C0C",
            "0C12120C000000", "18190204081303", "00010204081000"
        };

        private static readonly int[] Rows5_9 = { 0, 1, 1, 2, 3, 4, 5, 5, 6 };

        /// <summary>
        /// Text in the 3x5 font: 5 rows high for one line.
        /// </summary>
        public static Color[][] ToColor3_5(string text, Color color)
        {
            return Render(text, color, 3, 5, (g, r) => Glyphs3_5[g][r] - '0');
        }

        /// <summary>
        /// Text in the 5x9 font: 9 rows high for one line.
        /// </summary>
        public static Color[][] ToColor5_9(string text, Color color)
        {
            return Render(text, color, 5, 9, (g, r) => System.Convert.ToInt32(Glyphs5_7[g].Substring(Rows5_9[r] * 2, 2), 16));
        }

        /// <summary>
        /// Draws each line glyph by glyph; rowBits(glyph, row) gives a glyph row with the left
        /// pixel in bit w - 1.
        /// </summary>
        private static Color[][] Render(string text, Color color, int w, int h, System.Func<int, int, int> rowBits)
        {
            string[] lines = (text ?? "").ToUpperInvariant().Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            int col = lines.Max(l => l.Length) * (w + 1);
            List<Color[]> rows = new List<Color[]>();
            foreach (string line in lines)
            {
                if (rows.Count > 0)
                {
                    rows.Add(Enumerable.Repeat(Color.FromArgb(0, 0, 0, 0), col).ToArray());
                }
                for (int r = 0; r < h; r++)
                {
                    Color[] row = Enumerable.Repeat(Color.FromArgb(0, 0, 0, 0), col).ToArray();
                    for (int i = 0; i < line.Length; i++)
                    {
                        int g = Signs.IndexOf(line[i]);
                        int bits = g < 0 ? 0 : rowBits(g, r);
                        for (int b = 0; b < w; b++)
                        {
                            if ((bits >> (w - 1 - b) & 1) != 0)
                            {
                                row[i * (w + 1) + b] = color;
                            }
                        }
                    }
                    rows.Add(row);
                }
            }
            return rows.ToArray();
        }
    }
}
