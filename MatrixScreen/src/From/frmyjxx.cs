/*
 * Fills a borderless window with hardware details taken from two kinds of JSON arrays: one whose
 * entries give names and sizes, and one whose entries give live readings. Text arrives either from
 * strings cached on Program at construction or from HardwareData's callback, which CallBack_Recv
 * routes by command number to WriteHardwareData or WriteHardwareRunData. Both writers move onto
 * the UI thread, walk the array entry by entry and branch on each entry's DataType to fill a pair
 * of labels per device. They share ramSize and hddSize, which only WriteHardwareData sets and
 * WriteHardwareRunData uses to turn percentages into gigabytes, so amounts stay 0.0G until sizes
 * have been written.
 */
using MatrixScreen.Class;
using MatrixScreen.MyControls;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MIVEVOHelpLib;
using CydaTro;

namespace MatrixScreen.From
{
    public class frmyjxx : Form
    {
        /// <summary>
        /// Cached delegates that Invoke uses to re-enter the writers on the UI thread; the
        /// constructor creates them before subscribing to the callback, so they exist before any
        /// data can arrive.
        /// </summary>
        CallBackWrite writeHardwareData;
        CallBackWrite writeHardwareRunData;
        /// <summary>
        /// Totals in GiB (bytes divided by 1024 three times), set by WriteHardwareData and read by
        /// WriteHardwareRunData; both stay 0 until a size array has been parsed.
        /// </summary>
        float ramSize = 0;
        float hddSize = 0;

        /// <summary>
        /// Default prefixes for the live-reading lines; Loadlanguage may replace them, and
        /// WriteHardwareRunData puts each one before a colon and its value.
        /// </summary>
        private string info0 = "处理器频率";
        private string info1 = "处理器利用率";
        private string info2 = "处理器温度";
        private string info3 = "显卡利用率";
        private string info4 = "显卡温度";
        private string info5 = "内存利用率";
        private string info6 = "已用内存";
        private string info7 = "可用内存";
        private string info8 = "主硬盘利用率";
        private string info9 = "剩余容量";

        /// <summary>
        /// Every lookup is keyed by this form's type name and the member's name and is given the
        /// member's present value, so this must run after InitializeComponent has created the
        /// button and labels.
        /// </summary>
        private void Loadlanguage()
        {
            string path = Program.languagePath;
            myButton1.Text = ReadWriteINI.ReadIniData(this.GetType().Name, "myButton1", myButton1.Text, path);
            label1.Text = ReadWriteINI.ReadIniData(this.GetType().Name, "label1", label1.Text, path);
            label2.Text = ReadWriteINI.ReadIniData(this.GetType().Name, "label2", label2.Text, path);
            label3.Text = ReadWriteINI.ReadIniData(this.GetType().Name, "label3", label3.Text, path);
            label4.Text = ReadWriteINI.ReadIniData(this.GetType().Name, "label4", label4.Text, path);
            label5.Text = ReadWriteINI.ReadIniData(this.GetType().Name, "label5", label5.Text, path);
            info0 = ReadWriteINI.ReadIniData(this.GetType().Name, "info0", info0, path);
            info1 = ReadWriteINI.ReadIniData(this.GetType().Name, "info1", info1, path);
            info2 = ReadWriteINI.ReadIniData(this.GetType().Name, "info2", info2, path);
            info3 = ReadWriteINI.ReadIniData(this.GetType().Name, "info3", info3, path);
            info4 = ReadWriteINI.ReadIniData(this.GetType().Name, "info4", info4, path);
            info5 = ReadWriteINI.ReadIniData(this.GetType().Name, "info5", info5, path);
            info6 = ReadWriteINI.ReadIniData(this.GetType().Name, "info6", info6, path);
            info7 = ReadWriteINI.ReadIniData(this.GetType().Name, "info7", info7, path);
            info8 = ReadWriteINI.ReadIniData(this.GetType().Name, "info8", info8, path);
            info9 = ReadWriteINI.ReadIniData(this.GetType().Name, "info9", info9, path);
        }
        /// <summary>
        /// Order matters here: the controls are built and labelled, the delegates are created, the
        /// designer sample text is cleared, then the callback is attached before the request is
        /// sent so the reply cannot be missed.
        /// </summary>
        public frmyjxx()
        {
            InitializeComponent();
            Loadlanguage();
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.BackgroundImage = Properties.Resources.底色;
            FromHelp.SetControlBackImage(myButton1, Properties.Resources.重新检测1, Properties.Resources.重新检测0);
            FromHelp.LoadControlsFont(this);
            writeHardwareData = new CallBackWrite(WriteHardwareData);
            writeHardwareRunData = new CallBackWrite(WriteHardwareRunData);
            // The designer fills these labels with sample text for layout; blanking them keeps
            // that text from showing when a device has no data.
            la_cpu0.Text = "";
            la_cpu1.Text = "";

            la_board0.Text = "";
            la_board1.Text = "";

            la_gpu0.Text = "";
            la_gpu1.Text = "";

            la_harddisk0.Text = "";
            la_harddisk1.Text = "";

            la_memory0.Text = "";
            la_memory1.Text = "";
            // HardwareData.Instance is shared, so this handler keeps the form reachable until
            // OnClosed removes it.
            HardwareData.Instance.callBack += CallBack_Recv;
            HardwareData.Instance.GetHardwareData((int)CommandNo.运行数据);
            // Cached text is drawn at once rather than waiting for the reply; the size data comes
            // first, so ramSize and hddSize are set before the memory and disk amounts use them.
            WriteHardwareData(Program.staticDataTxt);
            WriteHardwareRunData(Program.runDataTxt);
        }
        /// <summary>
        /// Removing the handler stops later callbacks from writing to the labels of a closed form.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            HardwareData.Instance.callBack -= CallBack_Recv;
        }
        /// <summary>
        /// Column width in characters for each reading; PadRight only adds spaces and never cuts,
        /// so "处理器频率:3700MHz" (13 characters) gets 12 spaces, while a segment longer than 25 pushes
        /// the next column right.
        /// </summary>
        static int strleng = 25;

