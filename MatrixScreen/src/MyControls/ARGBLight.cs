/*
 * Edits one lighting state: red, green and blue (0–255 each), brightness (0–100), speed, direction
 * and an effect mode. After changes it calls the owner's valueChanged delegate with the control.
 * Each number has a slider and a text box kept in step both ways. Slider handlers write the
 * matching property, whose setter copies the value into the text box, and each text box's
 * TextChanged handler pushes a differing typed value back to its slider. A palette click loads the
 * colour sliders from the clicked pixel, and SetSelectColor repaints the swatch. Choosing a mode
 * greys out the colour or speed controls that mode does not use.
 */
namespace MatrixScreen.MyControls
{
    using MatrixScreen.Class;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using CydaTro;

    /// <summary>
    /// The public properties below expose the current state, and SetInfo loads a stored state into
    /// the controls.
    /// </summary>
    public class ARGBLight : UserControl
    {
        /// <summary>
        /// Backing fields for the public properties. _lSpeed holds raw speed slider units (0 to 9
        /// with the designer's MaxValue), while _lLight and the colour fields hold the same units
        /// their sliders and text boxes show.
        /// </summary>
        private int _colorR;
        private int _colorG;
        private int _colorB;
        private int _lLight;
        private int _lSpeed;

        /// <summary>
        /// Called with this control after nearly every change. It is checked for null before each
        /// call, so nothing is reported until a handler is assigned. A single user action can raise
        /// it more than once.
        /// </summary>
        public Value_Changed valueChanged;
        public delegate void Value_Changed(ARGBLight ctl);

        private IContainer components;
        private PictureBox pic_nowColor;
        private LScrollBar lScrollBarB;
        private LScrollBar lScrollBarG;
        private LScrollBar lScrollBarR;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
        private Label label5;
        private Label label6;
        private Label label7;
        private MyRadioButton myRadioButton1;
        private MyRadioButton myRadioButton2;
        private Label label8;
        private MyCombox myCombox1;
        private PictureBox picColorSelect;
        private LScrollBar lScrollBarSpeed;
        private LScrollBar lScrollBarLight;
        private MyColorText labelSpeed;
        private MyColorText labelLight;
        private MyColorText labelR;
        private MyColorText labelG;
        private MyColorText labelB;

        /// <summary>
        /// Semi-transparent white used only for the swatch outline in SetSelectColor.
        /// </summary>
        private Color bgColr = Color.FromArgb(100, 0xff, 0xff, 0xff);//背景色
        /// <summary>
        /// Colour for enabled sliders. It equals the designer's LfgColor and LSliderColor, so
        /// re-enabling a slider restores its original look.
        /// </summary>
        private Color activeColor = Color.FromArgb(216, 0x43, 0x58);
        /// <summary>
        /// Colour for disabled sliders. It equals the designer's LbgColor, so a disabled slider's
        /// track and thumb blend into its background.
        /// </summary>
        private Color inactiveColor = Color.FromArgb(0xa9, 0xaf, 0xc0);

