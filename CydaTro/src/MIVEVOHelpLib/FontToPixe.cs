/*
 * Renders text through a system font into a lit/unlit pixel grid (rows first), for the screens
 * that have room for more than the built-in pixel fonts. "\r\n" starts a new line.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace MIVEVOHelpLib
{
    public class FontToPixe
    {
        /// <summary>
        /// Text in the named font, height pixels high and stretched to width/height of its usual
        /// width, drawn x columns right and y rows down; null when it cannot render.
        /// </summary>
        public static bool[][] GetFontBin(string text, string fontName, int width, int height, FontStyle style, int x, int y)
        {
            try
            {
                using (Font font = new Font(fontName, height, style, GraphicsUnit.Pixel))
                {
                    return Render(text, font, (float)width / height, x, y);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Text in font, drawn x columns right and y rows down; null when it cannot render.
        /// </summary>
        public static bool[][] GetFontBin(string text, Font font, int x, int y)
        {
            return Render(text, font, 1f, x, y);
        }

        private static bool[][] Render(string text, Font font, float scaleX, int x, int y)
        {
            try
            {
                StringFormat format = StringFormat.GenericTypographic;
                SizeF size;
                using (Bitmap one = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(one))
                {
                    size = g.MeasureString(text, font, int.MaxValue, format);
                }
                int w = (int)Math.Ceiling(size.Width * scaleX) + x;
                int h = (int)Math.Ceiling(size.Height) + y;
                using (Bitmap bmp = new Bitmap(w, h))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Black);
                    g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                    g.TranslateTransform(x, y);
                    g.ScaleTransform(scaleX, 1);
                    g.DrawString(text, font, Brushes.White, 0, 0, format);
                    bool[][] bin = new bool[h][];
                    for (int r = 0; r < h; r++)
                    {
                        bin[r] = new bool[w];
                        for (int c = 0; c < w; c++)
                        {
                            bin[r][c] = bmp.GetPixel(c, r).GetBrightness() > 0.5f;
                        }
                    }
                    return bin;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The lit pixels of a GetFontBin result in color, the others blank.
        /// </summary>
        public static Color[][] ToColor(bool[][] bin, Color color)
        {
            Color[][] colors = new Color[bin.Length][];
            for (int r = 0; r < bin.Length; r++)
            {
                colors[r] = new Color[bin[r].Length];
                for (int c = 0; c < bin[r].Length; c++)
                {
                    colors[r][c] = bin[r][c] ? color : Color.FromArgb(0, 0, 0, 0);
                }
            }
            return colors;
        }
    }
}
