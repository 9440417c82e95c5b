/*
 * Tests the animation layer: saving and loading AnimationFrame files, building scrolling text, the
 * static grid helpers, the play frames of each move effect, the two pixel fonts, and undo in the
 * editor grid. Frames are compared as text through Lit, which records only whether each cell's
 * alpha is non-zero. Colours other than lit versus unlit therefore go unchecked. Grid builds the
 * reverse, turning '#' into red and every other character into fully transparent.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using CydaTro.Animation;
using MIVEVOHelpLib;
using Xunit;

namespace MatrixScreen.Tests
{
    public class AnimationFrameTests
    {
        // Rows of '#' (lit) and '.' joined by '/'.
        static string Lit(Color[][] g)
        {
            // Each row is mapped on its own, so a 2 by 3 grid reads like "#../.#.".
            return string.Join("/", g.Select(r => new string(r.Select(c => c.A != 0 ? '#' : '.').ToArray())));
        }

        static Color[][] Grid(params string[] rows)
        {
            return rows.Select(r => r.Select(ch => ch == '#' ? Color.Red : Color.FromArgb(0, 0, 0, 0)).ToArray()).ToArray();
        }

        [Fact]
        public void SavedAniLoadsBackWithFramesSizeSpeedLightAndMoveEffect()
        {
            var ani = new AnimationFrame(2, 3) { speed = 120, light = 77, moveType = AnimationFrame.MoveType.Huixuan };
            ani.AddFrame(Grid("#..", ".#."));
            ani.AddFrame();
            ani.GetFrame(1)[1][2] = Color.FromArgb(255, 1, 2, 3);
            string path = Path.GetTempFileName();
            Assert.True(ani.Save(path));
            Assert.True(ani.IsSave);

            // The constructor's first argument comes back as height and the second as width, so
            // the reloaded frame is 2 rows by 3 columns.
            var back = AnimationFrame.LoadFile(path);
            Assert.Equal(new[] { 2, 3, 120, 77 }, new[] { back.height, back.width, back.speed, back.light });
            Assert.Equal(AnimationFrame.MoveType.Huixuan, back.moveType);
            Assert.Equal(2, back.FrameCount());
            Assert.Equal("#../.#.", Lit(back.GetFrame(0)));
            Assert.Equal(Color.FromArgb(255, 1, 2, 3).ToArgb(), back.GetFrame(1)[1][2].ToArgb());

            // The same path is overwritten with plain text and then deleted, checking that
            // unreadable content and a missing file each yield null.
            File.WriteAllText(path, "not an animation");
            Assert.Null(AnimationFrame.LoadFile(path));
            File.Delete(path);
            Assert.Null(AnimationFrame.LoadFile(path));
        }

        [Fact]
        public void ScrollOn8x28StartsTwoColumnsInAndEndsScrolledOff()
        {
            var ani = AnimationHelp.GetAnimation(8, 28, Color.Lime, 8, 100, 255);
            // "CPU:40° GPU:45°": 15 glyphs of 4 columns, padded by 28; one resting frame first.
            Assert.Equal(1 + 60 + 28, ani.FrameCount());
            string first = Lit(ani.GetFrame(0));
            // Frame 0 rests with the text two columns in: the top row and columns 0 and 1 stay
            // dark, and column 2 has a lit cell.
            Assert.Equal(new string('.', 28), first.Split('/')[0]);
            Assert.All(first.Split('/'), r => Assert.Equal("..", r.Substring(0, 2)));
            Assert.Contains('#', first.Split('/').Select(r => r[2]));
            // Frame 1 is fully dark because the text starts at column 28, just past the right
            // edge. Moving one column per step, it sits at column 2 after 26 steps.
            Assert.Equal(Lit(Grid(Enumerable.Repeat(new string('.', 28), 8).ToArray())), Lit(ani.GetFrame(1)));
            Assert.Equal(Lit(ani.GetFrame(1)), Lit(ani.GetFrame(ani.FrameCount() - 1)));
            // 26 steps into the scroll the text passes the resting place.
            Assert.Equal(first, Lit(ani.GetFrame(1 + 26)));
        }

        [Fact]
        public void GridHelpersMoveRotateAndPad()
        {
            var g = Grid("#..", ".#.");
            // Move takes columns first, then rows. (0, 1) drops every row by one, losing the
            // bottom row, and (1, 0) shifts right. (-1, -1) brings ".#." up and left to "#..".
            Assert.Equal(".../#..", Lit(AnimationFrame.Move(0, 1, g)));
            Assert.Equal(".#./..#", Lit(AnimationFrame.Move(1, 0, g)));
            Assert.Equal("#../...", Lit(AnimationFrame.Move(-1, -1, g)));
            // Rotate90 turns clockwise and swaps the sides, so the 2 by 3 grid becomes 3 by 2. Its
            // first row is column 0 read bottom up, ".#".
            Assert.Equal(".#/#./..", Lit(AnimationFrame.Rotate90(g)));
            Assert.Equal(".#./..#", Lit(AnimationFrame.Rotate180(g)));
            Assert.Equal("../.#/#.", Lit(AnimationFrame.Rotate270(g)));
            // AddCol appends two dark columns on the right and AddRow appends one dark row at the
            // bottom, giving 3 rows of 5.
            Assert.Equal("#..../.#.../.....", Lit(AnimationFrame.AddRow(AnimationFrame.AddCol(g, 2), 1)));

            // Download data: the frame turned a quarter, RGB row by row, unlit as 0,0,0.
            var ani = new AnimationFrame(2, 3);
            ani.AddFrame(g);
            var bytes = ani.GetDownloadData(1);
            // 18 bytes are 6 cells times 3 colour bytes. The first 9 are Rotate90's row ".#" and
            // then the first cell of "#.", so dark, red, red.
            Assert.Equal(18, bytes.Length);
            Assert.Equal(new byte[] { 0, 0, 0, 255, 0, 0, 255, 0, 0 }, bytes.Take(9).ToArray());
        }

        [Fact]
        public void EachMoveEffectPlaysItsOwnFramesAndEndsOnTheFrame()
        {
            var seen = new System.Collections.Generic.HashSet<string>();
            foreach (AnimationFrame.MoveType move in Enum.GetValues(typeof(AnimationFrame.MoveType)))
            {
                var ani = new AnimationFrame(8, 12) { moveType = move };
                ani.AddFrame(Grid(Enumerable.Repeat(new string('#', 12), 8).ToArray()));
                ani.AddFrame();
                // n is the number of play frames per stored frame; with two stored frames,
                // PlayFrameCount is 2n.
                int n = ani.PlayFrameCount() / 2;
                var frames = Enumerable.Range(0, 2 * n).Select(i => Lit(ani.GetPlayFrame(i, 0))).ToArray();
                // Indexes n - 1 and 2n - 1 are the last play frames of each stored frame. Every
                // effect must therefore finish on the frame itself, and only None shows it at
                // once, with n = 1.
                Assert.Equal(Lit(ani.GetFrame(0)), frames[n - 1]);
                Assert.Equal(Lit(ani.GetFrame(1)), frames[2 * n - 1]);
                // HashSet.Add returns false for a sequence already seen, which catches two effects
                // that draw the same frames.
                Assert.True(seen.Add(string.Join("|", frames)), move + " repeats another effect");
                Assert.Equal(move == AnimationFrame.MoveType.None, n == 1);
            }
        }

        [Fact]
        public void PixelFontsHeightSpacingAndLineBreak()
        {
            // Each glyph is 3 columns plus a gap, so "2:2" fills 12 columns over 5 rows, with the
            // colon's dots in column 5 of rows 1 and 3.
            Assert.Equal("###.....###./..#..#....#./###.....###./#....#..#.../###.....###.",
                Lit(FontToBin.ToColor3_5("2:2", Color.Red)));
            Assert.Equal(Lit(FontToBin.ToColor3_5("AB", Color.Red)), Lit(FontToBin.ToColor3_5("ab", Color.Red)));
            Assert.DoesNotContain('#', Lit(FontToBin.ToColor3_5("~", Color.Red)));
            // Lines stack with one dark row between them: two 5-row lines give 11 rows, and row 5
            // is the gap. The width follows the longer line, "22": 2 times 4 = 8 columns.
            var two = FontToBin.ToColor3_5("1\r\n22", Color.Red);
            Assert.Equal(new[] { 11, 8 }, new[] { two.Length, two[0].Length });
            Assert.DoesNotContain('#', Lit(two).Split('/')[5]);
            // The larger font is 9 rows high and 5 columns plus a gap wide, so two lines of "8"
            // give 9 + 1 + 9 = 19 rows by 6 columns.
            var big = FontToBin.ToColor5_9("8\r\n8", Color.Red);
            Assert.Equal(new[] { 19, 6 }, new[] { big.Length, big[0].Length });
            Assert.Equal(Color.Red, big[0][1]);
        }

        [Fact]
        public void UndoAfterAMultipleModePasteBringsBackTheCellsBeneath()
        {
            using (var grid = new MatrixScreen.MyControls.EditAnimation())
            {
                grid.SetGridColor(2, 3, Color.Red);
                grid.Mode = MatrixScreen.MyControls.EditAnimation.DrawMode.Multiple;
                // GridDataInfo takes column then row. (3, 2) lands on ReadData()[2][3], the cell
                // set red above, and (4, 2) lands on an empty cell.
                grid.PasteData(new[] { new MatrixScreen.MyControls.EditAnimation.GridDataInfo(3, 2) { color = Color.Blue }, new MatrixScreen.MyControls.EditAnimation.GridDataInfo(4, 2) { color = Color.Blue } });
                Assert.Equal(Color.Blue, grid.ReadData()[2][3]);
                // BackUpColor undoes the paste, restoring red under the first pasted cell and
                // Transparent under the second.
                grid.BackUpColor();
                Assert.Equal(new[] { Color.Red, Color.Transparent }, new[] { grid.GetGridColor(2, 3), grid.GetGridColor(2, 4) });
            }
        }
    }
}
