/*
 * Renders date, clock and sensor text into frames of Color rows for a fixed-size LED matrix and
 * passes each frame to WriteData subscribers, either directly or through a shared
 * SynchronizationContext. The constructor fixes mode, matrix size and colour. Play sets the run
 * flag thFlag and queues thread_play on the thread pool, which calls PlayAnimation over and over
 * until Dispose clears the flag. PlayAnimation picks a branch by mode and then by the exact row
 * and col pair, and builds each frame from FontToBin glyph arrays shaped with AnimationHelp and
 * AnimationFrame. It paces itself with Delay, which also notices the cleared flag within about 10
 * ms, and reads the static sensor values fresh for every frame.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Threading;
using MIVEVOHelpLib;
using Newtonsoft.Json;

namespace CydaTro.Animation
{
    public class AnimationRealtime :IDisposable
    {
        /// <summary>
        /// UI、局部刷新线程上下文对象
        /// </summary>
        public static SynchronizationContext synchronization { get; set; } = null;

        /// <summary>
        /// Mode codes the constructor accepts. PlayAnimation has one branch for each code, so a new
        /// code has to be added both here and there. Any value outside this list, such as 5, makes
        /// the constructor throw before a single field is set.
        /// </summary>
        static List<int> modes = new List<int> { 4, 23, 20, 21, 22, 30 };

        //播放动画的数据代理
        public delegate void WriteDataHandler(Color[][] colors);
        //播放动画的数据事件
        //数据事件的好处是可以传递多个函数
        public event WriteDataHandler WriteData;

        /// <summary>
        /// Makes the check and set of thFlag in Play one step, and guards every change to
        /// threadCount in thread_play. Each instance locks its own object, so separate instances
        /// never block each other.
        /// </summary>
        object lockObj = new object();
        /// <summary>
        /// Run flag. It is set true only in Play and cleared by Dispose. Every loop in thread_play,
        /// PlayAnimation and Delay tests it, so clearing it ends rendering within about one 10 ms
        /// sleep plus the time to finish the frame being built. Dispose writes it without taking
        /// lockObj.
        /// </summary>
        private bool thFlag;
        /// <summary>
        /// Number of thread_play calls currently inside their render loop for this instance, kept
        /// at 0 or 1. Play does not queue a worker while this is above 0. As a result, a quick
        /// Dispose followed by Play lets the still-running worker carry on instead of starting a
        /// second one.
        /// </summary>
        int threadCount;

        /// <summary>
        /// 输出矩阵行
        /// </summary>
        public int row { get; private set; }
        /// <summary>
        /// 输出矩阵列
        /// </summary>
        public int col { get; private set; }
        /// <summary>
        /// 渲染模式
        /// </summary>
        public int mode { get; private set; }
        /// <summary>
        /// 渲染颜色
        /// </summary>
        public Color color { get; private set; }
        /// <summary>
        /// 渲染速度
        /// </summary>
        public int speed { get; private set; }

        /// <summary>
        /// CPU使用率
        /// </summary>
        public static float cpuLoad { get; set; } = 0;
        /// <summary>
        /// CPU核心时钟
        /// </summary>
        public static float cpuClock { get; set; } = 0;
        /// <summary>
        /// CPU温度
        /// </summary>
        public static float cpuTemp { get; set; } = 0;
        /// <summary>
        /// GPU使用率
        /// </summary>
        public static float gpuLoad { get; set; } = 0;
        /// <summary>
        ///  GPU核心时钟
        /// </summary>
        public static float gpuClock { get; set; } = 0;
        /// <summary>
        /// GPU温度
        /// </summary>
        public static float gpuTemp { get; set; } = 0;
        /// <summary>
        /// 内存总量
        /// </summary>
        public static float ramSize { get; set; } = 0;
        /// <summary>
        /// 内存已使用量
        /// </summary>
        public static float ramUseSiize { get; set; } = 0;
        /// <summary>
        /// 风扇
        /// </summary>
        public static float fanRPM { get; set; } = 0;

        /// <summary>
        /// 创建时钟动画显示类，创建渲染对象
        /// </summary>
        /// <param name="mode">
        /// 显示模式
        /// 4 跑马灯模式显示日期时间
        /// 23 显示当前时间：非跑马灯模式
        /// 20 显示CPU温度
        /// 21 显示GPU温度
        /// 22 显示风扇速度
        /// 30 轮流显示CPU温度、GPU温度、风扇速度
        /// </param>
        /// <param name="row">数据输出行</param>
        /// <param name="col">数据输出列</param>
        /// <param name="color">指定颜色</param>
        public AnimationRealtime(int mode, int row, int col, Color color)
        {
            //检查选择的模式是否可用
            if (!modes.Contains(mode))
            {
                // Thrown before any property is assigned, so no half-built instance exists. The
                // check only tests the mode code; it does not test whether row and col form one of
                // the sizes PlayAnimation can draw.
                throw new Exception("无效模式");
            }
            //输出
            this.row = row;
            // row and col are stored as given. PlayAnimation only draws for 8x28, 16x16, 27x27,
            // 24x24 and 8x100. For any other pair, modes 4, 23 and 30 send nothing, and modes 20,
            // 21 and 22 send a null frame each second.
            this.col = col;
            //渲染方式
            this.mode = mode;
            //颜色
            this.color = color;
        }

        //播放动画
        public void Play()
        {
            // The lock makes testing thFlag and setting it a single step. Two threads calling Play
            // at the same moment therefore cannot both see the flag false and both queue a worker.
            lock (lockObj)
            {
                //颜色 A=0 则不播放
                if (color.A == 0)
                {
                    // A colour with alpha 0 starts nothing: no flag is set and no worker is
                    // queued. color is only assigned in the constructor, so every later Play on
                    // this instance also returns here.
                    return;
                }
                //已在渲染则返回
                if (thFlag)
                {
                    // A second Play while already running has no effect, so repeated calls never
                    // restart the animation or speed it up.
                    return;
                }
                // Set before queuing so that the worker's while loop in thread_play sees true on
                // its first test. If it were set afterwards, the worker could start, find the flag
                // false and exit at once.
                thFlag = true;
                //使用线程池启动单线程操作
                if (threadCount <= 0)
                {
                    // When threadCount is still above 0, the previous worker has not yet left its
                    // loop. Because thFlag is now true again, that worker keeps rendering, so no
                    // new work item is needed. The instance itself is passed as the state object,
                    // and thread_play recovers it with a type test.
                    ThreadPool.QueueUserWorkItem(thread_play,this);
                }
            }
        }

        //直接关闭thFlag变量控制渲染线程退出
        public void Dispose()
        {
            // Only clears the flag and does not wait for the worker. Delay notices within about 10
            // ms. A frame already being built may still be delivered afterwards in modes 4, 20,
            // 21, 23 and 30, while mode 22 tests thFlag again just before sending. Calling Play
            // later restarts the same instance.
            thFlag = false;
        }

        //延时t，期间显示画面
        void Delay(int t)
        {
            // Environment.TickCount is a signed millisecond counter that wraps around. The
            // unchecked int subtraction below still yields the correct elapsed time across the
            // wrap, as long as the wait is shorter than about 24.8 days.
            int tick = Environment.TickCount;
            // Waits in 10 ms slices instead of one Sleep(t), so that clearing thFlag cuts the wait
            // short; if thFlag is already false it returns at once. For t = 1000 this is about 100
            // iterations, and the actual wait can overshoot t by up to one slice plus scheduler
            // delay.
            while (thFlag)
            {
                if (Environment.TickCount - tick >= t)
                {
                    break;
                }
                //10ms延时
                Thread.Sleep(10);
            }
        }

        //线程进入时threadCount+1，退出时threadCount-1，已有线程则直接退出
        static void thread_play(object obj)
        {
            // The pattern test keeps a wrong state object from throwing. Anything other than an
            // AnimationRealtime ends the work item without touching any counter.
            if (obj is AnimationRealtime ar)
            {
                // Second check, made under the lock. Play, then Dispose, then Play, all before the
                // first item starts, queues two items while threadCount is still 0. This check
                // lets only the first of them in.
                lock (ar.lockObj)
                {
                    //当前线程数过多，退出线程
                    if (ar.threadCount > 0)
                    {
                        // This return sits inside the lock but before the try. The finally below
                        // therefore does not run, and the count is not decremented for an item
                        // that never incremented it.
                        return;
                    }
                    //进入线程标记+1
                    ar.threadCount++;
                }
                // The outer try/finally puts the count back however the loop ends, so a later Play
                // can queue a fresh worker.
                try
                {
                    // When PlayAnimation returns (unsupported size, or thFlag cleared), this loop
                    // waits one second and calls it again while the flag is still set. An
                    // unsupported size therefore keeps the worker polling once a second rather
                    // than ending it.
                    while (ar.thFlag)
                    {
                        try
                        {
                            // Any exception from frame building is swallowed here, for example
                            // indexing colors[0] on an empty frame. The worker then waits one
                            // second and calls PlayAnimation again, which restarts its mode loop
                            // from the beginning.
                            ar.PlayAnimation();
                        }
                        catch
                        {

                        }
                        //每秒刷新
                        ar.Delay(1000);
                    }
                }
                catch
                {
                }
                finally
                {
                    // The decrement uses the same lock that Play holds when it reads threadCount,
                    // so that read and this change never interleave.
                    lock (ar.lockObj)
                    {
                        //退出线程-1
                        ar.threadCount--;
                    }
                }
            }
        }

        //------------------context线程切换------------------
        void Call_WriteData(object obj)
        {
            // Runs either on the worker thread or, when posted, on the context's thread.
            // Exceptions from handlers are swallowed. Because a multicast delegate stops at the
            // first handler that throws, the handlers after it miss that frame.
            try
            {
                // as yields null for a state that is not a Color[][]. CallBack_WriteData only ever
                // passes a Color[][] or null, and handlers receive whichever arrives, including
                // the null frames that modes 20 to 22 send for unsupported sizes.
                Color[][] colors = obj as Color[][];
                // With no subscribers the frame is simply dropped; nothing holds it for a
                // subscriber that arrives later.
                WriteData?.Invoke(colors);
            }
            catch
            {

            }
        }

        //回调函数 执行数据切换
        void CallBack_WriteData(Color[][] colors)
        {
            try
            {
                // Without a context, handlers run synchronously on the pool thread. A slow handler
                // then delays the next frame and stretches all the animation timing.
                if (synchronization == null)
                {
                    Call_WriteData(colors);
                }
                else
                {
                    // Post is asynchronous: the render thread continues at once, and the handler
                    // runs later on the context's thread. Frames can queue up if that thread is
                    // busy. The hand-built branches allocate a new array for every frame, so a
                    // posted frame is not overwritten by the next one being composed.
                    synchronization.Post(Call_WriteData, colors);
                }
            }
            catch (Exception ex)
            {

            }
        }

        //播放动画！！
        void PlayAnimation()
        {
            // Holds the frame being built. It is null only where a branch assigns null, which is
            // what modes 20 to 22 send for unsupported sizes.
            Color[][] colors = null;
            // hscan and vscan are the offsets given to AnimationFrame.Move at the end of a step,
            // with vscan passed first and hscan second. They stay 0 in branches that position
            // their parts themselves, and modes 20 to 22 then skip the final Move.
            int hscan = 0;
            int vscan = 0;
            //根据mode参数和输出矩阵尺寸，选择渲染后的数据值

            //row=8，col=28，mode=4走马灯显示日期时间
            //row=8，col=28，mode=23显示当前时钟，HH:mm格式
            //row=8，col=100，mode=23显示当前时钟，HH:mm格式
            //row=16，col=16，mode=23显示双行当前时钟，HH、mm
            //row=27，col=27，mode=23显示双行当前时钟，HH、mm
            //row=24，col=24，mode=23显示双行当前时钟，HH、mm
            //实时CPU温度、GPU温度、风速显示
            if (mode == 4) // 4 跑马灯模式显示日期时间
            {
                // The outer loop restarts the marquee each time a pass finishes, until thFlag
                // clears. row and col never change after construction, so the same size branch is
                // taken on every pass.
                while (thFlag)
                {
                    // Every size below runs the same marquee. They differ only in the font call
                    // (ToColor3_5 or ToColor5_9) and in the hscan offset passed to Move.
                    if (row == 8 && col == 28)
                    {
                        hscan = 1;
                        vscan = 2;
                        // m counts the steps since this pass began. The text is placed at column
                        // offset col - m, so with col = 28 it starts at offset 28 and moves left
                        // by one column every 200 ms step.
                        int m = 0;
                        while (thFlag)
                        {
                            // The string is rendered again at every step, so a minute change
                            // during a pass shows up immediately. "yyyy-MM-dd HH:mm" always yields
                            // 16 characters with a 24-hour hour.
                            colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm")}", color), row, col);
                            // collen is read from the formatted frame before it is shifted, and it
                            // is the step count at which this pass ends. If Format returned no
                            // rows, this index throws, and thread_play catches the exception.
                            int collen = colors[0].Length;
                            // Only hscan is passed here, as the second Move argument; the first
                            // argument is the shrinking column offset.
                            colors = MIVEVOHelpLib.AnimationFrame.Move(col - m, hscan, colors);
                            CallBack_WriteData(colors);
                            m++;
                            // Each column takes 200 ms, so a pass of collen steps lasts collen x
                            // 0.2 s, for example 5.6 s when collen is 28.
                            Delay(200);
                            // Tested after each step, so the frames shown use offsets from col
                            // down to col - collen + 1. With col = 28 and collen = 28, the last
                            // frame uses offset 1 and the next pass starts again at 28.
                            if (m >= collen)
                            {
                                break;
                            }
                        }
                    }
                    else if (row == 16 && col == 16)
                    {
                        // 16x16 uses the same small glyphs as 8x28 but an hscan of 6. vscan is not
                        // passed anywhere in this mode.
                        hscan = 6;
                        vscan = 0;
                        int m = 0;
                        while (thFlag)
                        {
                            colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm")}", color), row, col);
                            int collen = colors[0].Length;
                            colors = MIVEVOHelpLib.AnimationFrame.Move(col - m, hscan, colors);
                            CallBack_WriteData(colors);
                            m++;
                            Delay(200);
                            if (m >= collen)
                            {
                                break;
                            }
                        }
                    }
                    else if (row == 27 && col == 27)
                    {
                        // 27x27 switches to the ToColor5_9 glyphs with an hscan of 9. Pacing and
                        // pass length follow the same rules as 8x28.
                        hscan = 9;
                        vscan = 0;
                        int m = 0;
                        while (thFlag)
                        {
                            colors = AnimationHelp.Format(FontToBin.ToColor5_9($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm")}", color), row, col);
                            int collen = colors[0].Length;
                            colors = MIVEVOHelpLib.AnimationFrame.Move(col - m, hscan, colors);
                            CallBack_WriteData(colors);
                            m++;
                            Delay(200);
                            if (m >= collen)
                            {
                                break;
                            }
                        }
                    }
                    else if (row == 24 && col == 24)
                    {
                        // 24x24 also uses ToColor5_9, with an hscan of 8; everything else matches
                        // 27x27.
                        hscan = 8;
                        vscan = 0;
                        int m = 0;
                        while (thFlag)
                        {
                            colors = AnimationHelp.Format(FontToBin.ToColor5_9($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm")}", color), row, col);
                            int collen = colors[0].Length;
                            colors = MIVEVOHelpLib.AnimationFrame.Move(col - m, hscan, colors);
                            CallBack_WriteData(colors);
                            m++;
                            Delay(200);
                            if (m >= collen)
                            {
                                break;
                            }
                        }
                    }
                    else if (row == 8 && col == 100)
                    {
                        // 8x100 uses the 8x28 glyphs and hscan, but with col = 100 the first frame
                        // of each pass is placed at offset 100.
                        hscan = 1;
                        vscan = 2;
                        int m = 0;
                        while (thFlag)
                        {
                            colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm")}", color), row, col);
                            int collen = colors[0].Length;
                            colors = MIVEVOHelpLib.AnimationFrame.Move(col - m, hscan, colors);
                            CallBack_WriteData(colors);
                            m++;
                            Delay(200);
                            if (m >= collen)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Unsupported size: returns to thread_play, which waits a second and calls
                        // again, so no frame is ever sent.
                        return;
                    }
                } //跑马灯模式显示日期时间
                }
            else if (mode == 23) // 23 显示当前时间：:非跑马灯模式
            {
                // Mode 23 redraws the time once per second inside this loop. PlayAnimation
                // therefore returns only when thFlag clears or the size is unsupported.
                while (thFlag)
                {
                    if (row == 8 && col == 28)
                    {
                        // "HH:mm" is five characters in 24-hour form. The frame is formatted to
                        // the full matrix size and then shifted by (5, 1) at the shared Move after
                        // the if chain.
                        colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("HH:mm")}", color), row, col);
                        vscan = 5;
                        hscan = 1;
                }
                    else if (row == 16 && col == 16)
                    {
                        // Square matrices stack the hours above the minutes instead of drawing one
                        // HH:mm line. These offsets apply to the stacked frame at the Move after
                        // the if chain, shifting it by (4, 2).
                        hscan = 2;
                        vscan = 4;
                    //所有颜色（包括时间：黑色）
                    System.Drawing.Color[][] colors1 = FontToBin.ToColor3_5(System.DateTime.Now.ToString("HH"), color);
                        // Hours and minutes become two separate glyph blocks so they can be
                        // stacked as rows rather than laid side by side.
                        System.Drawing.Color[][] colors2 = FontToBin.ToColor3_5(System.DateTime.Now.ToString("mm"), color);
                        //按y轴偏移2个像素
                        colors2 = MIVEVOHelpLib.AnimationFrame.AddRow(colors2, 2);
                        // colors2 gets 2 extra rows from AddRow and is then moved by (0, 2). This
                        // is the 2-pixel vertical offset the comment above names, and it separates
                        // the minute block from the hour block once they are stacked.
                        colors2 = MIVEVOHelpLib.AnimationFrame.Move(0, 2, colors2);
                        // The output frame always has exactly row arrays of col colours, whatever
                        // size the glyph blocks are. It is allocated fresh for every frame.
                        colors = new System.Drawing.Color[row][];
                        for (int i = 0; i < colors.Length; i++)
                        {
                            colors[i] = new System.Drawing.Color[col];
                            // Stacking rule: row i comes from colors1 while i < colors1.Length,
                            // then from colors2 at index i - colors1.Length, and is transparent
                            // after both. For example, with blocks of 5 and 7 rows on 16 rows,
                            // rows 0-4 come from colors1, rows 5-11 from colors2, and rows 12-15
                            // are transparent. Block rows beyond row are cut off.
                            if (i < colors1.Length + colors2.Length)
                            {
                                System.Drawing.Color[] color1;
                                if (i < colors1.Length)
                                {
                                    color1 = colors1[i];
                                }
                                else
                                {
                                    color1 = colors2[i - colors1.Length];
                                }
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    // Each source row is copied column by column. It is padded
                                    // with Transparent where it is shorter than col and cut at col
                                    // where it is longer, so a wide block never indexes past the
                                    // frame.
                                    if (j < color1.Length)
                                    {
                                        colors[i][j] = color1[j];
                                    }
                                    else
                                    {
                                        colors[i][j] = System.Drawing.Color.Transparent;
                                    }
                                }
                            }
                            else
                            {
                                // Rows below both blocks are filled with Transparent explicitly. A
                                // new Color array would otherwise hold Color.Empty, which also has
                                // alpha 0 but compares unequal to Color.Transparent.
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    colors[i][j] = System.Drawing.Color.Transparent;
                                }
                            }
                        }
                    }
                    else if (row == 27 && col == 27)
                    {
                        // 27x27 uses the ToColor5_9 glyphs with the same stacking and 2-row offset
                        // for the minutes, and a final shift of (8, 3).
                        hscan = 3;
                    vscan = 8;
                    //所有颜色（包括时间：黑色）
                    System.Drawing.Color[][] colors1 = FontToBin.ToColor5_9(System.DateTime.Now.ToString("HH"), color);
                        System.Drawing.Color[][] colors2 = FontToBin.ToColor5_9(System.DateTime.Now.ToString("mm"), color);
                        //按y轴偏移2个像素
                        colors2 = MIVEVOHelpLib.AnimationFrame.AddRow(colors2, 2);
                        colors2 = MIVEVOHelpLib.AnimationFrame.Move(0, 2, colors2);
                        colors = new System.Drawing.Color[row][];
                        for (int i = 0; i < colors.Length; i++)
                        {
                            colors[i] = new System.Drawing.Color[col];
                            if (i < colors1.Length + colors2.Length)
                            {
                                System.Drawing.Color[] color1;
                                if (i < colors1.Length)
                                {
                                    color1 = colors1[i];
                                }
                                else
                                {
                                    color1 = colors2[i - colors1.Length];
                                }
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    if (j < color1.Length)
                                    {
                                        colors[i][j] = color1[j];
                                    }
                                    else
                                    {
                                        colors[i][j] = System.Drawing.Color.Transparent;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    colors[i][j] = System.Drawing.Color.Transparent;
                                }
                            }
                        }
                    }
                    else if (row == 24 && col == 24)
                    {
                        // 24x24 matches the 27x27 layout except for its final shift of (7, 2).
                        hscan = 2;
                    vscan = 7;
                    //所有颜色（包括时间：黑色）
                    System.Drawing.Color[][] colors1 = FontToBin.ToColor5_9(System.DateTime.Now.ToString("HH"), color);
                        System.Drawing.Color[][] colors2 = FontToBin.ToColor5_9(System.DateTime.Now.ToString("mm"), color);
                        //按y轴偏移2个像素
                        colors2 = MIVEVOHelpLib.AnimationFrame.AddRow(colors2, 2);
                        colors2 = MIVEVOHelpLib.AnimationFrame.Move(0, 2, colors2);
                        colors = new System.Drawing.Color[row][];
                        for (int i = 0; i < colors.Length; i++)
                        {
                            colors[i] = new System.Drawing.Color[col];
                            if (i < colors1.Length + colors2.Length)
                            {
                                System.Drawing.Color[] color1;
                                if (i < colors1.Length)
                                {
                                    color1 = colors1[i];
                                }
                                else
                                {
                                    color1 = colors2[i - colors1.Length];
                                }
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    if (j < color1.Length)
                                    {
                                        colors[i][j] = color1[j];
                                    }
                                    else
                                    {
                                        colors[i][j] = System.Drawing.Color.Transparent;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    colors[i][j] = System.Drawing.Color.Transparent;
                                }
                            }
                        }
                    }
                    else if (row == 8 && col == 100)
                    {
                        // 8x100 draws the single HH:mm line like 8x28, but shifts it by (41, 1)
                        // instead of (5, 1).
                        colors = AnimationHelp.Format(FontToBin.ToColor3_5($"{DateTime.Now.ToString("HH:mm")}", color), row, col);
                        vscan = 41;
                        hscan = 1;
                }
                    else
                    {
                        // Unsupported size: nothing is sent, and thread_play retries after one
                        // second.
                        return;
                    }
                //字体移动
                    if (hscan != 0 || vscan != 0)
                    {
                        // Shared placement step for every size in this mode. All five branches set
                        // at least one offset, so this Move always runs here.
                        colors = MIVEVOHelpLib.AnimationFrame.Move(vscan, hscan, colors);
                    }
                    //播放动画
                    CallBack_WriteData(colors);
                    // One redraw per second, so the minute shown can lag the clock by up to about
                    // one second plus the time to build the frame.
                    Delay(1000);
                } //非跑马灯模式显示当前时间
                }
            else if (mode == 20)
            {
                // Mode 20 shows the CPU temperature. It rereads the static cpuTemp on each
                // one-second pass, so a newly written reading appears in the next frame.
                while (thFlag)
                {
                    if (row == 8 && col == 28)
                    {
                        // ToString("0") rounds to a whole number, so 45.6 shows as 46, and a
                        // negative reading keeps its minus sign. The GPU temperature and fan speed
                        // below use the same format.
                        colors = AnimationHelp.Format(FontToBin.ToColor3_5($"CPU:{cpuTemp.ToString("0")}°", color), row, col);
                        vscan = 2;
                        hscan = 1;
                }
                    else if (row == 16 && col == 16)
                    {
                        // 16x16 splits the label and the value into two blocks, each placed by its
                        // own shifts. hscan and vscan stay 0 here, so the shared Move after the if
                        // chain is skipped.
                        System.Drawing.Color[][] colors1 = FontToBin.ToColor3_5("CPU:", color);
                        System.Drawing.Color[][] colors2 = FontToBin.ToColor3_5($"{cpuTemp.ToString("0")}°", color);
                        // The label block gets 4 extra rows and 2 extra columns and is then moved
                        // by (2, 2). The value block gets 4 extra columns and a (4, 0) shift, so
                        // the two lines are positioned independently before stacking.
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 4);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 2);
                        colors1 = MIVEVOHelpLib.AnimationFrame.Move(2, 2, colors1);
                        colors2 = MIVEVOHelpLib.AnimationFrame.AddCol(colors2, 4);
                        colors2 = MIVEVOHelpLib.AnimationFrame.Move(4, 0, colors2);
                        // Same stacking as the clock layouts: label rows first, value rows after
                        // them, transparent rows below, with every row cut or padded to col.
                        colors = new System.Drawing.Color[row][];
                        for (int i = 0; i < colors.Length; i++)
                        {
                            colors[i] = new System.Drawing.Color[col];
                            if (i < colors1.Length + colors2.Length)
                            {
                                System.Drawing.Color[] color1;
                                if (i < colors1.Length)
                                {
                                    color1 = colors1[i];
                                }
                                else
                                {
                                    color1 = colors2[i - colors1.Length];
                                }
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    if (j < color1.Length)
                                    {
                                        colors[i][j] = color1[j];
                                    }
                                    else
                                    {
                                        colors[i][j] = System.Drawing.Color.Transparent;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    colors[i][j] = System.Drawing.Color.Transparent;
                                }
                            }
                        }
                    }
                    else if (row == 27 && col == 27)
                    {
                        // 27x27 uses the larger glyphs. The label is padded by 7 rows and 4
                        // columns and shifted by (4, 3); the value gets 8 extra columns and an (8,
                        // 0) shift.
                        System.Drawing.Color[][] colors1 = FontToBin.ToColor5_9("CPU:", color);
                        System.Drawing.Color[][] colors2 = FontToBin.ToColor5_9($"{cpuTemp.ToString("0")}°", color);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 7);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 4);
                        colors1 = MIVEVOHelpLib.AnimationFrame.Move(4, 3, colors1);
                        colors2 = MIVEVOHelpLib.AnimationFrame.AddCol(colors2, 8);
                        colors2 = MIVEVOHelpLib.AnimationFrame.Move(8, 0, colors2);
                        colors = new System.Drawing.Color[row][];
                        for (int i = 0; i < colors.Length; i++)
                        {
                            colors[i] = new System.Drawing.Color[col];
                            if (i < colors1.Length + colors2.Length)
                            {
                                System.Drawing.Color[] color1;
                                if (i < colors1.Length)
                                {
                                    color1 = colors1[i];
                                }
                                else
                                {
                                    color1 = colors2[i - colors1.Length];
                                }
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    if (j < color1.Length)
                                    {
                                        colors[i][j] = color1[j];
                                    }
                                    else
                                    {
                                        colors[i][j] = System.Drawing.Color.Transparent;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    colors[i][j] = System.Drawing.Color.Transparent;
                                }
                            }
                        }
                    }
                    else if (row == 24 && col == 24)
                    {
                    // 24x24 uses the larger glyphs with the label padding of the 16x16 layout (4
                    // rows, 2 columns, shift (2, 2)). The value gets 7 extra columns and a (5, 0)
                    // shift.
                    System.Drawing.Color[][] colors1 = FontToBin.ToColor5_9("CPU:", color);
                        System.Drawing.Color[][] colors2 = FontToBin.ToColor5_9($"{cpuTemp.ToString("0")}°", color);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 4);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 2);
                        colors1 = MIVEVOHelpLib.AnimationFrame.Move(2, 2, colors1);
                        colors2 = MIVEVOHelpLib.AnimationFrame.AddCol(colors2, 7);
                        colors2 = MIVEVOHelpLib.AnimationFrame.Move(5, 0, colors2);
                        colors = new System.Drawing.Color[row][];
                        for (int i = 0; i < colors.Length; i++)
                        {
                            colors[i] = new System.Drawing.Color[col];
                            if (i < colors1.Length + colors2.Length)
                            {
                                System.Drawing.Color[] color1;
                                if (i < colors1.Length)
                                {
                                    color1 = colors1[i];
                                }
                                else
                                {
                                    color1 = colors2[i - colors1.Length];
                                }
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    if (j < color1.Length)
                                    {
                                        colors[i][j] = color1[j];
                                    }
                                    else
                                    {
                                        colors[i][j] = System.Drawing.Color.Transparent;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    colors[i][j] = System.Drawing.Color.Transparent;
                                }
                            }
                        }
                    }
                    else if (row == 8 && col == 100)
                    {
                        // The single-line layouts format the whole label-and-value string to the
                        // matrix. 8x100 shifts it by (38, 1), while 8x28 above uses (2, 1).
                        colors = AnimationHelp.Format(FontToBin.ToColor3_5($"CPU:{cpuTemp.ToString("0")}°", color), row, col);
                        vscan = 38;
                        hscan = 1;
                }
                    else
                    {
                        // Unlike modes 4 and 23, an unsupported size here still sends a frame
                        // every second, and that frame is null, so WriteData handlers have to
                        // accept a null array.
                        colors = null;
                    }
                    //字体移动
                    if (hscan != 0 || vscan != 0)
                    {
                        // Only the 8x28 and 8x100 branches set offsets. For the square layouts
                        // both stay 0, and this Move is skipped.
                        colors = MIVEVOHelpLib.AnimationFrame.Move(vscan, hscan, colors);
                    }
                    //播放动画
                    CallBack_WriteData(colors);
                    // One pass per second, so the temperature shown is at most about one second
                    // older than the latest cpuTemp value.
                    Delay(1000);
                } //非跑马灯模式 实时CPU温度显示
                }
            else if (mode == 21)
            {
                // Mode 21 is mode 20 with gpuTemp and the label "GPU:". Every layout and offset
                // matches, so a layout change made in one mode is not picked up by the other.
                while (thFlag)
                {
                    if (row == 8 && col == 28)
                    {
                        colors = AnimationHelp.Format(FontToBin.ToColor3_5($"GPU:{gpuTemp.ToString("0")}°", color), row, col);
                        vscan = 2;
                        hscan = 1;
                }
                    else if (row == 16 && col == 16)
                    {
                        // 16x16 GPU layout: same padding and shifts as the CPU layout, (2, 2) for
                        // the label and (4, 0) for the value.
                        System.Drawing.Color[][] colors1 = FontToBin.ToColor3_5("GPU:", color);
                        System.Drawing.Color[][] colors2 = FontToBin.ToColor3_5($"{gpuTemp.ToString("0")}°", color);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 4);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 2);
                        colors1 = MIVEVOHelpLib.AnimationFrame.Move(2, 2, colors1);
                        colors2 = MIVEVOHelpLib.AnimationFrame.AddCol(colors2, 4);
                        colors2 = MIVEVOHelpLib.AnimationFrame.Move(4, 0, colors2);
                        colors = new System.Drawing.Color[row][];
                        for (int i = 0; i < colors.Length; i++)
                        {
                            colors[i] = new System.Drawing.Color[col];
                            if (i < colors1.Length + colors2.Length)
                            {
                                System.Drawing.Color[] color1;
                                if (i < colors1.Length)
                                {
                                    color1 = colors1[i];
                                }
                                else
                                {
                                    color1 = colors2[i - colors1.Length];
                                }
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    if (j < color1.Length)
                                    {
                                        colors[i][j] = color1[j];
                                    }
                                    else
                                    {
                                        colors[i][j] = System.Drawing.Color.Transparent;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    colors[i][j] = System.Drawing.Color.Transparent;
                                }
                            }
                        }
                    }
                    else if (row == 27 && col == 27)
                    {
                        // 27x27 GPU layout, matching the CPU one: label padded by 7 rows and 4
                        // columns and shifted by (4, 3), value padded by 8 columns and shifted by
                        // (8, 0).
                        System.Drawing.Color[][] colors1 = FontToBin.ToColor5_9("GPU:", color);
                        System.Drawing.Color[][] colors2 = FontToBin.ToColor5_9($"{gpuTemp.ToString("0")}°", color);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 7);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 4);
                        colors1 = MIVEVOHelpLib.AnimationFrame.Move(4, 3, colors1);
                        colors2 = MIVEVOHelpLib.AnimationFrame.AddCol(colors2, 8);
                        colors2 = MIVEVOHelpLib.AnimationFrame.Move(8, 0, colors2);
                        colors = new System.Drawing.Color[row][];
                        for (int i = 0; i < colors.Length; i++)
                        {
                            colors[i] = new System.Drawing.Color[col];
                            if (i < colors1.Length + colors2.Length)
                            {
                                System.Drawing.Color[] color1;
                                if (i < colors1.Length)
                                {
                                    color1 = colors1[i];
                                }
                                else
                                {
                                    color1 = colors2[i - colors1.Length];
                                }
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    if (j < color1.Length)
                                    {
                                        colors[i][j] = color1[j];
                                    }
                                    else
                                    {
                                        colors[i][j] = System.Drawing.Color.Transparent;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    colors[i][j] = System.Drawing.Color.Transparent;
                                }
                            }
                        }
                    }
                    else if (row == 24 && col == 24)
                    {
                    // 24x24 GPU layout, matching the CPU one: label shift (2, 2), value padded by
                    // 7 columns and shifted by (5, 0).
                    System.Drawing.Color[][] colors1 = FontToBin.ToColor5_9("GPU:", color);
                        System.Drawing.Color[][] colors2 = FontToBin.ToColor5_9($"{gpuTemp.ToString("0")}°", color);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 4);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 2);
                        colors1 = MIVEVOHelpLib.AnimationFrame.Move(2, 2, colors1);
                        colors2 = MIVEVOHelpLib.AnimationFrame.AddCol(colors2, 7);
                        colors2 = MIVEVOHelpLib.AnimationFrame.Move(5, 0, colors2);
                        colors = new System.Drawing.Color[row][];
                        for (int i = 0; i < colors.Length; i++)
                        {
                            colors[i] = new System.Drawing.Color[col];
                            if (i < colors1.Length + colors2.Length)
                            {
                                System.Drawing.Color[] color1;
                                if (i < colors1.Length)
                                {
                                    color1 = colors1[i];
                                }
                                else
                                {
                                    color1 = colors2[i - colors1.Length];
                                }
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    if (j < color1.Length)
                                    {
                                        colors[i][j] = color1[j];
                                    }
                                    else
                                    {
                                        colors[i][j] = System.Drawing.Color.Transparent;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    colors[i][j] = System.Drawing.Color.Transparent;
                                }
                            }
                        }
                    }
                    else if (row == 8 && col == 100)
                    {
                        // 8x100 shifts the "GPU:" line by (38, 1), like the CPU line.
                        colors = AnimationHelp.Format(FontToBin.ToColor3_5($"GPU:{gpuTemp.ToString("0")}°", color), row, col);
                        vscan = 38;
                        hscan = 1;
                }
                    else
                    {
                        // Null frame for unsupported sizes, as in mode 20.
                        colors = null;
                    }
                    //字体移动
                    if (hscan != 0 || vscan != 0)
                    {
                        colors = MIVEVOHelpLib.AnimationFrame.Move(vscan, hscan, colors);
                    }
                    //播放动画
                    CallBack_WriteData(colors);
                    Delay(1000);
                } //非跑马灯模式 实时GPU温度显示
                }
            else if (mode == 22)
            {
                // Mode 22 shows fanRPM with no unit sign. The "0" format rounds it, so 1234.7
                // shows as 1235.
                while (thFlag)
                {
                    if (row == 8 && col == 28)
                    {
                        // The 8-row layouts use the short label "F:", while the square layouts use
                        // "FAN:".
                        colors = AnimationHelp.Format(FontToBin.ToColor3_5($"F:{fanRPM.ToString("0")}", color), row, col);
                        vscan = 2;
                        hscan = 1;
                }
                    else if (row == 16 && col == 16)
                    {
                        // Only the label block is padded and shifted in this mode. The value block
                        // colors2 goes into the frame as rendered, directly under the label rows.
                        System.Drawing.Color[][] colors1 = FontToBin.ToColor3_5("FAN:", color);
                        System.Drawing.Color[][] colors2 = FontToBin.ToColor3_5($"{fanRPM.ToString("0")}", color);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 4);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 2);
                        colors1 = MIVEVOHelpLib.AnimationFrame.Move(2, 2, colors1);
                        // Stacking as in the other square layouts: the value rows start right
                        // after the padded label rows.
                        colors = new System.Drawing.Color[row][];
                        for (int i = 0; i < colors.Length; i++)
                        {
                            colors[i] = new System.Drawing.Color[col];
                            if (i < colors1.Length + colors2.Length)
                            {
                                System.Drawing.Color[] color1;
                                if (i < colors1.Length)
                                {
                                    color1 = colors1[i];
                                }
                                else
                                {
                                    color1 = colors2[i - colors1.Length];
                                }
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    if (j < color1.Length)
                                    {
                                        colors[i][j] = color1[j];
                                    }
                                    else
                                    {
                                        colors[i][j] = System.Drawing.Color.Transparent;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    colors[i][j] = System.Drawing.Color.Transparent;
                                }
                            }
                        }
                    }
                    else if (row == 27 && col == 27)
                    {
                        // The 27x27 label padding and shift match the temperature modes; the value
                        // block is again used as rendered.
                        System.Drawing.Color[][] colors1 = FontToBin.ToColor5_9("FAN:", color);
                        System.Drawing.Color[][] colors2 = FontToBin.ToColor5_9($"{fanRPM.ToString("0")}", color);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 7);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 4);
                        colors1 = MIVEVOHelpLib.AnimationFrame.Move(4, 3, colors1);
                        colors = new System.Drawing.Color[row][];
                        for (int i = 0; i < colors.Length; i++)
                        {
                            colors[i] = new System.Drawing.Color[col];
                            if (i < colors1.Length + colors2.Length)
                            {
                                System.Drawing.Color[] color1;
                                if (i < colors1.Length)
                                {
                                    color1 = colors1[i];
                                }
                                else
                                {
                                    color1 = colors2[i - colors1.Length];
                                }
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    if (j < color1.Length)
                                    {
                                        colors[i][j] = color1[j];
                                    }
                                    else
                                    {
                                        colors[i][j] = System.Drawing.Color.Transparent;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    colors[i][j] = System.Drawing.Color.Transparent;
                                }
                            }
                        }
                    }
                    else if (row == 24 && col == 24)
                    {
                    System.Drawing.Color[][] colors1 = FontToBin.ToColor5_9("FAN:", color);
                        System.Drawing.Color[][] colors2 = FontToBin.ToColor5_9($"{fanRPM.ToString("0")}", color);
                        // 24x24 pads the fan label by 4 rows and 4 columns and shifts it by (3,
                        // 2), unlike the 2 columns and (2, 2) of the temperature modes.
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 4);
                        colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 4);
                        colors1 = MIVEVOHelpLib.AnimationFrame.Move(3, 2, colors1);
                        colors = new System.Drawing.Color[row][];
                        for (int i = 0; i < colors.Length; i++)
                        {
                            colors[i] = new System.Drawing.Color[col];
                            if (i < colors1.Length + colors2.Length)
                            {
                                System.Drawing.Color[] color1;
                                if (i < colors1.Length)
                                {
                                    color1 = colors1[i];
                                }
                                else
                                {
                                    color1 = colors2[i - colors1.Length];
                                }
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    if (j < color1.Length)
                                    {
                                        colors[i][j] = color1[j];
                                    }
                                    else
                                    {
                                        colors[i][j] = System.Drawing.Color.Transparent;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < colors[i].Length; j++)
                                {
                                    colors[i][j] = System.Drawing.Color.Transparent;
                                }
                            }
                        }
                    }
                    else if (row == 8 && col == 100)
                    {
                        // 8x100 shifts the "F:" line by (38, 1), as in the temperature modes.
                        colors = AnimationHelp.Format(FontToBin.ToColor3_5($"F:{fanRPM.ToString("0")}", color), row, col);
                        vscan = 38;
                        hscan = 1;
                }
                    else
                    {
                        // Unsupported sizes send null frames here too, but only while thFlag is
                        // still set.
                        colors = null;
                    }
                    //字体移动
                    if (hscan != 0 || vscan != 0)
                    {
                        colors = MIVEVOHelpLib.AnimationFrame.Move(vscan, hscan, colors);
                    }
                    //播放动画
                    //切换渲染模式、断开连接后不再回调数据
                    if (thFlag)
                    {
                        // Tested again right before sending, because building the frame takes
                        // time. A Dispose in that window sends nothing here, whereas the other
                        // modes still deliver that last frame.
                        CallBack_WriteData(colors);
                    }
                    // Delay returns at once when thFlag is already false, so the loop exits
                    // straight after a Dispose.
                    Delay(1000);
                } //非跑马灯模式 实时风扇转速显示
                }
            else if (mode == 30) // 30 显示CPU、GPU、PWM组合play数据
            {
                // Mode 30 cycles through CPU temperature, GPU temperature and fan speed. Each item
                // slides in, holds, then slides on, and the whole cycle repeats until thFlag
                // clears.
                while (thFlag)
                {
                    if (row == 8 && col == 28)
                    {
                        // 8x28 uses an hscan of 1 for every Move in this branch. Each item's first
                        // shift uses a fixed 2, and vscan is not read.
                        hscan = 1;
                        vscan = 2;
                        int m;
                        // j selects the item: 0 is CPU, 1 is GPU, 2 is fan. m and count restart
                        // for each item, so every item gets its own slide and hold.
                        for (int j = 0; j < 3; j++)
                        {
                            m = 0;
                            // count measures the hold. Once m reaches the hold position, the frame
                            // is repeated for 15 extra 200 ms steps before m moves on.
                            int count = 0;
                            do
                            {
                                // The item's text is rendered anew at every step, so its value can
                                // change while it slides or holds.
                                if (j == 0)
                                {
                                    colors = AnimationHelp.Format(FontToBin.ToColor3_5($"CPU:{cpuTemp.ToString("0")}°", color), row, col);
                                    // Each item is shifted by (2, 1) first and then by the scroll
                                    // offset below; AnimationFrame.Move performs both shifts on
                                    // the formatted frame.
                                    colors = MIVEVOHelpLib.AnimationFrame.Move(2, hscan, colors);
                                }
                                else if (j == 1)
                                {
                                    colors = AnimationHelp.Format(FontToBin.ToColor3_5($"GPU:{gpuTemp.ToString("0")}°", color), row, col);
                                    colors = MIVEVOHelpLib.AnimationFrame.Move(2, hscan, colors);
                                }
                                else if (j == 2)
                                {
                                    colors = AnimationHelp.Format(FontToBin.ToColor3_5($"F:{fanRPM.ToString("0")}", color), row, col);
                                    colors = MIVEVOHelpLib.AnimationFrame.Move(2, hscan, colors);
                                }
                                // collen is the formatted width before the scroll shift, and it
                                // marks where this item's do loop ends.
                                int collen = colors[0].Length;
                                // The scroll offset col - m starts at 28 and reaches 0 at m = 28,
                                // which is where the hold happens.
                                colors = MIVEVOHelpLib.AnimationFrame.Move(col - m, hscan, colors);
                                CallBack_WriteData(colors);
                                // Timing for 8x28 when collen is larger than 28: steps m = 0 to 27
                                // take 100 ms each (2.8 s). At m = 28, count goes from 0 to 15
                                // over 15 frames and a 16th frame advances m, so the item holds at
                                // offset 0 for 16 x 200 ms = 3.2 s. From m = 29 it moves on at 100
                                // ms per step until m reaches collen. If collen is 28 or less, the
                                // loop ends before the hold.
                                if (m != 28)
                                {
                                    m++;
                                    Delay(200 / 2);
                                }
                                else
                                {
                                    // count is compared before it is incremented. Counts 0 to 14
                                    // each add one more held frame, and the frame at count 15
                                    // releases the hold.
                                    if (count < 15)
                                    {
                                        count++;
                                    }
                                    else
                                    {
                                        m++;
                                    }
                                    Delay(200);
                                }
                                // Tested after every step, including hold steps where m does not
                                // change, so the item ends as soon as m has advanced to its width.
                                if (m >= collen)
                                {
                                    break;
                                }
                            } while (thFlag);
                        }
                    }
                    else if (row == 16 && col == 16)
                    {
                        // 16x16 composes each item as in modes 20 to 22 and then scrolls the whole
                        // frame sideways. hscan and vscan are not read in this branch.
                        hscan = 6;
                        vscan = 0;
                        int m;
                        // Same j cycle as above: CPU, GPU, then fan, each restarting m and count.
                        for (int j = 0; j < 3; j++)
                        {
                            m = 0;
                            int count = 0;
                            do
                            {
                                if (j == 0)
                                {
                                    // CPU frame, built exactly as in the 16x16 layout of mode 20
                                    // and allocated fresh on every step.
                                    System.Drawing.Color[][] colors1 = FontToBin.ToColor3_5("CPU:", color);
                                    System.Drawing.Color[][] colors2 = FontToBin.ToColor3_5($"{cpuTemp.ToString("0")}°", color);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 4);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 2);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.Move(2, 2, colors1);
                                    colors2 = MIVEVOHelpLib.AnimationFrame.AddCol(colors2, 4);
                                    colors2 = MIVEVOHelpLib.AnimationFrame.Move(4, 0, colors2);
                                    colors = new System.Drawing.Color[row][];
                                    for (int i = 0; i < colors.Length; i++)
                                    {
                                        colors[i] = new System.Drawing.Color[col];
                                        if (i < colors1.Length + colors2.Length)
                                        {
                                            System.Drawing.Color[] color1;
                                            if (i < colors1.Length)
                                            {
                                                color1 = colors1[i];
                                            }
                                            else
                                            {
                                                color1 = colors2[i - colors1.Length];
                                            }
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                if (x < color1.Length)
                                                {
                                                    colors[i][x] = color1[x];
                                                }
                                                else
                                                {
                                                    colors[i][x] = System.Drawing.Color.Transparent;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                colors[i][x] = System.Drawing.Color.Transparent;
                                            }
                                        }
                                    }
                                }
                                else if (j == 1)
                                {
                                    // GPU frame, built as in the 16x16 layout of mode 21.
                                    System.Drawing.Color[][] colors1 = FontToBin.ToColor3_5("GPU:", color);
                                    System.Drawing.Color[][] colors2 = FontToBin.ToColor3_5($"{gpuTemp.ToString("0")}°", color);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 4);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 2);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.Move(2, 2, colors1);
                                    colors2 = MIVEVOHelpLib.AnimationFrame.AddCol(colors2, 4);
                                    colors2 = MIVEVOHelpLib.AnimationFrame.Move(4, 0, colors2);
                                    colors = new System.Drawing.Color[row][];
                                    for (int i = 0; i < colors.Length; i++)
                                    {
                                        colors[i] = new System.Drawing.Color[col];
                                        if (i < colors1.Length + colors2.Length)
                                        {
                                            System.Drawing.Color[] color1;
                                            if (i < colors1.Length)
                                            {
                                                color1 = colors1[i];
                                            }
                                            else
                                            {
                                                color1 = colors2[i - colors1.Length];
                                            }
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                if (x < color1.Length)
                                                {
                                                    colors[i][x] = color1[x];
                                                }
                                                else
                                                {
                                                    colors[i][x] = System.Drawing.Color.Transparent;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                colors[i][x] = System.Drawing.Color.Transparent;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Fan frame, built as in mode 22, with the value block used as
                                    // rendered.
                                    System.Drawing.Color[][] colors1 = FontToBin.ToColor3_5("FAN:", color);
                                    System.Drawing.Color[][] colors2 = FontToBin.ToColor3_5($"{fanRPM.ToString("0")}", color);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 4);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 2);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.Move(2, 2, colors1);
                                    colors = new System.Drawing.Color[row][];
                                    for (int i = 0; i < colors.Length; i++)
                                    {
                                        colors[i] = new System.Drawing.Color[col];
                                        if (i < colors1.Length + colors2.Length)
                                        {
                                            System.Drawing.Color[] color1;
                                            if (i < colors1.Length)
                                            {
                                                color1 = colors1[i];
                                            }
                                            else
                                            {
                                                color1 = colors2[i - colors1.Length];
                                            }
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                if (x < color1.Length)
                                                {
                                                    colors[i][x] = color1[x];
                                                }
                                                else
                                                {
                                                    colors[i][x] = System.Drawing.Color.Transparent;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                colors[i][x] = System.Drawing.Color.Transparent;
                                            }
                                        }
                                    }
                                }
                                //移动1组的宽度14
                                colors = MIVEVOHelpLib.AnimationFrame.AddCol(colors, 14);
                                // The width is read after AddCol has padded the frame by 14, so
                                // the item ends later than the plain frame width would allow. If
                                // the padded width were 30, m would run 0-13 at 100 ms per step,
                                // hold at 14 for 16 frames of 200 ms, then run 15-29 and stop on
                                // reaching 30.
                                int collen = colors[0].Length;
                                // The offset 14 - m starts at 14, is 0 at the hold, and becomes
                                // negative after it, -1 at m = 15. The second argument, 0, adds no
                                // row shift.
                                colors = MIVEVOHelpLib.AnimationFrame.Move(14 - m, 0, colors);
                                CallBack_WriteData(colors);
                                // Here the hold position is m = 14, matching the 14 columns of
                                // padding, instead of 28 as in the 8x28 layout.
                                if (m != 14)
                                {
                                    m++;
                                    Delay(200 / 2);
                                }
                                else
                                {
                                    if (count < 15)
                                    {
                                        count++;
                                    }
                                    else
                                    {
                                        m++;
                                    }
                                    Delay(200);
                                }
                                if (m >= collen)
                                {
                                    break;
                                }
                            } while (thFlag);
                        }
                    }
                    else if (row == 27 && col == 27)
                    {
                        // 27x27 does the same with the larger glyphs, 23 columns of padding and a
                        // hold at m = 23, where the offset is 0.
                        hscan = 9;
                        vscan = 0;
                        int m;
                        for (int j = 0; j < 3; j++)
                        {
                            m = 0;
                            int count = 0;
                            do
                            {
                                if (j == 0)
                                {
                                    System.Drawing.Color[][] colors1 = FontToBin.ToColor5_9("CPU:", color);
                                    System.Drawing.Color[][] colors2 = FontToBin.ToColor5_9($"{cpuTemp.ToString("0")}°", color);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 7);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 4);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.Move(4, 3, colors1);
                                    colors2 = MIVEVOHelpLib.AnimationFrame.AddCol(colors2, 8);
                                    colors2 = MIVEVOHelpLib.AnimationFrame.Move(8, 0, colors2);
                                    colors = new System.Drawing.Color[row][];
                                    for (int i = 0; i < colors.Length; i++)
                                    {
                                        colors[i] = new System.Drawing.Color[col];
                                        if (i < colors1.Length + colors2.Length)
                                        {
                                            System.Drawing.Color[] color1;
                                            if (i < colors1.Length)
                                            {
                                                color1 = colors1[i];
                                            }
                                            else
                                            {
                                                color1 = colors2[i - colors1.Length];
                                            }
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                if (x < color1.Length)
                                                {
                                                    colors[i][x] = color1[x];
                                                }
                                                else
                                                {
                                                    colors[i][x] = System.Drawing.Color.Transparent;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                colors[i][x] = System.Drawing.Color.Transparent;
                                            }
                                        }
                                    }
                                }
                                else if (j == 1)
                                {
                                    System.Drawing.Color[][] colors1 = FontToBin.ToColor5_9("GPU:", color);
                                    System.Drawing.Color[][] colors2 = FontToBin.ToColor5_9($"{gpuTemp.ToString("0")}°", color);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 7);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 4);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.Move(4, 3, colors1);
                                    colors2 = MIVEVOHelpLib.AnimationFrame.AddCol(colors2, 8);
                                    colors2 = MIVEVOHelpLib.AnimationFrame.Move(8, 0, colors2);
                                    colors = new System.Drawing.Color[row][];
                                    for (int i = 0; i < colors.Length; i++)
                                    {
                                        colors[i] = new System.Drawing.Color[col];
                                        if (i < colors1.Length + colors2.Length)
                                        {
                                            System.Drawing.Color[] color1;
                                            if (i < colors1.Length)
                                            {
                                                color1 = colors1[i];
                                            }
                                            else
                                            {
                                                color1 = colors2[i - colors1.Length];
                                            }
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                if (x < color1.Length)
                                                {
                                                    colors[i][x] = color1[x];
                                                }
                                                else
                                                {
                                                    colors[i][x] = System.Drawing.Color.Transparent;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                colors[i][x] = System.Drawing.Color.Transparent;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    System.Drawing.Color[][] colors1 = FontToBin.ToColor5_9("FAN:", color);
                                    System.Drawing.Color[][] colors2 = FontToBin.ToColor5_9($"{fanRPM.ToString("0")}", color);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 7);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 4);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.Move(4, 3, colors1);
                                    colors = new System.Drawing.Color[row][];
                                    for (int i = 0; i < colors.Length; i++)
                                    {
                                        colors[i] = new System.Drawing.Color[col];
                                        if (i < colors1.Length + colors2.Length)
                                        {
                                            System.Drawing.Color[] color1;
                                            if (i < colors1.Length)
                                            {
                                                color1 = colors1[i];
                                            }
                                            else
                                            {
                                                color1 = colors2[i - colors1.Length];
                                            }
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                if (x < color1.Length)
                                                {
                                                    colors[i][x] = color1[x];
                                                }
                                                else
                                                {
                                                    colors[i][x] = System.Drawing.Color.Transparent;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                colors[i][x] = System.Drawing.Color.Transparent;
                                            }
                                        }
                                    }
                                }
                                //移动1组的宽度23
                                colors = MIVEVOHelpLib.AnimationFrame.AddCol(colors, 23);
                                // Width after padding by 23. m is tested against it right after
                                // reaching 23, so the hold happens only when this width is larger
                                // than 23.
                                int collen = colors[0].Length;
                                colors = MIVEVOHelpLib.AnimationFrame.Move(23 - m, 0, colors);
                                CallBack_WriteData(colors);
                                // Hold position for the 23-column padding: 16 frames of 200 ms at
                                // offset 0, after 23 slide-in steps of 100 ms (2.3 s).
                                if (m != 23)
                                {
                                    m++;
                                    Delay(200 / 2);
                                }
                                else
                                {
                                    if (count < 15)
                                    {
                                        count++;
                                    }
                                    else
                                    {
                                        m++;
                                    }
                                    Delay(200);
                                }
                                if (m >= collen)
                                {
                                    break;
                                }
                            } while (thFlag);
                        }
                    }
                    else if (row == 24 && col == 24)
                    {
                        // 24x24 differs from 27x27 only in how each item's label and value are
                        // laid out; the padding, hold position 23 and timing are the same.
                        hscan = 8;
                        vscan = 0;
                        int m;
                        for (int j = 0; j < 3; j++)
                        {
                            m = 0;
                            int count = 0;
                            do
                            {
                                if (j == 0)
                                {
                                    System.Drawing.Color[][] colors1 = FontToBin.ToColor5_9("CPU:", color);
                                    System.Drawing.Color[][] colors2 = FontToBin.ToColor5_9($"{cpuTemp.ToString("0")}°", color);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 4);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 2);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.Move(2, 2, colors1);
                                    colors2 = MIVEVOHelpLib.AnimationFrame.AddCol(colors2, 7);
                                    colors2 = MIVEVOHelpLib.AnimationFrame.Move(5, 0, colors2);
                                    colors = new System.Drawing.Color[row][];
                                    for (int i = 0; i < colors.Length; i++)
                                    {
                                        colors[i] = new System.Drawing.Color[col];
                                        if (i < colors1.Length + colors2.Length)
                                        {
                                            System.Drawing.Color[] color1;
                                            if (i < colors1.Length)
                                            {
                                                color1 = colors1[i];
                                            }
                                            else
                                            {
                                                color1 = colors2[i - colors1.Length];
                                            }
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                if (x < color1.Length)
                                                {
                                                    colors[i][x] = color1[x];
                                                }
                                                else
                                                {
                                                    colors[i][x] = System.Drawing.Color.Transparent;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                colors[i][x] = System.Drawing.Color.Transparent;
                                            }
                                        }
                                    }
                                }
                                else if (j == 1)
                                {
                                    System.Drawing.Color[][] colors1 = FontToBin.ToColor5_9("GPU:", color);
                                    System.Drawing.Color[][] colors2 = FontToBin.ToColor5_9($"{gpuTemp.ToString("0")}°", color);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 4);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 2);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.Move(2, 2, colors1);
                                    colors2 = MIVEVOHelpLib.AnimationFrame.AddCol(colors2, 7);
                                    colors2 = MIVEVOHelpLib.AnimationFrame.Move(5, 0, colors2);
                                    colors = new System.Drawing.Color[row][];
                                    for (int i = 0; i < colors.Length; i++)
                                    {
                                        colors[i] = new System.Drawing.Color[col];
                                        if (i < colors1.Length + colors2.Length)
                                        {
                                            System.Drawing.Color[] color1;
                                            if (i < colors1.Length)
                                            {
                                                color1 = colors1[i];
                                            }
                                            else
                                            {
                                                color1 = colors2[i - colors1.Length];
                                            }
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                if (x < color1.Length)
                                                {
                                                    colors[i][x] = color1[x];
                                                }
                                                else
                                                {
                                                    colors[i][x] = System.Drawing.Color.Transparent;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                colors[i][x] = System.Drawing.Color.Transparent;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    System.Drawing.Color[][] colors1 = FontToBin.ToColor5_9("FAN:", color);
                                    System.Drawing.Color[][] colors2 = FontToBin.ToColor5_9($"{fanRPM.ToString("0")}", color);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddRow(colors1, 4);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.AddCol(colors1, 4);
                                    colors1 = MIVEVOHelpLib.AnimationFrame.Move(3, 2, colors1);
                                    colors = new System.Drawing.Color[row][];
                                    for (int i = 0; i < colors.Length; i++)
                                    {
                                        colors[i] = new System.Drawing.Color[col];
                                        if (i < colors1.Length + colors2.Length)
                                        {
                                            System.Drawing.Color[] color1;
                                            if (i < colors1.Length)
                                            {
                                                color1 = colors1[i];
                                            }
                                            else
                                            {
                                                color1 = colors2[i - colors1.Length];
                                            }
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                if (x < color1.Length)
                                                {
                                                    colors[i][x] = color1[x];
                                                }
                                                else
                                                {
                                                    colors[i][x] = System.Drawing.Color.Transparent;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            for (int x = 0; x < colors[i].Length; x++)
                                            {
                                                colors[i][x] = System.Drawing.Color.Transparent;
                                            }
                                        }
                                    }
                                }
                                //移动1组的宽度23
                                colors = MIVEVOHelpLib.AnimationFrame.AddCol(colors, 23);
                                int collen = colors[0].Length;
                                colors = MIVEVOHelpLib.AnimationFrame.Move(23 - m, 0, colors);
                                CallBack_WriteData(colors);
                                // Same hold rule as 27x27: 23 steps of 100 ms, 16 held frames of
                                // 200 ms, then 100 ms steps until m reaches the padded width.
                                if (m != 23)
                                {
                                    m++;
                                    Delay(200 / 2);
                                }
                                else
                                {
                                    if (count < 15)
                                    {
                                        count++;
                                    }
                                    else
                                    {
                                        m++;
                                    }
                                    Delay(200);
                                }
                                if (m >= collen)
                                {
                                    break;
                                }
                            } while (thFlag);
                        }
                    }
                    else if (row == 8 && col == 100)
                    {
                        // 8x100 uses the 8x28 sequence with an hscan of 1, but holds at m = 61,
                        // where the scroll offset col - m is 100 - 61 = 39. vscan is not read.
                        hscan = 1;
                        vscan = 38;
                        int m;
                        for (int j = 0; j < 3; j++)
                        {
                            m = 0;
                            int count = 0;
                            do
                            {
                                if (j == 0)
                                {
                                    // Each item is first shifted by (2, 1), as the 8x28 items are,
                                    // before the scroll shift.
                                    colors = AnimationHelp.Format(FontToBin.ToColor3_5($"CPU:{cpuTemp.ToString("0")}°", color), row, col);
                                    colors = MIVEVOHelpLib.AnimationFrame.Move(2, hscan, colors);
                                }
                                else if (j == 1)
                                {
                                    colors = AnimationHelp.Format(FontToBin.ToColor3_5($"GPU:{gpuTemp.ToString("0")}°", color), row, col);
                                    colors = MIVEVOHelpLib.AnimationFrame.Move(2, hscan, colors);
                                }
                                else if (j == 2)
                                {
                                    colors = AnimationHelp.Format(FontToBin.ToColor3_5($"F:{fanRPM.ToString("0")}", color), row, col);
                                    colors = MIVEVOHelpLib.AnimationFrame.Move(2, hscan, colors);
                                }
                                // Here collen is the formatted width. The hold is reached only if
                                // it is larger than 61, and the slide-in then takes 61 steps of
                                // 100 ms, about 6.1 s.
                                int collen = colors[0].Length;
                                colors = MIVEVOHelpLib.AnimationFrame.Move(col - m, hscan, colors);
                                CallBack_WriteData(colors);
                                // At m = 61 the frame repeats for 16 steps of 200 ms (3.2 s)
                                // before the item moves on at 100 ms per step.
                                if (m != 61)
                                {
                                    m++;
                                    Delay(200 / 2);
                                }
                                else
                                {
                                    if (count < 15)
                                    {
                                        count++;
                                    }
                                    else
                                    {
                                        m++;
                                    }
                                    Delay(200);
                                }
                                if (m >= collen)
                                {
                                    break;
                                }
                            } while (thFlag);
                        }
                    }
                    else
                    {
                        // Unsupported size: leaves the while loop, PlayAnimation returns, and
                        // thread_play waits one second before trying again; no frame is sent.
                        break;
                    }
                } //非跑马灯模式 显示CPU、GPU、PWM组合play数据
            }
        }
    }
}
