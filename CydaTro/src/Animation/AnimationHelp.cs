/*
 * Turns a display size, a colour and a display mode into an AnimationFrame that holds colour
 * grids, one grid per frame. GetAnimation picks one of three size-specific builders by the row and
 * column count. Each builder renders text through FontToBin into Color[][] grids, lays it out with
 * AnimationFrame.AddCol, AddRow and Move, and appends the grids with AddFrame in play order.
 * Scrolling modes add one resting frame and then one frame per single-column step; cycling modes
 * also hold each panel for extra frames at its resting place. Only the date and time text comes
 * from the clock, while the readings are fixed text.
 */
using System;
using System.Drawing;
using MIVEVOHelpLib;

namespace CydaTro.Animation
{
    /// <summary>
    /// Stateless set of static builders: every method works only on the AnimationFrame or grid
    /// passed in, so calls for different displays share no data.
    /// </summary>
    public class AnimationHelp
    {

        /// <summary>
        /// Creates the frame container for a row by col display, stores speed and light on it, and
        /// fills it through the builder for that size. Only 8x28, 16x16 and 27x27 get frames; any
        /// other size still returns the container, with no AddFrame call made on it. Any exception
        /// thrown while building yields null instead, so callers must check for null before using
        /// the result.
        /// </summary>
        public static AnimationFrame GetAnimation(int row,int col,Color color, int mode,int speed, int light)
        {
            try
            {
                // The container is created before the size check, so an unsupported size still
                // returns a container rather than null.
                AnimationFrame animation = new AnimationFrame(row, col);
                // Speed is stored before the builder runs because several builders overwrite it
                // with 40 for their cycling and stacked layouts; setting it after the dispatch
                // would undo that override.
                animation.speed = speed;
                animation.light = light;
                // Sizes are matched as exact row and column pairs, so a swapped request such as 28
                // rows by 8 columns falls through and gets no frames.
                if (row == 8 && col == 28)
                {
                    AddFrame8_28(animation, color, mode);
                } else if (row == 16 && col == 16)
                {
                    AddFrame16_16(animation, color, mode);
                } else if (row == 27 && col == 27)
                {
                    AddFrame27_27(animation, color, mode);
                }
                return animation;
            }
            catch(Exception ex)
            {

                // The exception is dropped without logging, so a font or layout failure in any
                // mode reaches the caller only as a null animation.
                return null;
            }

        }
        /// <summary>
        /// Brings a rendered text grid up to at least the display size. It pads columns first with
        /// AddCol and the display width, then adds blank rows only when the grid is shorter than
        /// row. For example, a 5-row text grid on the 8-row panel asks AddRow for 8 - 5 = 3 more
        /// rows. A grid already as tall or taller is never cut here.
        /// </summary>
        public static Color[][] Format(Color[][] colors,int row,int col)
        {
            // Null or an empty outer array is returned as it came, without padding.
            if (colors == null||colors.Length<1)
            {
                return colors;
            }
            colors = AnimationFrame.AddCol(colors, col);
            // Only the missing rows are requested, so a grid that already has row rows or more
            // keeps its height.
            if (colors.Length < row)
            {
                colors = AnimationFrame.AddRow(colors, row - colors.Length);
            }
            return colors;
        }
        /// <summary>
        /// Builds the 8x28 frames with the ToColor3_5 font. Modes 2 to 8 each render one line of
        /// text and scroll it. Modes 20, 21 and 22 show one fixed frame. Every other mode,
        /// including 0 and 1, cycles three readings with a pause on each. Placements use trow = 1
        /// row down and tcol = 2 columns in.
        /// </summary>
        private static void AddFrame8_28(AnimationFrame animation,Color color,int mode)
        {
            int row = 8;
            int col = 28;
            // Top and left offsets for text on the 8-row panel; the scroll start below is computed
            // from tcol, so the two stay consistent if either changes.
            int trow = 1;
            int tcol = 2;
            // Date, time and both readings on one line: first a resting frame, then the same line
            // scrolled left one column per frame.
            if (mode == 2)
            {
                // DateTime.Now is read once when the frame list is built, so the minute shown is
                // frozen into these frames and changes only when GetAnimation is called again.
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm")} CPU:40° GPU:45°", color), row, col);
                // Places the text 2 columns in and 1 row down for the opening frame; every Move
                // call in this file passes the horizontal amount first and the vertical one
                // second.
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                // Shifts the same grid further right by col - tcol, so the horizontal shifts
                // applied so far add up to 2 + 26 = 28, one full panel width, as the scroll's
                // starting point.
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                // Adds one frame per column of the grid, with a one-column left shift after each.
                // The bound colors[0].Length is re-evaluated before every pass; for a grid W
                // columns wide this adds W frames after the resting one.
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 3)
            {
                // Same resting-then-scroll sequence as mode 2, with the GPU reading left out.
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm")} CPU:40°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 4)
            {
                // Date and time only, scrolled the same way.
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm")}", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 5)
            {
                // Time only; the short HH:mm text still goes through the full scroll after its
                // resting frame.
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("HH:mm")}", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 6)
            {
                // Time plus both readings, in the same sequence.
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("HH:mm")} CPU:40° GPU:45°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 7)
            {
                // Time plus the CPU reading, in the same sequence.
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("HH:mm")} CPU:40°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 8)
            {
                // Both readings without clock text; this is the only scrolling mode here whose
                // content does not depend on DateTime.Now.
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"CPU:40° GPU:45°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 20)
            {
                // A single resting frame with no scroll, so the animation holds just this one
                // grid.
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"CPU:40°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
            }
            else if (mode == 21)
            {
                // Same one-frame layout for the GPU reading.
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"GPU:45°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
            }
            else if (mode == 22)
            {
                // Same one-frame layout for the fan text.
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"F:1234", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
            }
            else
            {
                // Default cycle: speed is forced to 40 whatever the caller passed. The CPU, GPU
                // and fan texts then each scroll in from the right, stop at the resting position
                // and scroll on.
                animation.speed = 40;
                string[] strs = {  $"CPU:40°", $"GPU:45°", $"F:1234", };
                // Each string is rendered and padded afresh; nothing from the previous string's
                // grid is carried over.
                for (int i = 0; i < strs.Length; i++)
                {
                    var colors = FontToBin.ToColor3_5(strs[i], color);
                    // Unlike Format, the row pad on the next line is always trow, not the
                    // shortfall to 8 rows.
                    colors = AnimationFrame.AddCol(colors, col);
                    colors = AnimationFrame.AddRow(colors, trow);
                    // Only the first string gets a resting frame before its scroll, and its
                    // horizontal shifts total 2 + (28 - 2) = 28. Later strings get no resting
                    // frame and are shifted 28 in one call, so all three start their scroll from
                    // the same offset.
                    if (i == 0)
                    {
                        colors = AnimationFrame.Move(tcol, trow, colors);
                        animation.AddFrame(colors);
                        colors = AnimationFrame.Move(col - tcol, 0, colors);
                    }
                    else
                    {
                        colors = AnimationFrame.Move(col, trow, colors);
                    }
                    // Adds one frame per column of the padded grid, shifting one column left after
                    // each frame.
                    for (int j = 0; j < colors[0].Length; j++, colors = AnimationFrame.Move(-1, 0, colors))
                    {
                        // At j == 26 the grid has been moved left 26 times, leaving a net shift of
                        // 28 - 26 = 2, which is exactly the resting position. The 15 extra copies
                        // plus the regular one hold that position for 16 frames before the scroll
                        // continues.
                        if (j == 26)
                        {
                            for (int k = 0; k < 15; k++)
                            {
                                animation.AddFrame(colors);
                            }
                        }
                        animation.AddFrame(colors);
                    }
                }
               
            }
        }

        /// <summary>
        /// Builds the 16x16 frames. Modes 2 to 8 use the same one-line scroll as the 8x28 builder
        /// with trow = 6 and tcol = 0. Modes 20 to 22 stack a label above its value in one frame.
        /// Any other mode cycles GPU:40°, GPU:45° and FAN:1234 panels at speed 40; each panel is
        /// scrolled in, held and scrolled on.
        /// </summary>
        private static void AddFrame16_16(AnimationFrame animation, Color color, int mode)
        {
            int row = 16;
            int col = 16;
            // Text starts 6 rows down and at the left edge of the square panel.
            int trow = 6;
            int tcol = 0;
            // Modes 2 to 8 use the same text, mode for mode, as the 8x28 builder; only the offsets
            // differ.
            if (mode == 2)
            {
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm")} CPU:40° GPU:45°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                // With tcol = 0 the second shift is the full 16 columns, so the scroll starts one
                // panel width to the right of the resting frame.
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 3)
            {
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm")} CPU:40°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 4)
            {
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm")}", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 5)
            {
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("HH:mm")}", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 6)
            {
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("HH:mm")} CPU:40° GPU:45°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 7)
            {
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("HH:mm")} CPU:40°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 8)
            {
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor3_5($"CPU:40° GPU:45°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 20)
            {
                // CPU label over its value in one frame. The label and value are rendered as
                // separate grids so each can get its own padding, then copied row by row into a
                // fresh 16x16 grid.
                Color[][] cpu = FontToBin.ToColor3_5($"CPU:", color);
                Color[][] t = FontToBin.ToColor3_5($"40°", color);
                // The label block gets 4 extra rows and 2 extra columns before its shift of 2
                // right and 2 down. The added rows matter for layout, because the value block
                // starts at row cpu.Length below it.
                cpu = AnimationFrame.AddRow(cpu, 4);
                cpu = AnimationFrame.AddCol(cpu, 2);
                cpu = AnimationFrame.Move(2, 2, cpu);
                // The value gets 4 extra columns and a 4-column shift but no row change, so it
                // begins on the row right after the label block.
                t = AnimationFrame.AddCol(t, 4);
                t = AnimationFrame.Move(4, 0, t);
                // The frame is built row by row instead of through Format, so its height is always
                // exactly row and its width exactly col.
                Color[][] colors = new Color[row][];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = new Color[col];
                    Color[] tmp;
                    // Rows map in order. For example, if the label block ends up 9 rows tall and
                    // the value 5, rows 0 to 8 copy the label, rows 9 to 13 copy the value, and
                    // rows 14 and 15 are transparent. Blocks taller than 16 rows in total are cut
                    // at the bottom.
                    if (i < cpu.Length + t.Length)
                    {
                        if (i < cpu.Length)
                        {
                            tmp = cpu[i];
                        }
                        else
                        {
                            tmp = t[i - cpu.Length];
                        }
                        // Each copied row is cut at col or padded with Color.Transparent, so a
                        // source row of any width yields exactly 16 cells.
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            if (j < tmp.Length)
                            {
                                colors[i][j] = tmp[j];
                            }
                            else
                            {
                                colors[i][j] = Color.Transparent;
                            }
                        }
                    }
                    else
                    {
                        // Rows below both blocks are filled explicitly, because a new Color[]
                        // otherwise holds default(Color), which is Color.Empty rather than
                        // Color.Transparent.
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            colors[i][j] = Color.Transparent;
                        }
                    }
                }
                // One frame only; speed stays as the caller set it.
                animation.AddFrame(colors);
            }
            else if (mode == 21)
            {
                // Same layout with the GPU label; the value text is the same 40° string as in mode
                // 20.
                Color[][] cpu = FontToBin.ToColor3_5($"GPU:", color);
                Color[][] t = FontToBin.ToColor3_5($"40°", color);
                cpu = AnimationFrame.AddRow(cpu, 4);
                cpu = AnimationFrame.AddCol(cpu, 2);
                cpu = AnimationFrame.Move(2, 2, cpu);
                t = AnimationFrame.AddCol(t, 4);
                t = AnimationFrame.Move(4, 0, t);
                Color[][] colors = new Color[row][];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = new Color[col];
                    Color[] tmp;
                    if (i < cpu.Length + t.Length)
                    {
                        if (i < cpu.Length)
                        {
                            tmp = cpu[i];
                        }
                        else
                        {
                            tmp = t[i - cpu.Length];
                        }
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            if (j < tmp.Length)
                            {
                                colors[i][j] = tmp[j];
                            }
                            else
                            {
                                colors[i][j] = Color.Transparent;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            colors[i][j] = Color.Transparent;
                        }
                    }
                }
                animation.AddFrame(colors);
            }
            else if (mode == 22)
            {
                // Fan label over the digits, composed the same way.
                Color[][] cpu = FontToBin.ToColor3_5($"FAN:", color);
                // Unlike the temperature value, the digits get no column pad or shift. Their rows
                // are copied from column 0, and any part past column 15 is dropped by the copy
                // loop.
                Color[][] t = FontToBin.ToColor3_5($"1234", color);
                cpu = AnimationFrame.AddRow(cpu, 4);
                cpu = AnimationFrame.AddCol(cpu, 2);
                cpu = AnimationFrame.Move(2, 2, cpu);
                Color[][] colors = new Color[row][];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = new Color[col];
                    Color[] tmp;
                    if (i < cpu.Length + t.Length)
                    {
                        if (i < cpu.Length)
                        {
                            tmp = cpu[i];
                        }
                        else
                        {
                            tmp = t[i - cpu.Length];
                        }
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            if (j < tmp.Length)
                            {
                                colors[i][j] = tmp[j];
                            }
                            else
                            {
                                colors[i][j] = Color.Transparent;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            colors[i][j] = Color.Transparent;
                        }
                    }
                }
                animation.AddFrame(colors);
            }
            else
            {
                // Default cycle on 16x16: builds three label-over-value panels in turn and scrolls
                // each through the display with a hold at the resting position; speed is forced to
                // 40.
                animation.speed = 40;
                Color[][] gpu1 = FontToBin.ToColor3_5($"GPU:", color);
                Color[][] t1 = FontToBin.ToColor3_5($"40°", color);
                gpu1 = AnimationFrame.AddRow(gpu1, 4);
                gpu1 = AnimationFrame.AddCol(gpu1, 2);
                gpu1 = AnimationFrame.Move(2, 2, gpu1);
                t1 = AnimationFrame.AddCol(t1, 4);
                t1 = AnimationFrame.Move(4, 0, t1);
                Color[][] colors = new Color[row][];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = new Color[col];
                    Color[] tmp;
                    if (i < gpu1.Length + t1.Length)
                    {
                        if (i < gpu1.Length)
                        {
                            tmp = gpu1[i];
                        }
                        else
                        {
                            tmp = t1[i - gpu1.Length];
                        }
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            if (j < tmp.Length)
                            {
                                colors[i][j] = tmp[j];
                            }
                            else
                            {
                                colors[i][j] = Color.Transparent;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            colors[i][j] = Color.Transparent;
                        }
                    }
                }
                // The first panel is also added once unmoved, so the cycle opens on a resting
                // frame before any motion.
                animation.AddFrame(colors);

                // 14 columns are added and the panel is moved 14 right, so its scroll starts 14
                // columns right of its resting position rather than a full 16.
                colors = AnimationFrame.AddCol(colors, 14);
                colors = AnimationFrame.Move(14, 0, colors);

                // After i left shifts the net offset is 14 - i. At i == 14 it is 0, the composed
                // layout, and the 15 extra copies make that position last 16 frames before the
                // panel moves on to the left.
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    if (i == 14)
                    {
                        for (int j = 0; j < 15; j++)
                        {
                            animation.AddFrame(colors);
                        }
                    }
                    animation.AddFrame(colors);
                }

                // Second panel, GPU:45°, built with the same pads. Re-rendering is needed because
                // gpu1 and t1 now hold the padded and shifted grids. It gets no separate resting
                // frame; the hold inside its scroll covers that.
                gpu1 = FontToBin.ToColor3_5($"GPU:", color);
                t1 = FontToBin.ToColor3_5($"45°", color);
                gpu1 = AnimationFrame.AddRow(gpu1, 4);
                gpu1 = AnimationFrame.AddCol(gpu1, 2);
                gpu1 = AnimationFrame.Move(2, 2, gpu1);
                t1 = AnimationFrame.AddCol(t1, 4);
                t1 = AnimationFrame.Move(4, 0, t1);
                colors = new Color[row][];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = new Color[col];
                    Color[] tmp;
                    if (i < gpu1.Length + t1.Length)
                    {
                        if (i < gpu1.Length)
                        {
                            tmp = gpu1[i];
                        }
                        else
                        {
                            tmp = t1[i - gpu1.Length];
                        }
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            if (j < tmp.Length)
                            {
                                colors[i][j] = tmp[j];
                            }
                            else
                            {
                                colors[i][j] = Color.Transparent;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            colors[i][j] = Color.Transparent;
                        }
                    }
                }

                // Same 14-column start and hold at i == 14 as the first panel.
                colors = AnimationFrame.AddCol(colors, 14);
                colors = AnimationFrame.Move(14, 0, colors);

                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    if (i == 14)
                    {
                        for (int j = 0; j < 15; j++)
                        {
                            animation.AddFrame(colors);
                        }
                    }
                    animation.AddFrame(colors);
                }

                // Third panel, fan text; the digits are again copied without a left pad.
                gpu1 = FontToBin.ToColor3_5($"FAN:", color);
                t1 = FontToBin.ToColor3_5($"1234", color);
                gpu1 = AnimationFrame.AddRow(gpu1, 4);
                gpu1 = AnimationFrame.AddCol(gpu1, 2);
                gpu1 = AnimationFrame.Move(2, 2, gpu1);
                colors = new Color[row][];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = new Color[col];
                    Color[] tmp;
                    if (i < gpu1.Length + t1.Length)
                    {
                        if (i < gpu1.Length)
                        {
                            tmp = gpu1[i];
                        }
                        else
                        {
                            tmp = t1[i - gpu1.Length];
                        }
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            if (j < tmp.Length)
                            {
                                colors[i][j] = tmp[j];
                            }
                            else
                            {
                                colors[i][j] = Color.Transparent;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            colors[i][j] = Color.Transparent;
                        }
                    }
                }

                // Same 14-column start and hold; this loop adds the last frames of the cycle.
                colors = AnimationFrame.AddCol(colors, 14);
                colors = AnimationFrame.Move(14, 0, colors);

                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    if (i == 14)
                    {
                        for (int j = 0; j < 15; j++)
                        {
                            animation.AddFrame(colors);
                        }
                    }
                    animation.AddFrame(colors);
                }
            }
        }

        /// <summary>
        /// Builds the 27x27 frames. Modes 2 to 8 scroll one line in the larger ToColor5_9 font with
        /// trow = 9. Modes 20 to 22 stack a label over a value in that font. Modes 23 to 25 stack
        /// three or four lines of the smaller ToColor3_5 font in one frame. All other modes cycle
        /// three panels like the 16x16 builder.
        /// </summary>
        private static void AddFrame27_27(AnimationFrame animation, Color color, int mode)
        {
            int row = 27;
            int col = 27;
            // Text sits 9 rows down and at the left edge, so col - tcol below is the full 27
            // columns.
            int trow = 9;
            int tcol = 0;
            if (mode == 2)
            {

                // Same resting-then-scroll sequence as on the smaller panels, rendered with
                // ToColor5_9 instead of ToColor3_5.
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor5_9($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm")} CPU:40° GPU:45°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 3)
            {
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor5_9($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm")} CPU:40°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 4)
            {
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor5_9($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm")}", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 5)
            {
                // Time only in the large font, scrolled even though it is short.
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor5_9($"{DateTime.Now.ToString("HH:mm")}", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 6)
            {
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor5_9($"{DateTime.Now.ToString("HH:mm")} CPU:40° GPU:45°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 7)
            {
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor5_9($"{DateTime.Now.ToString("HH:mm")} CPU:40°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 8)
            {
                // Both readings without clock text, in the same sequence.
                Color[][] colors = AnimationHelp.Format(FontToBin.ToColor5_9($"CPU:40° GPU:45°", color), row, col);
                colors = AnimationFrame.Move(tcol, trow, colors);
                animation.AddFrame(colors);
                colors = AnimationFrame.Move(col - tcol, 0, colors);
                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    animation.AddFrame(colors);
                }
            }
            else if (mode == 20)
            {
                // Label over value as on 16x16, with larger pads for the larger font.
                Color[][] cpu = FontToBin.ToColor5_9($"CPU:", color);
                Color[][] t = FontToBin.ToColor5_9($"40°", color);
                // The label block gets 7 extra rows and 4 columns, then a shift of 4 right and 3
                // down; the 7 rows decide how far down the value block starts.
                cpu = AnimationFrame.AddRow(cpu, 7);
                cpu = AnimationFrame.AddCol(cpu,4);
                cpu = AnimationFrame.Move(4, 3, cpu);
                // The value gets an 8-column pad and an 8-column shift, so it starts further in
                // than the label.
                t = AnimationFrame.AddCol(t, 8);
                t = AnimationFrame.Move(8, 0, t);
                Color[][] colors = new Color[row][];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = new Color[col];
                    Color[] tmp;
                    // Row mapping example: if the label block is 20 rows and the value 9, rows 0
                    // to 19 copy the label, rows 20 to 26 copy the first 7 value rows, and the
                    // last 2 value rows are dropped because the grid stops at 27.
                    if (i < cpu.Length + t.Length)
                    {
                        if (i < cpu.Length)
                        {
                            tmp = cpu[i];
                        }
                        else
                        {
                            tmp = t[i-cpu.Length];
                        }
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            if (j<tmp.Length)
                            {
                                colors[i][j] = tmp[j];
                            }
                            else
                            {
                                colors[i][j] = Color.Transparent;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            colors[i][j] = Color.Transparent;
                        }
                    }
                }
                // Single frame; speed unchanged.
                animation.AddFrame(colors);
            }
            else if (mode == 21)
            {
                // Same layout with the GPU label and the same 40° value text.
                Color[][] cpu = FontToBin.ToColor5_9($"GPU:", color);
                Color[][] t = FontToBin.ToColor5_9($"40°", color);
                cpu = AnimationFrame.AddRow(cpu, 7);
                cpu = AnimationFrame.AddCol(cpu, 4);
                cpu = AnimationFrame.Move(4, 3, cpu);
                t = AnimationFrame.AddCol(t, 8);
                t = AnimationFrame.Move(8, 0, t);
                Color[][] colors = new Color[row][];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = new Color[col];
                    Color[] tmp;
                    if (i < cpu.Length + t.Length)
                    {
                        if (i < cpu.Length)
                        {
                            tmp = cpu[i];
                        }
                        else
                        {
                            tmp = t[i - cpu.Length];
                        }
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            if (j < tmp.Length)
                            {
                                colors[i][j] = tmp[j];
                            }
                            else
                            {
                                colors[i][j] = Color.Transparent;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            colors[i][j] = Color.Transparent;
                        }
                    }
                }
                animation.AddFrame(colors);
            }
            else if (mode == 22)
            {
                // Fan label over the digits; as on 16x16, the digits are copied from column 0 with
                // no pad.
                Color[][] cpu = FontToBin.ToColor5_9($"FAN:", color);
                Color[][] t = FontToBin.ToColor5_9($"1234", color);
                cpu = AnimationFrame.AddRow(cpu, 7);
                cpu = AnimationFrame.AddCol(cpu, 4);
                cpu = AnimationFrame.Move(4, 3, cpu);
                Color[][] colors = new Color[row][];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = new Color[col];
                    Color[] tmp;
                    if (i < cpu.Length + t.Length)
                    {
                        if (i < cpu.Length)
                        {
                            tmp = cpu[i];
                        }
                        else
                        {
                            tmp = t[i - cpu.Length];
                        }
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            if (j < tmp.Length)
                            {
                                colors[i][j] = tmp[j];
                            }
                            else
                            {
                                colors[i][j] = Color.Transparent;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            colors[i][j] = Color.Transparent;
                        }
                    }
                }
                animation.AddFrame(colors);
            }
            else if (mode == 23)
            {
                // Four stacked lines in the small ToColor3_5 font in one frame (time, CPU, GPU and
                // fan), with speed forced to 40.
                animation.speed = 40;
                // The time is read from DateTime.Now once, so the frame shows the minute at build
                // time.
                Color[][] time= FontToBin.ToColor3_5($"{DateTime.Now.ToString("HH:mm")}", color);
                // The stacking below places each block at the sum of the earlier blocks' heights,
                // so each block's extra rows decide where the next one starts. The time block gets
                // 3 extra rows and a 2-row shift, CPU and GPU get 1 row each, and the fan block
                // gets none because nothing follows it.
                time = AnimationFrame.AddRow(time, 3);
                time = AnimationFrame.AddCol(time, 5);
                time = AnimationFrame.Move(5, 2, time);
                Color[][] cpu= FontToBin.ToColor3_5($"CPU:40°", color);
                cpu = AnimationFrame.AddRow(cpu, 1);
                cpu = AnimationFrame.AddCol(cpu, 1);
                cpu = AnimationFrame.Move(1, 0, cpu);
                Color[][] gpu = FontToBin.ToColor3_5($"GPU:45°", color);
                gpu = AnimationFrame.AddRow(gpu, 1);
                gpu = AnimationFrame.AddCol(gpu, 1);
                gpu = AnimationFrame.Move(1, 0, gpu);
                Color[][] fan= FontToBin.ToColor3_5($"F:1234", color);
                // Per-block left pads with matching shifts: 5 columns for the time, 1 for each
                // reading and 3 for the fan text.
                fan =  AnimationFrame.AddCol(fan, 3);
                fan = AnimationFrame.Move(3, 0, fan);
                Color[][] colors = new Color[row][];
                // Picks the source row by running totals of block heights: rows below time.Length
                // come from time, then cpu, gpu and fan in that order. For example, with block
                // heights 10, 6, 6 and 5, the fan occupies rows 22 to 26 and no row is left over.
                for (int j = 0; j < colors.Length; j++)
                {
                    Color[] tmp;
                    colors[j] = new Color[col];
                    if (j < time.Length)
                    {
                        tmp = time[j];
                    }
                    else if (j < cpu.Length + time.Length)
                    {
                        tmp = cpu[j- time.Length];
                    }
                    else if (j < gpu.Length + cpu.Length + time.Length)
                    {
                        tmp = gpu[j- time.Length- cpu.Length];
                    }
                    else if (j < fan.Length + gpu.Length + time.Length+ cpu.Length)
                    {
                        tmp = fan[j- time.Length - cpu.Length- gpu.Length];
                    }
                    else
                    {
                        // Rows past all four blocks are set to Color.Transparent and skip the copy
                        // step via continue.
                        for (int k = 0; k < colors[j].Length; k++)
                        {
                            colors[j][k] = Color.Transparent;
                        }
                        continue;
                    }
                    // Copies the chosen row, cut at 27 cells or padded with Color.Transparent.
                    for (int k = 0; k < colors[j].Length; k++)
                    {
                        if (k < tmp.Length)
                        {
                            colors[j][k] = tmp[k];
                        }
                        else
                        {
                            colors[j][k] = Color.Transparent;
                        }
                    }
                }
                animation.AddFrame(colors);
                
            }
            else if (mode == 24)
            {
                // Date and time on three lines (year, month-day and time) in the small font, in
                // one frame at speed 40.
                animation.speed = 40;
                Color[][] year = FontToBin.ToColor3_5($"{DateTime.Now.ToString("yyyy")}", color);
                // The year gets 6 extra rows and a 4-row shift down, which pushes the month-day
                // line lower than in mode 25. The time block gets no extra rows because nothing
                // follows it.
                year = AnimationFrame.AddRow(year, 6);
                year = AnimationFrame.AddCol(year, 6);
                year = AnimationFrame.Move(6, 4, year);
                // Month and day use the MM-dd custom format, two digits each.
                Color[][] md = FontToBin.ToColor3_5($"{DateTime.Now.ToString("MM-dd")}", color);
                md = AnimationFrame.AddRow(md, 2);
                md = AnimationFrame.AddCol(md, 4);
                md = AnimationFrame.Move(4, 0, md);
                Color[][] time = FontToBin.ToColor3_5($"{DateTime.Now.ToString("HH:mm")}", color);
                time = AnimationFrame.AddCol(time, 5);
                time = AnimationFrame.Move(5, 0, time);
                Color[][] colors = new Color[row][];
                // Same running-total row selection as mode 23, over three blocks.
                for (int j = 0; j < colors.Length; j++)
                {
                    Color[] tmp;
                    colors[j] = new Color[col];
                    if (j < year.Length)
                    {
                        tmp = year[j];
                    }
                    else if (j < md.Length + year.Length)
                    {
                        tmp = md[j - year.Length];
                    }
                    else if (j < time.Length + md.Length + year.Length)
                    {
                        tmp = time[j - year.Length - md.Length];
                    }
                    else
                    {
                        for (int k = 0; k < colors[j].Length; k++)
                        {
                            colors[j][k] = Color.Transparent;
                        }
                        continue;
                    }
                    for (int k = 0; k < colors[j].Length; k++)
                    {
                        if (k < tmp.Length)
                        {
                            colors[j][k] = tmp[k];
                        }
                        else
                        {
                            colors[j][k] = Color.Transparent;
                        }
                    }
                }
                animation.AddFrame(colors);

            }
            else if (mode == 25)
            {
                // Year, month-day, time and CPU reading stacked in one frame at speed 40; smaller
                // row pads than in mode 24 make room for the fourth line.
                animation.speed = 40;
                Color[][] year = FontToBin.ToColor3_5($"{DateTime.Now.ToString("yyyy")}", color);
                year = AnimationFrame.AddRow(year, 3);
                year = AnimationFrame.AddCol(year, 6);
                year = AnimationFrame.Move(6, 2, year);
                Color[][] md = FontToBin.ToColor3_5($"{DateTime.Now.ToString("MM-dd")}", color);
                md = AnimationFrame.AddRow(md, 1);
                md = AnimationFrame.AddCol(md, 4);
                md = AnimationFrame.Move(4, 0, md);
                Color[][] time = FontToBin.ToColor3_5($"{DateTime.Now.ToString("HH:mm")}", color);
                time = AnimationFrame.AddRow(time, 1);
                time = AnimationFrame.AddCol(time, 5);
                time = AnimationFrame.Move(5, 0, time);
                Color[][] cpu = FontToBin.ToColor3_5($"CPU:40°", color);
                cpu = AnimationFrame.AddCol(cpu, 1);
                cpu = AnimationFrame.Move(1, 0, cpu);
                Color[][] colors = new Color[row][];
                // Four-block running-total selection; rows beyond the CPU block are transparent.
                for (int j = 0; j < colors.Length; j++)
                {
                    Color[] tmp;
                    colors[j] = new Color[col];
                    if (j < year.Length)
                    {
                        tmp = year[j];
                    }
                    else if (j < md.Length + year.Length)
                    {
                        tmp = md[j - year.Length];
                    }
                    else if (j < time.Length + md.Length + year.Length)
                    {
                        tmp = time[j - year.Length - md.Length];
                    }
                    else if (j < cpu.Length + time.Length + md.Length + year.Length)
                    {
                        tmp = cpu[j - year.Length - md.Length - time.Length];
                    }
                    else
                    {
                        for (int k = 0; k < colors[j].Length; k++)
                        {
                            colors[j][k] = Color.Transparent;
                        }
                        continue;
                    }
                    for (int k = 0; k < colors[j].Length; k++)
                    {
                        if (k < tmp.Length)
                        {
                            colors[j][k] = tmp[k];
                        }
                        else
                        {
                            colors[j][k] = Color.Transparent;
                        }
                    }
                }
                animation.AddFrame(colors);

            }
            else
            {
                // Default cycle on 27x27: the 16x16 cycle in the large font, with GPU:40°, GPU:45°
                // and FAN:1234 panels at speed 40. Each panel is scrolled in from 14 columns
                // right, held for 16 frames at its composed position and scrolled on.
                animation.speed = 40;
                Color[][] gpu1 = FontToBin.ToColor5_9($"GPU:", color);
                Color[][] t1 = FontToBin.ToColor5_9($"40°", color);
                gpu1 = AnimationFrame.AddRow(gpu1, 7);
                gpu1 = AnimationFrame.AddCol(gpu1, 4);
                gpu1 = AnimationFrame.Move(4, 3, gpu1);
                t1 = AnimationFrame.AddCol(t1, 8);
                t1 = AnimationFrame.Move(8, 0, t1);
                Color[][] colors = new Color[row][];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = new Color[col];
                    Color[] tmp;
                    if (i < gpu1.Length + t1.Length)
                    {
                        if (i < gpu1.Length)
                        {
                            tmp = gpu1[i];
                        }
                        else
                        {
                            tmp = t1[i - gpu1.Length];
                        }
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            if (j < tmp.Length)
                            {
                                colors[i][j] = tmp[j];
                            }
                            else
                            {
                                colors[i][j] = Color.Transparent;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            colors[i][j] = Color.Transparent;
                        }
                    }
                }
                // Opening resting frame for the first panel.
                animation.AddFrame(colors);

                // The start shift is 14 columns here too, about half of the 27-column width rather
                // than a full panel width.
                colors= AnimationFrame.AddCol(colors, 14);
                colors = AnimationFrame.Move(14, 0, colors);

                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    // The net shift is 14 - i, so i == 14 is the composed position; 15 extra
                    // copies plus the regular one hold it for 16 frames.
                    if (i == 14)
                    {
                        for (int j = 0; j < 15; j++)
                        {
                            animation.AddFrame(colors);
                        }
                    }
                    animation.AddFrame(colors);
                }



                // Second panel, rebuilt from fresh font grids so that the already padded and
                // shifted gpu1 and t1 are not padded a second time.
                gpu1 = FontToBin.ToColor5_9($"GPU:", color);
                t1 = FontToBin.ToColor5_9($"45°", color);
                gpu1 = AnimationFrame.AddRow(gpu1, 7);
                gpu1 = AnimationFrame.AddCol(gpu1, 4);
                gpu1 = AnimationFrame.Move(4, 3, gpu1);
                t1 = AnimationFrame.AddCol(t1, 8);
                t1 = AnimationFrame.Move(8, 0, t1);
                colors = new Color[row][];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = new Color[col];
                    Color[] tmp;
                    if (i < gpu1.Length + t1.Length)
                    {
                        if (i < gpu1.Length)
                        {
                            tmp = gpu1[i];
                        }
                        else
                        {
                            tmp = t1[i - gpu1.Length];
                        }
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            if (j < tmp.Length)
                            {
                                colors[i][j] = tmp[j];
                            }
                            else
                            {
                                colors[i][j] = Color.Transparent;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            colors[i][j] = Color.Transparent;
                        }
                    }
                }

                colors = AnimationFrame.AddCol(colors, 14);
                colors = AnimationFrame.Move(14, 0, colors);

                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    if (i == 14)
                    {
                        for (int j = 0; j < 15; j++)
                        {
                            animation.AddFrame(colors);
                        }
                    }
                    animation.AddFrame(colors);
                }

                // Third panel: fan label with unpadded digits, scrolled and held like the others;
                // these are the last frames added.
                gpu1 = FontToBin.ToColor5_9($"FAN:", color);
                t1 = FontToBin.ToColor5_9($"1234", color);
                gpu1 = AnimationFrame.AddRow(gpu1, 7);
                gpu1 = AnimationFrame.AddCol(gpu1, 4);
                gpu1 = AnimationFrame.Move(4, 3, gpu1);
                colors = new Color[row][];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = new Color[col];
                    Color[] tmp;
                    if (i < gpu1.Length + t1.Length)
                    {
                        if (i < gpu1.Length)
                        {
                            tmp = gpu1[i];
                        }
                        else
                        {
                            tmp = t1[i - gpu1.Length];
                        }
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            if (j < tmp.Length)
                            {
                                colors[i][j] = tmp[j];
                            }
                            else
                            {
                                colors[i][j] = Color.Transparent;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            colors[i][j] = Color.Transparent;
                        }
                    }
                }

                colors = AnimationFrame.AddCol(colors, 14);
                colors = AnimationFrame.Move(14, 0, colors);

                for (int i = 0; i < colors[0].Length; i++, colors = AnimationFrame.Move(-1, 0, colors))
                {
                    if (i == 14)
                    {
                        for (int j = 0; j < 15; j++)
                        {
                            animation.AddFrame(colors);
                        }
                    }
                    animation.AddFrame(colors);
                }
            }
           


        }
    }
}