        /// <summary>
        /// The order of steps matters: controls must exist before Loadlanguage reads their default
        /// texts, and the mode list is filled only after LedMode names have been reloaded.
        /// </summary>
        public ARGBLight()
        {
            this.InitializeComponent();
            this.Loadlanguage();
            this.DoubleBuffered = true;
            // Replaces the background image that InitializeComponent set from the form's
            // resources.
            this.BackgroundImage = Properties.Resources.bg_ctl;
            myRadioButton1.CheckedChanged += myRadioButton_Changed;
            myRadioButton2.CheckedChanged += myRadioButton_Changed;


            // The chained assignment runs the property setter first, which fills the text box,
            // then moves the slider. valueChanged is still null inside the constructor, so these
            // defaults are never reported.
            lScrollBarR.Value = colorR = 150;
            lScrollBarG.Value = colorG = 0;
            lScrollBarB.Value = colorB = 255;
            lScrollBarSpeed.Value = lSpeed = 6;
            lScrollBarLight.Value = lLight = 50;

            // Handlers are attached only after the default slider values are in place, so those
            // defaults do not pass through them.
            lScrollBarB.ValueChanger += lScrollBarB_ValueChanger;
            lScrollBarG.ValueChanger += lScrollBarG_ValueChanger;
            lScrollBarR.ValueChanger += lScrollBarR_ValueChanger;
            lScrollBarLight.ValueChanger += lScrollBarLight_ValueChanger;
            lScrollBarSpeed.ValueChanger += lScrollBarSpeed_ValueChanger;
            picColorSelect.Click += picColorSelect_Click;
            myCombox1.SelectedIndexChanged += myCombox_SelectChanged;

            //这里设置GUI界面的值，这个必须在注册所有事件之后
            labelSpeed.Text = (lScrollBarSpeed.Value / lScrollBarSpeed.MaxValue * 100).ToString("0");
            // The sliders were given their values before their ValueChanger handlers were
            // attached, so those handlers never copied them into the text boxes; this block does
            // it directly.
            labelLight.Text = ((int)lScrollBarLight.Value).ToString();
            labelR.Text = ((int)lScrollBarR.Value).ToString();
            labelG.Text = ((int)lScrollBarG.Value).ToString();
            labelB.Text = ((int)lScrollBarB.Value).ToString();

            // Speed is shown as a percentage, while the slider runs from 0 to 9. A text that
            // cannot be parsed throws, and the empty catch leaves the slider unchanged.
            labelSpeed.TextChanged += (sender, e1) =>
            {
                try
                {
                    var txt = sender as MyColorText;
                    if (txt != null)
                    {
                        var ctl = lScrollBarSpeed;
                        // Converts the slider position to a whole percentage rounded as the lSpeed
                        // setter shows it, e.g. Value 6 of MaxValue 9 gives 67.
                        var value = (int)Math.Round(lScrollBarSpeed.Value / lScrollBarSpeed.MaxValue * 100, MidpointRounding.AwayFromZero);
                        var valueText = int.Parse(txt.Text);
                        // Text set by the lSpeed setter normally matches the slider already, so
                        // this guard stops it from being written back and starting a loop.
                        if (value != valueText)
                        {
                            // 0.09 is 9 / 100 and ties this conversion to the speed slider's
                            // MaxValue of 9. For example, typing 50 sets the slider to 4.5.
                            ctl.Value = valueText * 0.09f;
                        }
                    }
                }
                catch {; }
            };

            // Brightness text and slider share the range 0 to 100, so the typed number is copied
            // to the slider unchanged. The inequality check stops values that came from the slider
            // from being written back.
            labelLight.TextChanged += (sender, e1) =>
            {
                try
                {
                    var txt = sender as MyColorText;
                    if (txt != null)
                    {
                        var ctl = lScrollBarLight;
                        var value = (int)ctl.Value;
                        var valueText = int.Parse(txt.Text);
                        if (value != valueText)
                        {
                            ctl.Value = valueText;
                        }
                    }
                }
                catch {; }
            };

            // Same pattern as brightness for the red channel. Both the text box and the slider run
            // from 0 to 255.
            labelR.TextChanged += (sender, e1) =>
            {
                try
                {
                    var txt = sender as MyColorText;
                    if (txt != null)
                    {
                        var ctl = lScrollBarR;
                        var value = (int)ctl.Value;
                        var valueText = int.Parse(txt.Text);
                        if (value != valueText)
                        {
                            ctl.Value = valueText;
                        }
                    }
                }
                catch {; }
            };

            // Green channel; same two-way sync as red.
            labelG.TextChanged += (sender, e1) =>
            {
                try
                {

                    var txt = sender as MyColorText;
                    if (txt != null)
                    {
                        var ctl = lScrollBarG;
                        var value = (int)ctl.Value;
                        var valueText = int.Parse(txt.Text);
                        if (value != valueText)
                        {
                            ctl.Value = valueText;
                        }
                    }
                }
                catch {; }
            };

            // Blue channel; same two-way sync as red.
            labelB.TextChanged += (sender, e1) =>
            {
                try
                {
                    var txt = sender as MyColorText;
                    if (txt != null)
                    {
                        var ctl = lScrollBarB;
                        var value = (int)ctl.Value;
                        var valueText = int.Parse(txt.Text);
                        if (value != valueText)
                        {
                            ctl.Value = valueText;
                        }
                    }
                }
                catch {; }
            };

            // Paints the swatch once so it shows the starting colour before any slider moves.
            SetSelectColor();

            // The combo holds LedMode objects and displays them through ToString. The ledMode
            // getter and setter depend on these objects being the items. No mode is selected here,
            // so the colour and speed controls keep their enabled designer state.
            this.myCombox1.Items.Clear();
            foreach (LedMode lm in LedMode.ledModes)
            {
                this.myCombox1.Items.Add(lm);
            }
            // Checks the first radio button. Its CheckedChanged handler is already attached and
            // clears the other one.
            this.orientation = 0;
        }