        /// <summary>
        /// Matches both writer methods so either can be handed to Control.Invoke.
        /// </summary>
        private delegate void CallBackWrite(string data);

        /// <summary>
        /// Reads names from the first entry of each type and sizes from the array; any parse
        /// failure, including an empty string, falls to the inner catch and blanks all ten labels.
        /// </summary>
        void WriteHardwareData(string data)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke is synchronous, so the calling thread waits until the UI thread has
                    // run this same method with the same text.
                    this.Invoke(writeHardwareData, new object[] { data });
                }
                else
                {
                    try
                    {
                        JArray jArray = JArray.Parse(data);
                        string text = "";
                        HardwareDataInfo.DataItem item = null;
                        foreach (JObject jo in jArray)
                        {
                            // Reset for every entry so an entry with no rows leaves its label
                            // empty instead of reusing the previous device's name.
                            text = "";
                            item = HardwareDataInfo.DataItem.ToHardwareDataItem(jo.ToString());
                            if (item.DataType == HardwareDataInfo.DataType.CPU)
                            {
                                if (item.Size > 0)
                                {
                                    text = item[0]["Name"].ToString();
                                }
                                else
                                {
                                    text = "";
                                }
                                la_cpu0.Text = text;
                            }
                            else if (item.DataType == HardwareDataInfo.DataType.Board)
                            {
                                if (item.Size > 0)
                                {
                                    text = item[0]["Product"].ToString();
                                }
                                else
                                {
                                    text = "";
                                }
                                la_board0.Text = text;
                            }
                            else if (item.DataType == HardwareDataInfo.DataType.图形控制器)
                            {
                                if (item.Size > 0)
                                {
                                    text = item[0]["Caption"].ToString();
                                }
                                else
                                {
                                    text = "";
                                }
                            }
                            else if (item.DataType == HardwareDataInfo.DataType.硬盘)
                            {
                                if (item.Size > 0)
                                {
                                    // Only the first disk entry counts; for example Size
                                    // 500107862016 divided by 1024³ gives about 465.8 GiB.
                                    hddSize = float.Parse(item[0]["Size"].ToString());
                                    hddSize = hddSize / 1024f / 1024f / 1024f;
                                    text = item[0]["Caption"].ToString();
                                }
                                else
                                {
                                    hddSize = 0;
                                }
                                la_harddisk0.Text = text;
                            }
                            else if (item.DataType == HardwareDataInfo.DataType.内存)
                            {
                                if (item.Size > 0)
                                {
                                    text = item[0]["Manufacturer"].ToString();
                                    ramSize = 0;
                                    // Capacity is summed over every entry while the name comes
                                    // from the first; two entries of 8589934592 bytes give
                                    // 17179869184, which is 16 GiB.
                                    foreach (var item2 in item)
                                    {
                                        ramSize += float.Parse(item2["Capacity"].ToString());
                                    }
                                    ramSize = ramSize / 1024f / 1024f / 1024f;
                                }
                                else
                                {
                                    text = "";
                                    ramSize = 0;
                                }
                                la_memory0.Text = text;
                            }
                        }
                    }
                    catch
                    {
                        la_cpu0.Text = "";
                        la_cpu1.Text = "";

                        la_board0.Text = "";
                        la_board1.Text = "";

                        la_gpu0.Text = "";
                        la_gpu1.Text = "";

                        la_harddisk0.Text = "";
                        la_harddisk1.Text = "";

                        la_memory0.Text = "";
                        la_memory1.Text = "";
                    }
                }

            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Builds one line of readings per device from the live array; derived amounts use ramSize
        /// and hddSize, so they depend on WriteHardwareData having run first.
        /// </summary>
        void WriteHardwareRunData(string data)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(writeHardwareRunData, new object[] { data });
                }
                else
                {
                    try
                    {
                        // la_board1 is cleared on every call and no branch below fills it.
                        la_board1.Text = "";
                        JArray jArray = JArray.Parse(data);
                        string text = "";
                        float clock = 0, load = 0, temperature = 0;
                        HardwareDataInfo.DataItem item = null;
                        foreach (JObject jo in jArray)
                        {
                            text = "";
                            item = HardwareDataInfo.DataItem.ToHardwareDataItem(jo.ToString());
                            if (item.DataType == HardwareDataInfo.DataType.CPU)
                            {
                                foreach (var item2 in item)
                                {
                                    // Only the entry whose name is exactly "packge" is shown; if
                                    // none matches, la_cpu1 keeps its previous text.
                                    if (item2["name"].ToString() == "packge")
                                    {
                                        clock = float.Parse(item2["clock"].ToString());
                                        load = float.Parse(item2["load"].ToString());
                                        temperature = float.Parse(item2["temperature"].ToString());

                                        // Clock is rounded to a whole number and load and
                                        // temperature to one decimal, e.g. 3700.4, 12.34 and 45.06
                                        // give 3700MHz, 12.3% and 45.1°C, each padded to strleng.
                                        text = $"{info0}:{clock.ToString("0")}MHz".PadRight(strleng) +
                                                  $"{info1}:{load.ToString("0.0")}%".PadRight(strleng) +
                                                  $"{info2}:{temperature.ToString("0.0")}°C".PadRight(strleng);

                                        la_cpu1.Text = text;
                                        break;
                                    }
                                }

                            }
                            else if (item.DataType == HardwareDataInfo.DataType.图形控制器)
                            {
                                // With no rows text stays empty, so la_gpu1 is cleared while
                                // la_gpu0 keeps the last name it was given.
                                if (item.Size > 0)
                                {
                                    clock = 0;
                                    load = float.Parse(item[0]["load"].ToString());
                                    temperature = float.Parse(item[0]["temperature"].ToString());

                                    text = $"{info3}:{load.ToString("0.0")}%".PadRight(strleng) +
                                             $"{info4}:{temperature.ToString("0.0")}°C".PadRight(strleng);

                                    la_gpu0.Text = item[0]["name"].ToString();
                                }
                                la_gpu1.Text = text;
                            }
                            else if (item.DataType == HardwareDataInfo.DataType.内存)
                            {
                                if (item.Size > 0)
                                {
                                    load = float.Parse(item[0]["Memory"].ToString());
                                    // Memory is a percentage of ramSize: with 16 GiB and 42.5,
                                    // used is 0.425 × 16 = 6.8G and available is 0.575 × 16 =
                                    // 9.2G.
                                    text = $"{info5}:{load.ToString("0.0")}%".PadRight(strleng) +
                                              $"{info6}:{(load / 100f * ramSize).ToString("0.0")}G".PadRight(strleng) +
                                                  $"{info7}:{((1f - load / 100f) * ramSize).ToString("0.0")}G".PadRight(strleng);
                                }
                                la_memory1.Text = text;
                            }
                            else if (item.DataType == HardwareDataInfo.DataType.硬盘)
                            {
                                if (item.Size > 0)
                                {
                                    load = float.Parse(item[0]["load"].ToString());
                                    // Remaining capacity treats load as the used share of hddSize:
                                    // with 465.8 GiB and a load of 30 it shows 0.7 × 465.8 =
                                    // 326.0G.
                                    text = $"{info8}:{load.ToString("0.0")}%".PadRight(strleng) +
                                                 $"{info9}:{((1f - load / 100f) * hddSize).ToString("0.0")}G".PadRight(strleng);
                                }
                                else
                                {
                                    text = "";
                                }
                                la_harddisk1.Text = text;
                            }
                            else if (item.DataType == HardwareDataInfo.DataType.Fan)
                            {
                                float speed = 0;
                                if (item.Size > 0)
                                {
                                    foreach (var item2 in item)
                                    {
                                        // TryParse skips entries whose speed is not a number, so a
                                        // single bad entry does not throw into the catch below.
                                        if (float.TryParse(item2["speed"].ToString(), out float fanSpeed))
                                        {
                                            speed = Math.Max(fanSpeed, speed);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Only the reading labels are blanked here; the name labels keep what
                        // WriteHardwareData put there.
                        la_cpu1.Text = "";
                        la_board1.Text = "";
                        la_gpu1.Text = "";
                        la_harddisk1.Text = "";
                        la_memory1.Text = "";
                    }
                }
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// A null payload is passed on as an empty string, which fails JSON parsing in the writer
        /// and so clears that writer's labels; commands with any other number are ignored.
        /// </summary>
        private void CallBack_Recv(ICombination command)
        {
            if (command.Cmd == CommandNo.静态数据)
            {
                if (command.Data != null)
                {
                    WriteHardwareData(Encoding.UTF8.GetString(command.Data));
                }
                else
                {
                    WriteHardwareData("");
                }
            }
            else if (command.Cmd == CommandNo.运行数据)
            {
                if (command.Data != null)
                {
                    WriteHardwareRunData(Encoding.UTF8.GetString(command.Data));
                }
                else
                {
                    WriteHardwareRunData("");
                }
            }
        }

        /// <summary>
        /// Requests only the live readings; names and sizes change only when a reply with the other
        /// command number arrives.
        /// </summary>
        private void myButton1_Click(object sender, EventArgs e)
        {
            HardwareData.Instance.GetHardwareData((int)CommandNo.运行数据);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The timer is created with this container, so Dispose releases it along with the
        /// container.
        /// </summary>
        private IContainer components = null;
        private MyButton myButton1;
        private PictureBox pictureBox1;
        private Label la_cpu0;
        private Label la_cpu1;
        private Label la_memory0;
        private Label la_memory1;
        private Label la_gpu0;
        private Label la_gpu1;
        private Label la_board0;
        private Label la_board1;
        private Label la_harddisk0;
        private Label la_harddisk1;
        private Timer timer1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;

        /// <summary>
        /// Disposing the container first frees the timer; the base call then disposes the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the designer layout; the sample texts set here are replaced by Loadlanguage or
        /// cleared in the constructor, and the image and background come from project resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.pictureBox1 = new PictureBox();
            this.la_cpu0 = new Label();
            this.la_cpu1 = new Label();
            this.la_memory0 = new Label();
            this.la_memory1 = new Label();
            this.la_gpu0 = new Label();
            this.la_gpu1 = new Label();
            this.la_board0 = new Label();
            this.la_board1 = new Label();
            this.la_harddisk0 = new Label();
            this.la_harddisk1 = new Label();
            this.timer1 = new Timer(this.components);
            this.myButton1 = new MyButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.Image = Properties.Resources.硬件信息图标1;
            this.pictureBox1.Location = new Point(259, 86);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(95, 416);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // la_cpu0
            // 
            this.la_cpu0.BackColor = Color.Transparent;
            this.la_cpu0.Font = new Font("思源黑体", 10F);
            this.la_cpu0.ForeColor = Color.White;
            this.la_cpu0.Location = new Point(395, 83);
            this.la_cpu0.Name = "la_cpu0";
            this.la_cpu0.Size = new Size(500, 24);
            this.la_cpu0.TabIndex = 2;
            this.la_cpu0.Text = "英特尔  Core i7-8700K @ 3.70GHz 六核";
            this.la_cpu0.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // la_cpu1
            // 
            this.la_cpu1.BackColor = Color.Transparent;
            this.la_cpu1.Font = new Font("思源黑体 Light", 8.999999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.la_cpu1.ForeColor = Color.FromArgb(204, 204, 204);
            this.la_cpu1.Location = new Point(395, 114);
            this.la_cpu1.Name = "la_cpu1";
            this.la_cpu1.Size = new Size(500, 24);
            this.la_cpu1.TabIndex = 2;
            this.la_cpu1.Text = "处理器频率：2800MHz";
            this.la_cpu1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // la_memory0
            // 
            this.la_memory0.BackColor = Color.Transparent;
            this.la_memory0.Font = new Font("思源黑体", 10F);
            this.la_memory0.ForeColor = Color.White;
            this.la_memory0.Location = new Point(395, 183);
            this.la_memory0.Name = "la_memory0";
            this.la_memory0.Size = new Size(500, 24);
            this.la_memory0.TabIndex = 2;
            this.la_memory0.Text = "英特尔  Core i7-8700K @ 3.70GHz 六核";
            this.la_memory0.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // la_memory1
            // 
            this.la_memory1.BackColor = Color.Transparent;
            this.la_memory1.Font = new Font("思源黑体 Light", 8.999999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.la_memory1.ForeColor = Color.FromArgb(204, 204, 204);
            this.la_memory1.Location = new Point(395, 214);
            this.la_memory1.Name = "la_memory1";
            this.la_memory1.Size = new Size(500, 24);
            this.la_memory1.TabIndex = 2;
            this.la_memory1.Text = "处理器频率：2800MHz";
            this.la_memory1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // la_gpu0
            // 
            this.la_gpu0.BackColor = Color.Transparent;
            this.la_gpu0.Font = new Font("思源黑体", 10F);
            this.la_gpu0.ForeColor = Color.White;
            this.la_gpu0.Location = new Point(395, 284);
            this.la_gpu0.Name = "la_gpu0";
            this.la_gpu0.Size = new Size(500, 24);
            this.la_gpu0.TabIndex = 2;
            this.la_gpu0.Text = "英特尔  Core i7-8700K @ 3.70GHz 六核";
            this.la_gpu0.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // la_gpu1
            // 
            this.la_gpu1.BackColor = Color.Transparent;
            this.la_gpu1.Font = new Font("思源黑体 Light", 8.999999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.la_gpu1.ForeColor = Color.FromArgb(204, 204, 204);
            this.la_gpu1.Location = new Point(395, 315);
            this.la_gpu1.Name = "la_gpu1";
            this.la_gpu1.Size = new Size(500, 24);
            this.la_gpu1.TabIndex = 2;
            this.la_gpu1.Text = "处理器频率：2800MHz";
            this.la_gpu1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // la_board0
            // 
            this.la_board0.BackColor = Color.Transparent;
            this.la_board0.Font = new Font("思源黑体", 10F);
            this.la_board0.ForeColor = Color.White;
            this.la_board0.Location = new Point(395, 382);
            this.la_board0.Name = "la_board0";
            this.la_board0.Size = new Size(500, 24);
            this.la_board0.TabIndex = 2;
            this.la_board0.Text = "英特尔  Core i7-8700K @ 3.70GHz 六核";
            this.la_board0.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // la_board1
            // 
            this.la_board1.BackColor = Color.Transparent;
            this.la_board1.Font = new Font("思源黑体 Light", 8.999999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.la_board1.ForeColor = Color.FromArgb(204, 204, 204);
            this.la_board1.Location = new Point(395, 413);
            this.la_board1.Name = "la_board1";
            this.la_board1.Size = new Size(500, 24);
            this.la_board1.TabIndex = 2;
            this.la_board1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // la_harddisk0
            // 
            this.la_harddisk0.BackColor = Color.Transparent;
            this.la_harddisk0.Font = new Font("思源黑体", 10F);
            this.la_harddisk0.ForeColor = Color.White;
            this.la_harddisk0.Location = new Point(395, 481);
            this.la_harddisk0.Name = "la_harddisk0";
            this.la_harddisk0.Size = new Size(500, 24);
            this.la_harddisk0.TabIndex = 2;
            this.la_harddisk0.Text = "英特尔  Core i7-8700K @ 3.70GHz 六核";
            this.la_harddisk0.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // la_harddisk1
            // 
            this.la_harddisk1.BackColor = Color.Transparent;
            this.la_harddisk1.Font = new Font("思源黑体 Light", 8.999999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.la_harddisk1.ForeColor = Color.FromArgb(204, 204, 204);
            this.la_harddisk1.Location = new Point(395, 512);
            this.la_harddisk1.Name = "la_harddisk1";
            this.la_harddisk1.Size = new Size(500, 24);
            this.la_harddisk1.TabIndex = 2;
            this.la_harddisk1.Text = "处理器频率：2800MHz";
            this.la_harddisk1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // myButton1
            // 
            this.myButton1.BackColor = Color.Transparent;
            this.myButton1.Font = new Font("思源黑体", 12F);
            this.myButton1.ForeColor = Color.White;
            this.myButton1.IsRoundCorner = true;
            this.myButton1.Location = new Point(451, 598);
            this.myButton1.Name = "myButton1";
            this.myButton1.RoundRadius = 10;
            this.myButton1.Size = new Size(130, 32);
            this.myButton1.TabIndex = 0;
            this.myButton1.Text = "重新检测";
            this.myButton1.TextAlign = ContentAlignment.MiddleCenter;
            this.myButton1.Click += new EventHandler(this.myButton1_Click);
            // 
            // label1
            // 
            this.label1.BackColor = Color.Transparent;
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(281, 87);
            this.label1.Name = "label1";
            this.label1.Size = new Size(73, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = "处理器:";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.BackColor = Color.Transparent;
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(281, 186);
            this.label2.Name = "label2";
            this.label2.Size = new Size(73, 17);
            this.label2.TabIndex = 3;
            this.label2.Text = "内存:";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.BackColor = Color.Transparent;
            this.label3.ForeColor = Color.White;
            this.label3.Location = new Point(281, 287);
            this.label3.Name = "label3";
            this.label3.Size = new Size(73, 17);
            this.label3.TabIndex = 3;
            this.label3.Text = "显卡:";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.BackColor = Color.Transparent;
            this.label4.ForeColor = Color.White;
            this.label4.Location = new Point(281, 387);
            this.label4.Name = "label4";
            this.label4.Size = new Size(73, 17);
            this.label4.TabIndex = 3;
            this.label4.Text = "主板:";
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.BackColor = Color.Transparent;
            this.label5.ForeColor = Color.White;
            this.label5.Location = new Point(281, 485);
            this.label5.Name = "label5";
            this.label5.Size = new Size(73, 17);
            this.label5.TabIndex = 3;
            this.label5.Text = "主硬盘:";
            this.label5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // frmyjxx
            // 
            this.BackgroundImage = Properties.Resources.底色;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(1020, 700);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.la_harddisk1);
            this.Controls.Add(this.la_board1);
            this.Controls.Add(this.la_gpu1);
            this.Controls.Add(this.la_memory1);
            this.Controls.Add(this.la_cpu1);
            this.Controls.Add(this.la_harddisk0);
            this.Controls.Add(this.la_board0);
            this.Controls.Add(this.la_gpu0);
            this.Controls.Add(this.la_memory0);
            this.Controls.Add(this.la_cpu0);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.myButton1);
            this.DoubleBuffered = true;
            this.Font = new Font("思源黑体", 8.999999F);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "frmyjxx";
            this.Text = "frmyjxx";
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
