/*
 * An animation for a screen of height rows by width columns: a list of frames, each a Color[][]
 * with rows first. A pixel with alpha 0 is unlit. Frames are cut or padded to the screen size
 * when they are added. GetPlayFrame plays the frames with the move effect moveType. The .ani
 * file is JSON: {"width","height","speed","light","moveType" (its name),"frames"}. frames holds
 * one int[row][col] of Color.ToArgb values per frame.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MIVEVOHelpLib
{
    public class AnimationFrame
    {
        /// <summary>
        /// Move effects. The names are the label suffixes in frmEdit (la_move_Xinxing and so on).
        /// </summary>
        public enum MoveType
        {
            None,
            Left,
            Right,
            Up,
            Down,
            Xinxing,
            Sibianxing,
            Huixuan,
            Jiti,
            Shizi,
            Qifu
        }

        /// <summary>
        /// Play frames each shape effect (heart, quadrilateral, spiral, steps, cross, wave) takes
        /// per frame; the last one is the frame itself.
        /// </summary>
        private const int EffectSteps = 8;

        public int width;
        public int height;
        /// <summary>Milliseconds per frame.</summary>
        public int speed = 100;
        /// <summary>Brightness 0-255.</summary>
        public int light = 255;
        /// <summary>True once the animation was saved to or loaded from a file.</summary>
        public bool IsSave = false;
        public MoveType moveType = MoveType.None;
        public List<Color[][]> data = new List<Color[][]>();

        public AnimationFrame()
        {
        }

        public AnimationFrame(int row, int col)
        {
            height = row;
            width = col;
        }

        #region frames
        public void AddFrame()
        {
            data.Add(Blank(height, width));
        }

        public void AddFrame(Color[][] colors)
        {
            data.Add(Fit(colors));
        }

        public void InsertFrame(int index)
        {
            InsertFrame(index, Blank(height, width));
        }

        /// <summary>
        /// Inserts before index; -1 or an index equal to the frame count appends.
        /// </summary>
        public void InsertFrame(int index, Color[][] colors)
        {
            if (index < 0 || index == data.Count)
            {
                data.Add(Fit(colors));
            }
            else
            {
                data.Insert(index, Fit(colors));
            }
        }

        public void Remove(int index)
        {
            data.RemoveAt(index);
        }

        public void SetFrame(int index, Color[][] colors)
        {
            data[index] = Fit(colors);
        }

        public Color[][] GetFrame(int index)
        {
            return data[index];
        }

        public int FrameCount()
        {
            return data.Count;
        }
        #endregion

        #region play
        /// <summary>
        /// Play frames per stored frame: 1 for None, one per column for Left and Right, one per
        /// row for Up and Down, EffectSteps for the shape effects.
        /// </summary>
        private int Steps()
        {
            switch (moveType)
            {
                case MoveType.None:
                    return 1;
                case MoveType.Left:
                case MoveType.Right:
                    return Math.Max(width, 1);
                case MoveType.Up:
                case MoveType.Down:
                    return Math.Max(height, 1);
                default:
                    return EffectSteps;
            }
        }

        public int PlayFrameCount()
        {
            return data.Count * Steps();
        }

        /// <summary>
        /// Play frame index with the move effect, turned by angle quarter turns clockwise. Each
        /// stored frame comes in over its steps and ends in place: Left scrolls it in from the
        /// right, Right from the left, Up from the bottom, Down from the top; Xinxing, Sibianxing,
        /// Huixuan, Jiti and Shizi show it through a growing heart, quadrilateral, spiral sweep,
        /// staircase and cross; Qifu lets its columns wave up and down until they settle.
        /// </summary>
        public Color[][] GetPlayFrame(int index, int angle)
        {
            int steps = Steps();
            Color[][] frame = data[index / steps];
            // Steps still to go before the frame is in place.
            int stepsLeft = steps - 1 - index % steps;
            Color[][] colors = frame;
            if (stepsLeft > 0)
            {
                colors = Effect(frame, stepsLeft, steps);
            }
            if (angle == 1)
            {
                colors = Rotate90(colors);
            }
            else if (angle == 2)
            {
                colors = Rotate180(colors);
            }
            else if (angle == 3)
            {
                colors = Rotate270(colors);
            }
            return colors;
        }

        private Color[][] Effect(Color[][] frame, int stepsLeft, int steps)
        {
            switch (moveType)
            {
                case MoveType.Left:
                    return Move(stepsLeft, 0, frame);
                case MoveType.Right:
                    return Move(-stepsLeft, 0, frame);
                case MoveType.Up:
                    return Move(0, stepsLeft, frame);
                case MoveType.Down:
                    return Move(0, -stepsLeft, frame);
            }
            double t = 1 - (double)stepsLeft / steps;
            Color[][] res = Blank(height, width);
            for (int r = 0; r < height; r++)
            {
                for (int c = 0; c < width; c++)
                {
                    // x, y from -1 to 1 across the screen, y downwards.
                    double x = (c + 0.5) / width * 2 - 1;
                    double y = (r + 0.5) / height * 2 - 1;
                    int sr = r;
                    bool show;
                    switch (moveType)
                    {
                        case MoveType.Xinxing:
                            double hx = x / (2 * t), hy = -y / (2 * t);
                            show = Math.Pow(hx * hx + hy * hy - 1, 3) - hx * hx * hy * hy * hy <= 0;
                            break;
                        case MoveType.Sibianxing:
                            show = Math.Abs(x) + Math.Abs(y) <= 2 * t;
                            break;
                        case MoveType.Huixuan:
                            double a = (Math.Atan2(y, x) + Math.PI) / (2 * Math.PI);
                            show = (a + 3 * Math.Sqrt((x * x + y * y) / 2)) / 4 <= t;
                            break;
                        case MoveType.Jiti:
                            show = (Math.Floor(c * 4.0 / width) + Math.Floor(r * 4.0 / height)) / 7 < t;
                            break;
                        case MoveType.Shizi:
                            show = Math.Min(Math.Abs(x), Math.Abs(y)) <= t;
                            break;
                        default:
                            // Qifu: column c is moved down by a sine wave that flattens out.
                            sr = r - (int)Math.Round(height / 2.0 * (1 - t) * Math.Sin(2 * Math.PI * ((double)c / width + t)));
                            show = sr >= 0 && sr < height;
                            break;
                    }
                    if (show)
                    {
                        res[r][c] = frame[sr][c];
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Thumbnail of frame index (-1: the last frame): f by f pixel cells on backColor, lit
        /// cells in their colour, grid lines in lineColor.
        /// </summary>
        public Bitmap GetFrameImage(int index, Color lineColor, Color backColor, float f)
        {
            Color[][] frame = data[index < 0 ? data.Count - 1 : index];
            Bitmap bmp = new Bitmap((int)Math.Ceiling(width * f) + 1, (int)Math.Ceiling(height * f) + 1);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen pen = new Pen(lineColor))
            {
                g.Clear(backColor);
                for (int r = 0; r < height; r++)
                {
                    for (int c = 0; c < width; c++)
                    {
                        if (frame[r][c].A != 0)
                        {
                            using (SolidBrush brush = new SolidBrush(frame[r][c]))
                            {
                                g.FillRectangle(brush, c * f, r * f, f, f);
                            }
                        }
                    }
                }
                for (int r = 0; r <= height; r++)
                {
                    g.DrawLine(pen, 0, r * f, width * f, r * f);
                }
                for (int c = 0; c <= width; c++)
                {
                    g.DrawLine(pen, c * f, 0, c * f, height * f);
                }
            }
            return bmp;
        }

        /// <summary>
        /// Bytes for DeviceHelp.DownloadResources: every play frame turned by angle quarter turns,
        /// one after the other, each row by row with three bytes R, G, B per pixel (0, 0, 0 for an
        /// unlit pixel).
        /// </summary>
        public byte[] GetDownloadData(int angle)
        {
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < PlayFrameCount(); i++)
            {
                foreach (Color[] row in GetPlayFrame(i, angle))
                {
                    foreach (Color c in row)
                    {
                        bool on = c.A != 0;
                        bytes.Add(on ? c.R : (byte)0);
                        bytes.Add(on ? c.G : (byte)0);
                        bytes.Add(on ? c.B : (byte)0);
                    }
                }
            }
            return bytes.ToArray();
        }
        #endregion

        #region files
        /// <summary>
        /// Writes the .ani file and marks the animation saved; false when writing fails.
        /// </summary>
        public bool Save(string path)
        {
            try
            {
                JObject json = new JObject();
                json["width"] = width;
                json["height"] = height;
                json["speed"] = speed;
                json["light"] = light;
                json["moveType"] = moveType.ToString();
                json["frames"] = JArray.FromObject(data.Select(f => f.Select(r => r.Select(c => c.ToArgb()).ToArray()).ToArray()));
                File.WriteAllText(path, json.ToString(Formatting.None));
                IsSave = true;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a .ani file; null when it is missing or not a valid animation.
        /// </summary>
        public static AnimationFrame LoadFile(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    return null;
                }
                JObject json = JObject.Parse(File.ReadAllText(path));
                AnimationFrame animation = new AnimationFrame((int)json["height"], (int)json["width"]);
                animation.speed = (int)json["speed"];
                animation.light = (int)json["light"];
                animation.moveType = (MoveType)Enum.Parse(typeof(MoveType), (string)json["moveType"]);
                foreach (int[][] frame in json["frames"].ToObject<int[][][]>())
                {
                    animation.AddFrame(frame.Select(r => r.Select(v => Color.FromArgb(v)).ToArray()).ToArray());
                }
                animation.IsSave = true;
                return animation;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads a file for Program.UpdateAnimation, which saves it back; there is one .ani layout,
        /// so this is LoadFile.
        /// </summary>
        public static AnimationFrame LoadFile_Back(string path)
        {
            return LoadFile(path);
        }

        /// <summary>
        /// Folder name for a row by col screen, e.g. Animation_028_008 (columns first, as in the
        /// config\product_WWW_HHH.ini names).
        /// </summary>
        public static string GetFolderName(int row, int col)
        {
            return "Animation_" + col.ToString("000") + "_" + row.ToString("000");
        }

        /// <summary>
        /// The .ani folder for a row by col screen under the program folder, created when missing.
        /// </summary>
        public static string GetLocalPath(int row, int col)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GetFolderName(row, col));
            Directory.CreateDirectory(path);
            return path;
        }
        #endregion

        #region grids
        private static Color[][] Blank(int row, int col)
        {
            Color[][] colors = new Color[row][];
            for (int i = 0; i < row; i++)
            {
                colors[i] = Enumerable.Repeat(Color.FromArgb(0, 0, 0, 0), col).ToArray();
            }
            return colors;
        }

        /// <summary>
        /// A height by width copy of colors, cut at the right and bottom or padded with blank.
        /// </summary>
        private Color[][] Fit(Color[][] colors)
        {
            Color[][] res = Blank(height, width);
            for (int r = 0; r < height && r < colors.Length; r++)
            {
                for (int c = 0; c < width && c < colors[r].Length; c++)
                {
                    res[r][c] = colors[r][c];
                }
            }
            return res;
        }

        /// <summary>
        /// n blank rows appended at the bottom.
        /// </summary>
        public static Color[][] AddRow(Color[][] colors, int n)
        {
            int col = colors.Length > 0 ? colors[0].Length : 0;
            return colors.Concat(Blank(n, col)).ToArray();
        }

        /// <summary>
        /// n blank columns appended on the right.
        /// </summary>
        public static Color[][] AddCol(Color[][] colors, int n)
        {
            return colors.Select(r => r.Concat(Blank(1, n)[0]).ToArray()).ToArray();
        }

        /// <summary>
        /// Same size, content shifted dx columns right and dy rows down (negative: left, up);
        /// vacated cells are blank and what leaves the grid is dropped.
        /// </summary>
        public static Color[][] Move(int dx, int dy, Color[][] colors)
        {
            Color[][] res = new Color[colors.Length][];
            for (int r = 0; r < colors.Length; r++)
            {
                res[r] = Blank(1, colors[r].Length)[0];
                int sr = r - dy;
                if (sr < 0 || sr >= colors.Length)
                {
                    continue;
                }
                for (int c = 0; c < res[r].Length; c++)
                {
                    int sc = c - dx;
                    if (sc >= 0 && sc < colors[sr].Length)
                    {
                        res[r][c] = colors[sr][sc];
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Quarter turn clockwise: the bottom-left cell becomes the top-left one.
        /// </summary>
        public static Color[][] Rotate90(Color[][] colors)
        {
            int row = colors.Length, col = row > 0 ? colors[0].Length : 0;
            Color[][] res = Blank(col, row);
            for (int r = 0; r < col; r++)
            {
                for (int c = 0; c < row; c++)
                {
                    res[r][c] = colors[row - 1 - c][r];
                }
            }
            return res;
        }

        public static Color[][] Rotate180(Color[][] colors)
        {
            return Rotate90(Rotate90(colors));
        }

        public static Color[][] Rotate270(Color[][] colors)
        {
            return Rotate90(Rotate180(colors));
        }
        #endregion
    }
}