        /// <summary>
        /// A null product is ignored, and any exception is swallowed, which can leave the state
        /// partly applied. Colour and speed go through the sliders. Speed and brightness are written
        /// to the properties: brightness reaches its slider through the text box handler, and the
        /// speed text box is computed from the speed slider's position. Each setter may notify
        /// the owner, so one call can raise valueChanged several times.
        /// </summary>
        public void SetInfo(ProductInfo product)
        {
            try
            {
                if (product != null)
                {
                    lScrollBarR.Value = product.R1;
                    lScrollBarG.Value = product.G1;
                    lScrollBarB.Value = product.B1;
                    lScrollBarSpeed.Value = product.Speed;
                    lSpeed = product.Speed;
                    lLight = product.Light;
                    orientation = product.Orientation;
                    ledMode = product.Mode;

                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 方向
        /// </summary>
        public int orientation
        {
            // 0 means the first radio button is checked. Every other state, including neither
            // being checked, reads as 1.
            get
            {
                if (myRadioButton1.Checked)
                {
                    return 0; //正序
                }
                return 1;  //逆序
            }
            // Only 0 selects the first button; any other value, such as 5, selects the second.
            set
            {
                if (value == 0)
                {
                    myRadioButton1.Checked = true;
                }
                else
                {
                    myRadioButton2.Checked = true;
                }
            }
        }

        /// <summary>
        /// 灯光模式
        /// </summary>
        public int ledMode
        {
            // Returns the selected LedMode's index. With no selection, or an item of another type,
            // it returns 8, which myCombox_SelectChanged treats as a mode that disables both the
            // colour and speed controls.
            get
            {
                if (this.myCombox1.SelectedItem == null) return 8;

                LedMode lm = this.myCombox1.SelectedItem as LedMode;
                if (lm == null) return 8;

                return lm.index;
            }
            // Linear search by index rather than by reference, so it still works after
            // LedMode.Loadlanguage has built new objects. An index with no matching item leaves
            // the selection unchanged.
            set
            {
                foreach (LedMode lm in myCombox1.Items)
                {
                    if (lm.index == value)
                    {
                        myCombox1.SelectedItem = lm;
                        break;
                    }
                }
            }
        }

        public int colorR
        {
            get
            {
                return this._colorR;
            }
            // No range check is made here. The text box mirrors the value, and its TextChanged
            // handler sees it already equals the slider and stops.
            set
            {
                this._colorR = value;
                this.labelR.Text = this._colorR.ToString();
                if (valueChanged != null)
                {
                    valueChanged(this);
                }
            }
        }

        public int colorG
        {
            get
            {
                return this._colorG;
            }
            set
            {
                this._colorG = value;
                this.labelG.Text = this._colorG.ToString();
                if (valueChanged != null)
                {
                    valueChanged(this);
                }
            }
        }

        public int colorB
        {
            get
            {
                return this._colorB;
            }
            set
            {
                this._colorB = value;
                this.labelB.Text = this._colorB.ToString();
                if (valueChanged != null)
                {
                    valueChanged(this);
                }
            }
        }

        public int lLight
        {
            get
            {
                return this._lLight;
            }
            set
            {
                this._lLight = value;
                this.labelLight.Text = this._lLight.ToString();
                if (valueChanged != null)
                {
                    valueChanged(this);
                }
            }
        }

        public int lSpeed
        {
            get
            {
                return this._lSpeed;
            }
            set
            {
                this._lSpeed = value;
                // The text box shows the slider position as a rounded percentage, not the stored
                // value. For example, slider 6 of 9 gives 66.67, shown as "67".
                this.labelSpeed.Text = (lScrollBarSpeed.Value / lScrollBarSpeed.MaxValue * 100).ToString("0");
                if (valueChanged != null)
                {
                    valueChanged(this);
                }
            }
        }

        private void lScrollBarR_ValueChanger(object sender, EventArgs e)
        {
            colorR = (int)lScrollBarR.Value;
            SetSelectColor();
        }

        private void lScrollBarG_ValueChanger(object sender, EventArgs e)
        {
            colorG = (int)lScrollBarG.Value;
            SetSelectColor();
        }

        private void lScrollBarB_ValueChanger(object sender, EventArgs e)
        {
            colorB = (int)lScrollBarB.Value;
            SetSelectColor();
        }

        private void lScrollBarLight_ValueChanger(object sender, EventArgs e)
        {
            lLight = (int)lScrollBarLight.Value;
            SetSelectColor();
        }

        private void lScrollBarSpeed_ValueChanger(object sender, EventArgs e)
        {
            // The cast truncates fractional positions from typed percentages. For example, 4.5 is
            // stored as 4.
            lSpeed = (int)(lScrollBarSpeed.Value);

            SetSelectColor();
        }

        private void picColorSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // The colour sliders are disabled for modes that ignore a custom colour, and
                // clicks on the palette are then ignored.
                if (!lScrollBarR.Enabled) return;

                //获取当前坐标
                Point p = this.picColorSelect.PointToClient(MousePosition);
                // Client coordinates are used directly as bitmap pixel coordinates. A point
                // outside the bitmap makes GetPixel throw, which the catch below swallows.
                Color cur = ((Bitmap)picColorSelect.Image).GetPixel(p.X, p.Y);
                // Fully transparent pixels lie outside the palette artwork, so clicks on them
                // change nothing.
                if (cur.A == 0) return;

                lScrollBarR.Value = cur.R;
                lScrollBarG.Value = cur.G;
                lScrollBarB.Value = cur.B;
                if (valueChanged != null)
                {
                    valueChanged(this);
                }
            }
            catch { }
        }

        /// <summary>
        /// Keeps the two buttons mutually exclusive by hand. Unchecking the other button raises
        /// this handler again, which returns early because that button is not checked, so each
        /// selection notifies the owner once. A sender of another type throws, and the catch
        /// swallows it.
        /// </summary>
        private void myRadioButton_Changed(object sender, EventArgs e)
        {
            try
            {
                var ctl = sender as MyRadioButton;
                if (!ctl.Checked) return;

                if (ctl == this.myRadioButton1)
                {
                    this.myRadioButton2.Checked = false;
                }
                else if (ctl == this.myRadioButton2)
                {
                    this.myRadioButton1.Checked = false;
                }
                if (this.valueChanged != null)
                {
                    this.valueChanged(this);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Modes 1, 6, 7 and 8 to 14 use no custom colour, so the colour sliders and text boxes are
        /// disabled and greyed. All other modes enable them.
        /// </summary>
        private void myCombox_SelectChanged(object sender, EventArgs e)
        {
            try
            {
                int curMode = this.ledMode;
                Console.WriteLine("当前选择模式:" + curMode);
                switch (curMode)
                {
                    case 1:    // ledModes[1]="七彩渐变";
                    case 6:    // ledModes[6]="七彩呼吸模式";
                    case 7:    // ledModes[7]="彩虹模式";
                    case int n when (n >= 8 && n < 15):  //  ledModes[8..14]="指定颜色";
                        this.lScrollBarR.Enabled = false;
                        this.lScrollBarG.Enabled = false;
                        this.lScrollBarB.Enabled = false;
                        this.lScrollBarR.LSliderColor = lScrollBarR.LfgColor = inactiveColor;
                        this.lScrollBarG.LSliderColor = lScrollBarG.LfgColor = inactiveColor;
                        this.lScrollBarB.LSliderColor = lScrollBarB.LfgColor = inactiveColor;
                        this.labelR.Enabled = false;
                        this.labelG.Enabled = false;
                        this.labelB.Enabled = false;
                        break;
                    default:
                        this.lScrollBarR.Enabled = true;
                        this.lScrollBarG.Enabled = true;
                        this.lScrollBarB.Enabled = true;
                        this.lScrollBarR.LSliderColor = lScrollBarR.LfgColor = activeColor;
                        this.lScrollBarG.LSliderColor = lScrollBarG.LfgColor = activeColor;
                        this.lScrollBarB.LSliderColor = lScrollBarB.LfgColor = activeColor;
                        this.labelR.Enabled = true;
                        this.labelG.Enabled = true;
                        this.labelB.Enabled = true;
                        break;
                }


                // Speed is disabled for every mode from 8 up, including 15. So mode 15 keeps the
                // colour controls enabled but disables speed, while mode 7 disables the colour
                // controls but keeps speed.
                if (curMode >= 8)
                {
                    this.lScrollBarSpeed.Enabled = false;
                    this.labelSpeed.Enabled = false;
                    this.lScrollBarSpeed.LSliderColor = lScrollBarSpeed.LfgColor = inactiveColor;
                }
                else
                {
                    this.lScrollBarSpeed.Enabled = true;
                    this.labelSpeed.Enabled = true;
                    this.lScrollBarSpeed.LSliderColor = lScrollBarSpeed.LfgColor = activeColor;
                }

                if (this.valueChanged != null)
                {
                    this.valueChanged(this);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Draws the current red, green and blue values as a rounded rectangle, without brightness
        /// applied. Failures are swallowed, for example a zero-size picture box makes the Bitmap
        /// constructor throw.
        /// </summary>
        private void SetSelectColor(float radius = 1)
        {
            try
            {
                Color fillColor = Color.FromArgb(colorR, colorG, colorB);
                Bitmap swatch = new Bitmap(pic_nowColor.Width, pic_nowColor.Height);
                RectangleF rect = new RectangleF(0, 0, swatch.Width, swatch.Height);
                Pen pen = new Pen(bgColr);
                float xRadius = radius;
                float yRadius = radius;

                using (Graphics g = Graphics.FromImage(swatch))
                {
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.Clear(Color.Transparent);
                    GraphicsPath gp = new GraphicsPath();
                    // The minus 1 keeps the right and bottom edges inside the bitmap so the
                    // outline is not clipped. For the 19×20 swatch with radius 1, x is {1, 17, 18}
                    // and y is {1, 18, 19}.
                    float[] x = new float[] { rect.X + xRadius, rect.X + rect.Width - 1 - xRadius, rect.X + rect.Width - 1 };
                    float[] y = new float[] { rect.Y + yRadius, rect.Y + rect.Height - 1 - yRadius, rect.Y + rect.Height - 1 };

                    // Traces the outline clockwise from the left edge: each straight side is
                    // followed by a quarter arc, starting at 180 degrees for the top-left corner.
                    gp.AddLine(rect.X, y[1], rect.X, y[0]);
                    gp.AddArc(rect.X, rect.Y, 2 * xRadius, 2 * yRadius, 180, 90);
                    gp.AddLine(x[0], rect.Y, x[1], rect.Y);
                    gp.AddArc(x[1] - xRadius, rect.Y, 2 * xRadius, 2 * yRadius, 270, 90);
                    gp.AddLine(x[2], y[0], x[2], y[1]);
                    gp.AddArc(x[1] - xRadius, y[1] - yRadius, 2 * xRadius, 2 * yRadius, 0, 90);
                    gp.AddLine(x[1], y[2], x[0], y[2]);
                    gp.AddArc(rect.X, y[1] - yRadius, 2 * xRadius, 2 * yRadius, 90, 90);
                    using (SolidBrush brush = new SolidBrush(fillColor))
                    {
                        g.FillPath(brush, gp);
                    }
                    g.DrawPath(pen, gp);
                    g.Save();
                    gp.Dispose();
                }
                pen.Dispose();
                // Disposes the previous swatch before replacing it, so repeated redraws do not
                // keep old bitmaps alive.
                if (pic_nowColor.Image != null) pic_nowColor.Image.Dispose();
                pic_nowColor.Image = swatch;


            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Reads texts from the "ArgbLight" section of the language file. The current designer text
        /// is the fallback for a missing key, so InitializeComponent must run first.
        /// </summary>
        public void Loadlanguage()
        {
            var path = Program.languagePath;
            // Rebuilds the mode names before the constructor fills the combo, so the list shows
            // the loaded texts; a filled list is refilled with them, keeping its selection.
            LedMode.Loadlanguage();
            int mode = myCombox1.SelectedIndex;
            myCombox1.Items.Clear();
            myCombox1.Items.AddRange(LedMode.ledModes);
            myCombox1.SelectedIndex = mode;
            label8.Text = ReadWriteINI.ReadIniData("ArgbLight", "label8", label8.Text, path); //灯光模式
            label5.Text = ReadWriteINI.ReadIniData("ArgbLight", "label5", label5.Text, path); //亮度
            label1.Text = ReadWriteINI.ReadIniData("ArgbLight", "label1", label1.Text, path); //速度
            myRadioButton1.tText = ReadWriteINI.ReadIniData("ArgbLight", "myRadioButton1", myRadioButton1.tText, path);  //正向
            myRadioButton2.tText = ReadWriteINI.ReadIniData("ArgbLight", "myRadioButton2", myRadioButton2.tText, path); //逆向
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the slider ranges that the code above depends on: 0–255 for red, green and blue,
        /// 0–100 for brightness, and 0–9 for speed. The matching text boxes are capped at 255 and
        /// 100.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ARGBLight));
            this.pic_nowColor = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.picColorSelect = new System.Windows.Forms.PictureBox();
            this.labelB = new MyColorText();
            this.labelG = new MyColorText();
            this.labelR = new MyColorText();
            this.labelLight = new MyColorText();
            this.labelSpeed = new MyColorText();
            this.myCombox1 = new MyCombox();
            this.myRadioButton2 = new MyRadioButton();
            this.myRadioButton1 = new MyRadioButton();
            this.lScrollBarB = new LScrollBar();
            this.lScrollBarG = new LScrollBar();
            this.lScrollBarSpeed = new LScrollBar();
            this.lScrollBarLight = new LScrollBar();
            this.lScrollBarR = new LScrollBar();
            ((System.ComponentModel.ISupportInitialize)(this.pic_nowColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picColorSelect)).BeginInit();
            this.SuspendLayout();
            // 
            // pic_nowColor
            // 
            this.pic_nowColor.Location = new System.Drawing.Point(11, 10);
            this.pic_nowColor.Name = "pic_nowColor";
            this.pic_nowColor.Size = new System.Drawing.Size(19, 20);
            this.pic_nowColor.TabIndex = 0;
            this.pic_nowColor.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(258, 197);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 17);
            this.label4.TabIndex = 5;
            this.label4.Text = "B";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(258, 171);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(16, 17);
            this.label3.TabIndex = 6;
            this.label3.Text = "G";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(258, 144);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 17);
            this.label2.TabIndex = 7;
            this.label2.Text = "R";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(231, 87);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 17);
            this.label1.TabIndex = 7;
            this.label1.Text = "速度";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(228, 115);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 17);
            this.label5.TabIndex = 7;
            this.label5.Text = "亮度";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("思源黑体", 7F);
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(594, 119);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(16, 14);
            this.label6.TabIndex = 12;
            this.label6.Text = "%";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("思源黑体", 7F);
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(593, 92);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(16, 14);
            this.label7.TabIndex = 12;
            this.label7.Text = "%";
            // 
            // label8
            // 
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(389, 35);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(94, 17);
            this.label8.TabIndex = 7;
            this.label8.Text = "灯光模式";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // picColorSelect
            // 
            this.picColorSelect.Image = global::MatrixScreen.Properties.Resources.colorSelect;
            this.picColorSelect.Location = new System.Drawing.Point(27, 29);
            this.picColorSelect.Name = "picColorSelect";
            this.picColorSelect.Size = new System.Drawing.Size(195, 195);
            this.picColorSelect.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picColorSelect.TabIndex = 15;
            this.picColorSelect.TabStop = false;
            // 
            // labelB
            // 
            this.labelB.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(66)))), ((int)(((byte)(69)))));
            this.labelB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.999999F);
            this.labelB.Location = new System.Drawing.Point(550, 197);
            this.labelB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelB.MaxValue = 255;
            this.labelB.MinValue = 0;
            this.labelB.Name = "labelB";
            this.labelB.Size = new System.Drawing.Size(40, 20);
            this.labelB.TabIndex = 16;
            // 
            // labelG
            // 
            this.labelG.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(66)))), ((int)(((byte)(69)))));
            this.labelG.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.999999F);
            this.labelG.Location = new System.Drawing.Point(550, 169);
            this.labelG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelG.MaxValue = 255;
            this.labelG.MinValue = 0;
            this.labelG.Name = "labelG";
            this.labelG.Size = new System.Drawing.Size(40, 20);
            this.labelG.TabIndex = 16;
            // 
            // labelR
            // 
            this.labelR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(66)))), ((int)(((byte)(69)))));
            this.labelR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.999999F);
            this.labelR.Location = new System.Drawing.Point(550, 142);
            this.labelR.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelR.MaxValue = 255;
            this.labelR.MinValue = 0;
            this.labelR.Name = "labelR";
            this.labelR.Size = new System.Drawing.Size(40, 20);
            this.labelR.TabIndex = 16;
            // 
            // labelLight
            // 
            this.labelLight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(66)))), ((int)(((byte)(69)))));
            this.labelLight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.999999F);
            this.labelLight.Location = new System.Drawing.Point(550, 113);
            this.labelLight.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelLight.MaxValue = 100;
            this.labelLight.MinValue = 0;
            this.labelLight.Name = "labelLight";
            this.labelLight.Size = new System.Drawing.Size(40, 20);
            this.labelLight.TabIndex = 16;
            // 
            // labelSpeed
            // 
            this.labelSpeed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(66)))), ((int)(((byte)(69)))));
            this.labelSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.999999F);
            this.labelSpeed.Location = new System.Drawing.Point(550, 86);
            this.labelSpeed.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelSpeed.MaxValue = 100;
            this.labelSpeed.MinValue = 0;
            this.labelSpeed.Name = "labelSpeed";
            this.labelSpeed.Size = new System.Drawing.Size(40, 20);
            this.labelSpeed.TabIndex = 16;
            // 
            // myCombox1
            // 
            this.myCombox1.ComBoxBackColor = System.Drawing.SystemColors.Window;
            this.myCombox1.ComBoxForeColor = System.Drawing.SystemColors.WindowText;
            this.myCombox1.DropDownWidth = 120;
            this.myCombox1.Font = new System.Drawing.Font("思源黑体", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.myCombox1.ForeColor = System.Drawing.Color.White;
            this.myCombox1.Location = new System.Drawing.Point(489, 29);
            this.myCombox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.myCombox1.Name = "myCombox1";
            this.myCombox1.SelectedIndex = -1;
            this.myCombox1.SelectedItem = null;
            this.myCombox1.Size = new System.Drawing.Size(120, 32);
            this.myCombox1.TabIndex = 14;
            this.myCombox1.Text = "  ";
            this.myCombox1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myRadioButton2
            // 
            this.myRadioButton2.Checked = false;
            this.myRadioButton2.ForeColor = System.Drawing.Color.White;
            this.myRadioButton2.IcoHeight = 20;
            this.myRadioButton2.Location = new System.Drawing.Point(313, 28);
            this.myRadioButton2.Name = "myRadioButton2";
            this.myRadioButton2.Size = new System.Drawing.Size(78, 32);
            this.myRadioButton2.TabIndex = 13;
            this.myRadioButton2.tText = "逆向";
            // 
            // myRadioButton1
            // 
            this.myRadioButton1.Checked = false;
            this.myRadioButton1.ForeColor = System.Drawing.Color.White;
            this.myRadioButton1.IcoHeight = 20;
            this.myRadioButton1.Location = new System.Drawing.Point(224, 29);
            this.myRadioButton1.Name = "myRadioButton1";
            this.myRadioButton1.Size = new System.Drawing.Size(78, 32);
            this.myRadioButton1.TabIndex = 13;
            this.myRadioButton1.tText = "正向";
            // 
            // lScrollBarB
            // 
            this.lScrollBarB.BackColor = System.Drawing.Color.Transparent;
            this.lScrollBarB.IsEdit = true;
            this.lScrollBarB.LbgColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(175)))), ((int)(((byte)(192)))));
            this.lScrollBarB.LfgColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBarB.Location = new System.Drawing.Point(290, 200);
            this.lScrollBarB.LSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBarB.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.lScrollBarB.MaxValue = 255F;
            this.lScrollBarB.Name = "lScrollBarB";
            this.lScrollBarB.Orientation = LScrollBar.OrientationScrollBar.Horizontal;
            this.lScrollBarB.Size = new System.Drawing.Size(235, 14);
            this.lScrollBarB.TabIndex = 2;
            this.lScrollBarB.Value = 50F;
            // 
            // lScrollBarG
            // 
            this.lScrollBarG.BackColor = System.Drawing.Color.Transparent;
            this.lScrollBarG.IsEdit = true;
            this.lScrollBarG.LbgColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(175)))), ((int)(((byte)(192)))));
            this.lScrollBarG.LfgColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBarG.Location = new System.Drawing.Point(290, 173);
            this.lScrollBarG.LSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBarG.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.lScrollBarG.MaxValue = 255F;
            this.lScrollBarG.Name = "lScrollBarG";
            this.lScrollBarG.Orientation = LScrollBar.OrientationScrollBar.Horizontal;
            this.lScrollBarG.Size = new System.Drawing.Size(235, 14);
            this.lScrollBarG.TabIndex = 3;
            this.lScrollBarG.Value = 50F;
            // 
            // lScrollBarSpeed
            // 
            this.lScrollBarSpeed.BackColor = System.Drawing.Color.Transparent;
            this.lScrollBarSpeed.IsEdit = true;
            this.lScrollBarSpeed.LbgColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(175)))), ((int)(((byte)(192)))));
            this.lScrollBarSpeed.LfgColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBarSpeed.Location = new System.Drawing.Point(292, 89);
            this.lScrollBarSpeed.LSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBarSpeed.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lScrollBarSpeed.MaxValue = 9F;
            this.lScrollBarSpeed.Name = "lScrollBarSpeed";
            this.lScrollBarSpeed.Orientation = LScrollBar.OrientationScrollBar.Horizontal;
            this.lScrollBarSpeed.Size = new System.Drawing.Size(235, 14);
            this.lScrollBarSpeed.TabIndex = 4;
            this.lScrollBarSpeed.Value = 9F;
            // 
            // lScrollBarLight
            // 
            this.lScrollBarLight.BackColor = System.Drawing.Color.Transparent;
            this.lScrollBarLight.IsEdit = true;
            this.lScrollBarLight.LbgColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(175)))), ((int)(((byte)(192)))));
            this.lScrollBarLight.LfgColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBarLight.Location = new System.Drawing.Point(292, 117);
            this.lScrollBarLight.LSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBarLight.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lScrollBarLight.MaxValue = 100F;
            this.lScrollBarLight.Name = "lScrollBarLight";
            this.lScrollBarLight.Orientation = LScrollBar.OrientationScrollBar.Horizontal;
            this.lScrollBarLight.Size = new System.Drawing.Size(235, 14);
            this.lScrollBarLight.TabIndex = 4;
            this.lScrollBarLight.Value = 50F;
            // 
            // lScrollBarR
            // 
            this.lScrollBarR.BackColor = System.Drawing.Color.Transparent;
            this.lScrollBarR.IsEdit = true;
            this.lScrollBarR.LbgColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(175)))), ((int)(((byte)(192)))));
            this.lScrollBarR.LfgColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBarR.Location = new System.Drawing.Point(292, 145);
            this.lScrollBarR.LSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBarR.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lScrollBarR.MaxValue = 255F;
            this.lScrollBarR.Name = "lScrollBarR";
            this.lScrollBarR.Orientation = LScrollBar.OrientationScrollBar.Horizontal;
            this.lScrollBarR.Size = new System.Drawing.Size(235, 14);
            this.lScrollBarR.TabIndex = 4;
            this.lScrollBarR.Value = 50F;
            // 
            // ARGBLight
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.labelB);
            this.Controls.Add(this.labelG);
            this.Controls.Add(this.labelR);
            this.Controls.Add(this.labelLight);
            this.Controls.Add(this.labelSpeed);
            this.Controls.Add(this.pic_nowColor);
            this.Controls.Add(this.picColorSelect);
            this.Controls.Add(this.myCombox1);
            this.Controls.Add(this.myRadioButton2);
            this.Controls.Add(this.myRadioButton1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lScrollBarB);
            this.Controls.Add(this.lScrollBarG);
            this.Controls.Add(this.lScrollBarSpeed);
            this.Controls.Add(this.lScrollBarLight);
            this.Controls.Add(this.lScrollBarR);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("思源黑体", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ARGBLight";
            this.Size = new System.Drawing.Size(639, 256);
            ((System.ComponentModel.ISupportInitialize)(this.pic_nowColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picColorSelect)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// One effect mode. index is its position in ComboxTexts, and name is its label as
        /// displayed by the combo.
        /// </summary>
        private class LedMode
        {
            /// <summary>
            /// Built on first use by the ledModes getter, or rebuilt by Loadlanguage.
            /// </summary>
            private static LedMode[] _ledModes = null;
            /// <summary>
            /// Default names. Their order fixes the mode numbers used by the ledMode property and
            /// the switch in myCombox_SelectChanged.
            /// </summary>
            private static string[] ComboxTexts = new string[]{    //ledMode
                "呼吸模式",     //ledmode=0
                "七彩渐变" ,    //ledmode=1
                "闪烁模式" ,    //ledmode=2
                "渐变模式" ,    //ledmode=3
                "星光模式" ,    //ledmode=4
                "水波模式" ,    //ledmode=5
                "七彩呼吸模式" , //ledmode=6
                "彩虹模式"  ,    //ledmode=7
                "红色常亮" ,    //ledmode=8
                "绿色常亮" ,    //ledmode=9
                "蓝色常亮" ,    //ledmode=10
                "黄色常亮" ,    //ledmode=11
                "青色常亮" ,    //ledmode=12
                "紫色常亮",     //ledmode=13
                "白色常亮" ,     //ledmode=14
                "纯色模式"  ,     //ledmode=15
            };

            public int index;
            public string name;
            public override string ToString()
            {
                return name;
            }

            public static LedMode[] ledModes
            {
                get
                {
                    if (_ledModes == null)
                    {
                        Loadlanguage();
                    }
                    return _ledModes;
                }
            }

            /// <summary>
            /// Always builds a new array of new objects. Each name is read from key "Mode" plus the
            /// index, for example "Mode3", with the built-in text as the fallback.
            /// </summary>
            public static void Loadlanguage()
            {
                try
                {
                    _ledModes = new LedMode[ComboxTexts.Length];
                    for (int i = 0; i < ComboxTexts.Length; i++)
                    {
                        var temp = ReadWriteINI.ReadIniData("ArgbLight", string.Format("Mode{0}", i), ComboxTexts[i], Program.languagePath);
                        _ledModes[i] = new LedMode { index = i, name = temp };
                    }
                }
                catch
                {
                }
            }
        }

        
    }
}
