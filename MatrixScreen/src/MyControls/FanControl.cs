/*
 * Lets the user pick one of three fan modes with radio buttons and shows the matching fan curve as
 * two points on a graph. In the first two modes, the curve is a flat line from temperature 0 to
 * 100 at the value of that mode's slider. In custom mode, the graph itself becomes editable.
 * Outside code loads a product with SetInfo, reads the result back through FanMode and the point
 * properties, and listens on valueChanged. The isSync flag is the shared gate: while it is false,
 * programmatic changes to buttons and points don't raise valueChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MatrixScreen.Properties;
using CydaTro;

namespace MatrixScreen.MyControls
{
    /// <summary>
    /// 修改风扇配置窗口
    /// </summary>
    public class FanControl : UserControl
    {
        /// <summary>
        /// Replaces the three button captions, and the graph's labels, from the language INI file.
        /// The class name is the section, each control's name is the key, and the current designer
        /// caption is passed as the third argument. It must run after InitializeComponent has
        /// created the buttons.
        /// </summary>
        public void Loadlanguage()
        {
            string path = Program.languagePath;
            myGraph1.Loadlanguage();
            this.myRadioButton1.tText = ReadWriteINI.ReadIniData(this.GetType().Name, "myRadioButton1", myRadioButton1.tText, path);
            this.myRadioButton2.tText = ReadWriteINI.ReadIniData(this.GetType().Name, "myRadioButton2", myRadioButton2.tText, path);
            this.myRadioButton3.tText = ReadWriteINI.ReadIniData(this.GetType().Name, "myRadioButton3", myRadioButton3.tText, path);
        }
        /// <summary>
        /// Highlight colour for the slider of the active mode. inactiveColor is the muted grey used for
        /// the other sliders, and it matches the track background set in the designer.
        /// </summary>
        private Color activeColor = Color.FromArgb(216, 67, 88);
        private Color inactiveColor = Color.FromArgb(169, 175, 192);
        /// <summary>
        /// 0 静音模式 1 游戏模式 2 自定义
        /// </summary>
        public int FanMode
        {
            get
            {
                // Buttons are tested in order, so when neither of the first two is checked the
                // mode reads as 2 (custom).
                if (myRadioButton1.Checked) return 0;
                else if (myRadioButton2.Checked) return 1;
                else return 2;
            }
            set
            {
                // Any value other than 0 or 1 selects custom, so 5 becomes mode 2. Checking a
                // button runs myRadioButton_CheckedChanged, which unchecks the other two and
                // redraws the curve.
                if (value == 0)
                {
                    myRadioButton1.Checked = true;
                }
                else if (value == 1)
                {
                    myRadioButton2.Checked = true;
                }
                else
                {
                    myRadioButton3.Checked = true;
                }
                
            }
        }
        
        /// <summary>
        /// 曲线1温度
        /// </summary>
        public float Temperature0 
        {
            get {
                // Point 0 is the low end of the curve; x is its temperature and y its fan speed.
                float x, y;
                myGraph1.GetPoint(0, out x, out y);
                return x;
            }
            set {
                // The current speed is read first so that only the temperature of point 0 changes.
                // FanSpeed0 and the point-1 properties follow the same read-then-replace pattern
                // on the other coordinate.
                float x, y;
                myGraph1.GetPoint(0, out x, out y);
                myGraph1.SetPoint(0, value, y);
            }
        }
        /// <summary>
        /// 曲线2温度
        /// </summary>
        public float Temperature1 
        {
            get
            {
                float x, y;
                myGraph1.GetPoint(1, out x, out y);
                return x;
            }
            set
            {
                float x, y;
                myGraph1.GetPoint(1, out x, out y);
                myGraph1.SetPoint(1, value, y);
            }
        }
        /// <summary>
        /// 曲线1风扇转速
        /// </summary>
        public float FanSpeed0 
        {
            get
            {
                float x, y;
                myGraph1.GetPoint(0, out x, out y);
                return y;
            }
            set
            {
                float x, y;
                myGraph1.GetPoint(0, out x, out y);
                myGraph1.SetPoint(0, x, value);
            }
        }
        /// <summary>
        /// 曲线2风扇转速
        /// </summary>
        public float FanSpeed1 
        {
            get
            {
                float x, y;
                myGraph1.GetPoint(1, out x, out y);
                return y;
            }
            set
            {
                float x, y;
                myGraph1.GetPoint(1, out x, out y);
                myGraph1.SetPoint(1, x, value);
            }
        }
        /// <summary>
        /// Raised through SyncData whenever the mode or curve changes while isSync is true; the
        /// sender is this control.
        /// </summary>
        public EventHandler valueChanged;

        public FanControl()
        {
            InitializeComponent();
            Loadlanguage();
            this.DoubleBuffered = true;
            this.BackgroundImage = Resources.bg_ctl;

            //init data
            myGraph1.SetPoint(0, 0, 60);
            myGraph1.SetPoint(1, 100, 60);
            // The curve starts as a flat line at speed 60, matching lScrollBar1's designer value.
            // Silent mode is selected before the button handlers are attached.
            FanMode = 0;
            myRadioButton1.Checked = true;
            myRadioButton2.Checked = false;
            myRadioButton3.Checked = false;
            // All editing starts off; selecting custom mode turns graph editing on.
            myGraph1.IsEdit = false;
            lScrollBar1.IsEdit = false;
            lScrollBar2.IsEdit = false;
            lScrollBar3.IsEdit = false;
            // All three buttons share one handler, which acts only for the button that becomes
            // checked.
            myRadioButton1.CheckedChanged += myRadioButton_CheckedChanged;
            myRadioButton2.CheckedChanged += myRadioButton_CheckedChanged;
            myRadioButton3.CheckedChanged += myRadioButton_CheckedChanged;

            myGraph1.ValueChanger += ValueChanger_Changed;
            // Re-asserts silent mode now that the handlers are attached.
            myRadioButton1.Checked = true;
            
        }

        /// <summary>
        /// LScroll进度调节时调用
        /// </summary>
        /// <param name="sender">类型LScrollBar</param>
        /// <param name="e"></param>
        private void lScrollBar_ValueChanger(object sender, EventArgs e)
        {
            try
            {
                // The curve becomes a flat line at the slider value across the full 0–100
                // temperature range; a slider at 45 gives points (0,45) and (100,45).
                LScrollBar scrollBar = sender as LScrollBar;
                myGraph1.SetPoint(0, 0, scrollBar.Value);
                myGraph1.SetPoint(1, 100, scrollBar.Value);
                //更新数据
                try { SyncData();} catch { }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 曲线控件数据改变后调用
        /// </summary>
        public void ValueChanger_Changed(MyGraph sender, int index)
        {
            // Forwards every graph edit to valueChanged, subject to the isSync gate.
            try
            {
                //更新数据
                try { SyncData(); } catch { }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 从产品数据读取
        /// </summary>
        /// <param name="product"></param>
        public void SetInfo(ProductInfo product)
        {
            try
            {
                if (product != null)
                {
                    // Notifications are switched off while the product is applied, so loading
                    // doesn't report a change back to the listener.
                    isSync = false;
                    // The mode is set before the points because checking a button redraws the
                    // curve from that mode's slider. Setting the points afterwards lets the
                    // product values win.
                    FanMode = product.FanMode;
                    if (FanMode == 2)
                    {
                        // Only custom mode keeps the stored temperatures; the other modes pin the
                        // curve ends at 0 and 100 and take only the stored speeds.
                        myGraph1.SetPoint(0, product.Temperature0, product.FanSpeed0);
                        myGraph1.SetPoint(1, product.Temperature1, product.FanSpeed1);
                    }
                    else if (FanMode == 0)
                    {
                        myGraph1.SetPoint(0, 0, product.FanSpeed0);
                        myGraph1.SetPoint(1, 100, product.FanSpeed1);
                    }
                    else if (FanMode == 1)
                    {
                        myGraph1.SetPoint(0, 0, product.FanSpeed0);
                        myGraph1.SetPoint(1, 100, product.FanSpeed1);
                    }
                    isSync = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 更新风扇数据到显示
        /// </summary>
        private void SyncData()
        {
            try
            {
                // Every change path ends here, and nothing is raised while a load or mode switch
                // has closed the gate.
                if (!isSync) return;
                valueChanged?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception)
            {
            }
        }

        bool isSync = true;
        /// <summary>
        /// 模式按键改变
        /// </summary>
        private void myRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                MyRadioButton radioButton = sender as MyRadioButton;
                if (radioButton == null || !radioButton.Checked) return;
                // The gate state is saved and notifications are suppressed, so the unchecking of
                // the other buttons and the point updates below don't each fire valueChanged. The
                // state is restored and a single notification is sent at the end.
                bool wasSync = isSync;
                if (wasSync)
                    isSync = false;
                if (sender == myRadioButton1)
                {//静音模式
                    myRadioButton2.Checked = false;
                    myRadioButton3.Checked = false;
                    lScrollBar1.LSliderColor = lScrollBar1.LfgColor = activeColor;
                    lScrollBar2.LSliderColor = lScrollBar2.LfgColor = inactiveColor;
                    lScrollBar3.LSliderColor = lScrollBar3.LfgColor = inactiveColor;
                    // In the preset modes the custom slider and the graph are locked, and the
                    // curve is flattened to the active slider's value.
                    lScrollBar3.IsEdit = false;
                    myGraph1.IsEdit = false;
                    myGraph1.SetPoint(0, 0, lScrollBar1.Value);
                    myGraph1.SetPoint(1, 100, lScrollBar1.Value);
                }
                else if (sender == myRadioButton2)
                {//游戏模式
                    myRadioButton1.Checked = false;
                    myRadioButton3.Checked = false;
                    lScrollBar1.LSliderColor = lScrollBar1.LfgColor = inactiveColor;
                    lScrollBar2.LSliderColor = lScrollBar2.LfgColor = activeColor;
                    lScrollBar3.LSliderColor = lScrollBar3.LfgColor = inactiveColor;
                    lScrollBar3.IsEdit = false;
                    myGraph1.IsEdit = false;
                    myGraph1.SetPoint(0, 0, lScrollBar2.Value);
                    myGraph1.SetPoint(1, 100, lScrollBar2.Value);
                }
                else if (sender == myRadioButton3)
                {//自定义
                    myRadioButton1.Checked = false;
                    myRadioButton2.Checked = false;
                    lScrollBar1.LSliderColor = lScrollBar1.LfgColor = inactiveColor;
                    lScrollBar2.LSliderColor = lScrollBar2.LfgColor = inactiveColor;
                    lScrollBar3.LSliderColor = lScrollBar3.LfgColor = activeColor;
                    // Custom mode keeps the current points and only unlocks the graph for
                    // dragging.
                    myGraph1.IsEdit = true;
                }
                else
                {
                    return;
                }
                if (isSync != wasSync)
                {
                    isSync = wasSync;
                }
                // One notification per mode switch, provided the gate was open on entry.
                SyncData();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 按键是否可用
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Every child control follows this control's Enabled state.
            foreach (var item in Controls)
            {
                (item as Control).Enabled = this.Enabled;
            }
            if (this.Enabled)
            {
                myRadioButton1.ForeColor = Color.FromArgb(255, 255, 255, 255);
                myRadioButton2.ForeColor = Color.FromArgb(255, 255, 255, 255);
                myRadioButton3.ForeColor = Color.FromArgb(255, 255, 255, 255);
                // Re-enabling re-applies the highlight for the current mode. The gate is closed
                // during this and then opened, whatever its prior value.
                isSync = false;
                if (myRadioButton1.Checked)
                {//静音模式
                    myRadioButton2.Checked = false;
                    myRadioButton3.Checked = false;
                    lScrollBar1.LSliderColor = lScrollBar1.LfgColor = activeColor;
                    lScrollBar2.LSliderColor = lScrollBar2.LfgColor = inactiveColor;
                    lScrollBar3.LSliderColor = lScrollBar3.LfgColor = inactiveColor;
                    lScrollBar3.IsEdit = false;
                }
                else if (myRadioButton2.Checked)
                {//游戏模式
                    myRadioButton1.Checked = false;
                    myRadioButton3.Checked = false;
                    lScrollBar1.LSliderColor = lScrollBar1.LfgColor = inactiveColor;
                    lScrollBar2.LSliderColor = lScrollBar2.LfgColor = activeColor;
                    lScrollBar3.LSliderColor = lScrollBar3.LfgColor = inactiveColor;
                    lScrollBar3.IsEdit = false;
                }
                else if (myRadioButton3.Checked)
                {//自定义
                    myRadioButton1.Checked = false;
                    myRadioButton2.Checked = false;
                    lScrollBar1.LSliderColor = lScrollBar1.LfgColor = inactiveColor;
                    lScrollBar2.LSliderColor = lScrollBar2.LfgColor = inactiveColor;
                    lScrollBar3.LSliderColor = lScrollBar3.LfgColor = activeColor;
                    lScrollBar3.IsEdit = false;
                }
                isSync = true;
            }
            else
            {
                // Disabled look: all sliders are grey, and the button text is drawn at alpha 100
                // instead of full white.
                lScrollBar1.LfgColor = Color.FromArgb(169, 175, 192);
                lScrollBar1.LSliderColor = Color.FromArgb(169, 175, 192);
                lScrollBar2.LfgColor = Color.FromArgb(169, 175, 192);
                lScrollBar2.LSliderColor = Color.FromArgb(169, 175, 192);
                lScrollBar3.LfgColor = Color.FromArgb(169, 175, 192);
                lScrollBar3.LSliderColor = Color.FromArgb(169, 175, 192);
                myRadioButton1.ForeColor = Color.FromArgb(100, 255, 255, 255);
                myRadioButton2.ForeColor = Color.FromArgb(100, 255, 255, 255);
                myRadioButton3.ForeColor = Color.FromArgb(100, 255, 255, 255);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Console.WriteLine(myRadioButton3.Font);
        }

        private System.ComponentModel.IContainer components = null;
        private MyGraph myGraph1;
        private MyRadioButton myRadioButton1;
        private MyRadioButton myRadioButton2;
        private MyRadioButton myRadioButton3;
        private LScrollBar lScrollBar1;
        private LScrollBar lScrollBar2;
        private LScrollBar lScrollBar3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: three 0–100 sliders sit to the right of the graph, which runs 0–100 on
        /// both axes. The sliders start at 60, 100 and 60.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FanControl));
            this.lScrollBar1 = new LScrollBar();
            this.lScrollBar2 = new LScrollBar();
            this.lScrollBar3 = new LScrollBar();
            this.myRadioButton3 = new MyRadioButton();
            this.myRadioButton2 = new MyRadioButton();
            this.myRadioButton1 = new MyRadioButton();
            this.myGraph1 = new MyGraph();
            this.SuspendLayout();
            // 
            // lScrollBar1
            // 
            this.lScrollBar1.BackColor = System.Drawing.Color.Transparent;
            this.lScrollBar1.IsEdit = true;
            this.lScrollBar1.LbgColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(175)))), ((int)(((byte)(192)))));
            this.lScrollBar1.LfgColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBar1.Location = new System.Drawing.Point(422, 62);
            this.lScrollBar1.LSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBar1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lScrollBar1.MaxValue = 100F;
            this.lScrollBar1.Name = "lScrollBar1";
            this.lScrollBar1.Orientation = LScrollBar.OrientationScrollBar.Horizontal;
            this.lScrollBar1.Size = new System.Drawing.Size(183, 14);
            this.lScrollBar1.TabIndex = 5;
            this.lScrollBar1.Value = 60F;
            // 
            // lScrollBar2
            // 
            this.lScrollBar2.BackColor = System.Drawing.Color.Transparent;
            this.lScrollBar2.IsEdit = true;
            this.lScrollBar2.LbgColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(175)))), ((int)(((byte)(192)))));
            this.lScrollBar2.LfgColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBar2.Location = new System.Drawing.Point(422, 121);
            this.lScrollBar2.LSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBar2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lScrollBar2.MaxValue = 100F;
            this.lScrollBar2.Name = "lScrollBar2";
            this.lScrollBar2.Orientation = LScrollBar.OrientationScrollBar.Horizontal;
            this.lScrollBar2.Size = new System.Drawing.Size(183, 14);
            this.lScrollBar2.TabIndex = 6;
            this.lScrollBar2.Value = 100F;
            // 
            // lScrollBar3
            // 
            this.lScrollBar3.BackColor = System.Drawing.Color.Transparent;
            this.lScrollBar3.IsEdit = true;
            this.lScrollBar3.LbgColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(175)))), ((int)(((byte)(192)))));
            this.lScrollBar3.LfgColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBar3.Location = new System.Drawing.Point(422, 180);
            this.lScrollBar3.LSliderColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(67)))), ((int)(((byte)(88)))));
            this.lScrollBar3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lScrollBar3.MaxValue = 100F;
            this.lScrollBar3.Name = "lScrollBar3";
            this.lScrollBar3.Orientation = LScrollBar.OrientationScrollBar.Horizontal;
            this.lScrollBar3.Size = new System.Drawing.Size(183, 14);
            this.lScrollBar3.TabIndex = 7;
            this.lScrollBar3.Value = 60F;
            // 
            // myRadioButton3
            // 
            this.myRadioButton3.Checked = false;
            this.myRadioButton3.ForeColor = System.Drawing.Color.White;
            this.myRadioButton3.IcoHeight = 20;
            this.myRadioButton3.Location = new System.Drawing.Point(329, 172);
            this.myRadioButton3.Name = "myRadioButton3";
            this.myRadioButton3.Size = new System.Drawing.Size(87, 32);
            this.myRadioButton3.TabIndex = 1;
            this.myRadioButton3.tText = "自定义";
            // 
            // myRadioButton2
            // 
            this.myRadioButton2.Checked = false;
            this.myRadioButton2.ForeColor = System.Drawing.Color.White;
            this.myRadioButton2.IcoHeight = 20;
            this.myRadioButton2.Location = new System.Drawing.Point(329, 114);
            this.myRadioButton2.Name = "myRadioButton2";
            this.myRadioButton2.Size = new System.Drawing.Size(87, 32);
            this.myRadioButton2.TabIndex = 1;
            this.myRadioButton2.tText = "游戏模式";
            // 
            // myRadioButton1
            // 
            this.myRadioButton1.Checked = false;
            this.myRadioButton1.ForeColor = System.Drawing.Color.White;
            this.myRadioButton1.IcoHeight = 20;
            this.myRadioButton1.Location = new System.Drawing.Point(328, 53);
            this.myRadioButton1.Name = "myRadioButton1";
            this.myRadioButton1.Size = new System.Drawing.Size(87, 32);
            this.myRadioButton1.TabIndex = 1;
            this.myRadioButton1.tText = "静音模式";
            // 
            // myGraph1
            // 
            this.myGraph1.BackColor = System.Drawing.Color.Transparent;
            this.myGraph1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("myGraph1.BackgroundImage")));
            this.myGraph1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.myGraph1.Enabled = true;
            this.myGraph1.Font = new System.Drawing.Font("思源黑体", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.myGraph1.IsEdit = true;
            this.myGraph1.Location = new System.Drawing.Point(18, 9);
            this.myGraph1.MaxX = 100F;
            this.myGraph1.MaxY = 100F;
            this.myGraph1.Name = "myGraph1";
            this.myGraph1.Size = new System.Drawing.Size(296, 238);
            this.myGraph1.TabIndex = 0;
            // 
            // FanControl
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.lScrollBar1);
            this.Controls.Add(this.lScrollBar2);
            this.Controls.Add(this.lScrollBar3);
            this.Controls.Add(this.myRadioButton3);
            this.Controls.Add(this.myRadioButton2);
            this.Controls.Add(this.myRadioButton1);
            this.Controls.Add(this.myGraph1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("思源黑体", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FanControl";
            this.Size = new System.Drawing.Size(639, 256);
            this.ResumeLayout(false);
        }
    }
}
