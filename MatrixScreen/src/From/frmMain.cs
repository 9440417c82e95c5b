/*
 * The client's main window. A bar of buttons switches the content area between the devices page,
 * the screen page of a newer product (fanPro 100×8 or waterPro 24×24), the hardware information
 * form, the 16×16 panel form and the settings. The devices page holds the DeviceControl strip in a
 * viewport with the fan, light and screen-program editors below it; their changes are stored on
 * the selected products and sent to the service through HardwareData. The two forms are made
 * when their page is shown and closed when it is left. A tray icon blinks while the CPU is hotter
 * than Program.hihtWarningVal and the warning is on. All texts come from the language file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CydaTro;
using MatrixScreen.MyControls;
using MIVEVOHelpLib;

namespace MatrixScreen.From
{
    /// <summary>
    /// Every editor change follows one path: the control raises its event, and the handler here
    /// returns at once while _loading is set. Otherwise the handler copies the control's values
    /// onto each selected ProductInfo and sends the first product's values for the whole selection
    /// through HardwareData with timeout 0, so no reply is awaited. Code that fills the editors
    /// from a product sets _loading around the fill and clears it in finally. ShowPage alone
    /// switches pages and owns _page.
    /// </summary>
    public class frmMain : Form
    {
        /// <summary>
        /// The window Program runs; AnimationDownCtl reaches ShowFormEdit and frmedit through it.
        /// </summary>
        public static frmMain Singleton { get; private set; }
        /// <summary>
        /// The editor opened by ShowFormEdit; AnimationDownCtl hooks its FormClosing.
        /// </summary>
        public frmEdit frmedit;
        /// <summary>
        /// The form page now shown (frmyjxx or frmytssl), null for the other pages.
        /// </summary>
        private Form _page;
        /// <summary>
        /// The newer product's screen while it is connected; its setters write
        /// config/product_WWW_HHH.ini.
        /// </summary>
        private ProductCooler _cooler;
        /// <summary>
        /// True while the editors are loaded from a product, so that loading sends nothing back.
        /// </summary>
        private bool _loading;

        private void Loadlanguage()
        {
            // Each control's Text is looked up under this type's name and the control's Name, with
            // its current Text passed in, so a key missing from the file leaves the built-in text.
            string path = Program.languagePath;
            foreach (Control c in new Control[] { btnDevices, btnCooler, btnHardware, btnPanels, btnSettings, btnGroup, btnUngroup, labelLanguage, labelTemperature, checkRunStart, checkWarning })
            {
                c.Text = ReadWriteINI.ReadIniData(GetType().Name, c.Name, c.Text, path);
            }
        }

        public frmMain()
        {
            Singleton = this;
            InitializeComponent();
            Loadlanguage();
            this.BackgroundImage = Properties.Resources.底色;
            // The overlay lies over the whole window and shows itself from ShowForm.
            this.Controls.Add(deviceInfoFormPanel1);
            // The overlay is added last and brought to the front, so when visible it covers both
            // panelTop and panelContent.
            deviceInfoFormPanel1.BringToFront();
            deviceInfoFormPanel1.Visible = false;

            deviceControl1.eventClick += deviceControl1_eventClick;
            deviceControl1.eventDoubleClick += (products, ctl) => deviceInfoFormPanel1.ShowForm(products);
            deviceControl1.eventPageTurning += deviceControl1_eventPageTurning;
            fanControl1.valueChanged += fanControl1_valueChanged;
            argbLight1.valueChanged += argbLight1_valueChanged;
            animationDownCtl1.LoadCombox();
            animationDownCtl1.valuesChanged += animationDownCtl1_valuesChanged;
            // A changed angle always sends, as though isSend were true.
            animationDownCtl1.angleChanged += (ctl, angle) => animationDownCtl1_valuesChanged(ctl, true);
            // On the screen page the send flag is ignored: every change, angle included, goes
            // through SendCooler.
            animationDownCtl2.valuesChanged += (ctl, send) => SendCooler();
            animationDownCtl2.angleChanged += (ctl, angle) => SendCooler();

            // Settings are shown before their handlers are attached, so showing them changes nothing.
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.ini"))
            {
                var name = Path.GetFileNameWithoutExtension(file);
                // Every .ini file beside the program counts as a language except config.ini.
                if (name != "config") comboLanguage.Items.Add(name);
            }
            // The current language is added even without its file, so that SelectedItem can select
            // it.
            if (!comboLanguage.Items.Contains(Program.language)) comboLanguage.Items.Add(Program.language);
            comboLanguage.SelectedItem = Program.language;
            // A TemperatureMode of 1 selects index 1 (℉); any other value selects index 0 (℃).
            comboTemperature.SelectedIndex = Program.TemperatureMode == 1 ? 1 : 0;
            checkRunStart.Checked = Program.IsRunStart;
            checkWarning.Checked = Program.HihtWarning;
            comboLanguage.SelectedIndexChanged += (sender, e) => Program.language = (string)comboLanguage.SelectedItem;
            comboTemperature.SelectedIndexChanged += (sender, e) => Program.TemperatureMode = comboTemperature.SelectedIndex;
            // The box shows what Program.IsRunStart reports after the write, not the click itself.
            // Setting Checked to the value it already has raises no further event.
            checkRunStart.CheckedChanged += (sender, e) => { Program.IsRunStart = checkRunStart.Checked; checkRunStart.Checked = Program.IsRunStart; };
            checkWarning.CheckedChanged += (sender, e) => Program.HihtWarning = checkWarning.Checked;

            Program.CheckOnlineDevice_Update += LoadDevices;
            LoadDevices();
            ShowPage(panelDevices);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Unsubscribed so that Program stops calling LoadDevices on a closed window.
            Program.CheckOnlineDevice_Update -= LoadDevices;
            if (_page != null) _page.Close();
            // Hiding the icon keeps it from lingering in the notification area after the window
            // has gone.
            notifyIcon1.Visible = false;
        }

        /// <summary>
        /// Re-reads the language file for this window and its controls, whose lists LoadCombox and
        /// SetInfo fill again, and re-makes an open form page with it.
        /// </summary>
        public void LanguageChanged()
        {
            Loadlanguage();
            // The group name is re-read from the new language file, with the current name passed
            // in.
            ProductGroup.groupName = ReadWriteINI.ReadIniData("Product", "groupName", ProductGroup.groupName, Program.languagePath);
            // Set so that refilling the editors below sends nothing to the service.
            _loading = true;
            try
            {
                fanControl1.Loadlanguage();
                argbLight1.Loadlanguage();
                animationDownCtl1.Loadlanguage();
                animationDownCtl2.Loadlanguage();
                var products = deviceControl1.GetSelectItems();
                // LoadCombox runs before SetInfo, in the same order the tile click uses.
                animationDownCtl1.LoadCombox();
                if (products.Length > 0) animationDownCtl1.SetInfo(products[0]);
                animationDownCtl2.LoadCombox();
                if (_cooler != null) animationDownCtl2.SetInfo(_cooler);
            }
            finally
            {
                _loading = false;
            }
            // A form page is made anew in the new language; ShowPage closes the old instance.
            if (_page is frmyjxx) ShowPage(new frmyjxx());
            else if (_page is frmytssl) ShowPage(new frmytssl());
        }

        /// <summary>
        /// Opens the dot-matrix editor for the given size, without waiting for it to close.
        /// </summary>
        public void ShowFormEdit(int row, int col)
        {
            // A closed editor has cleared the field through FormClosed, so a new one is made. An
            // open one is reused and only switched to the new size.
            if (frmedit == null || frmedit.IsDisposed)
            {
                frmedit = new frmEdit();
                frmedit.FormClosed += (sender, e) => frmedit = null;
            }
            frmedit.SetMode(row, col);
            // Show(this) makes the editor owned by this window: it stays above it without blocking
            // it.
            frmedit.Show(this);
            frmedit.Activate();
        }

        /// <summary>
        /// Called each second by Program with the kinds of newer screen connected. The page appears
        /// with the first one (fanPro before waterPro) and goes when none is left.
        /// </summary>
        public void SetNewProductState(bool isHTranform, bool isVTranform)
        {
            try
            {
                // The vertical flag selects the 100×8 fanPro and otherwise the 24×24 waterPro.
                // With both flags true, width 100 and height 8 win.
                int width = isVTranform ? 100 : 24, height = isVTranform ? 8 : 24;
                // No newer screen is left: hide its button, leave its page if it is shown, and
                // drop the cooler.
                if (!isHTranform && !isVTranform)
                {
                    btnCooler.Visible = false;
                    if (panelCooler.Visible) ShowPage(panelDevices);
                    _cooler = null;
                    return;
                }
                // The same size is already loaded, so this per-second call returns without
                // rebuilding anything; the finally still clears _loading.
                if (_cooler != null && _cooler.Width == width && _cooler.Height == height) return;
                var data = DeviceHelp.Instance.pDeviceInfo;
                int type, screenWidth, screenHeight;
                byte[] uuid;
                for (int i = 0; i < 2; i++)
                {
                    // Screens 0 and 1 of the device info are checked for a pixel size matching the
                    // one wanted; that screen's uuid keys the new ProductCooler.
                    if (DeviceInfoHelp.GetScreenPixel(data, i, out type, out screenWidth, out screenHeight, out uuid) && screenWidth == width && screenHeight == height)
                    {
                        _cooler = new ProductCooler(width, height, uuid) { IsSave = true };
                        break;
                    }
                }
                // Set so that the Row, Col, LoadCombox and SetInfo calls below do not reach
                // SendCooler.
                _loading = true;
                animationDownCtl2.Row = height;
                animationDownCtl2.Col = width;
                animationDownCtl2.LoadCombox();
                animationDownCtl2.SetInfo(_cooler);
                btnCooler.Visible = true;
            }
            catch
            {
            }
            finally
            {
                _loading = false;
            }
        }

        /// <summary>
        /// Stores the screen page's choice on the cooler and sends it to the service.
        /// </summary>
        private void SendCooler()
        {
            if (_loading || _cooler == null) return;
            var ctl = animationDownCtl2;
            _cooler.Mode = ctl.Mode;
            // Only the file name is stored, without directory or extension.
            _cooler.AnimationName = Path.GetFileNameWithoutExtension(ctl.Animation);
            _cooler.LedColor = ctl.LedColor;
            _cooler.RotationAngle = ctl.Angle;
            // ProductUpdate sends with timeout 0, so the UI thread never waits here.
            HardwareData.Instance.ProductUpdate(_cooler.ToJson());
        }

        /// <summary>
        /// Shows one page in the content area; a form page replaces the previous one, which is
        /// closed.
        /// </summary>
        private void ShowPage(Control page)
        {
            // Comparing with page lets a panel stay put when its own button is pressed again,
            // while any other choice closes the form page.
            if (_page != null && _page != page)
            {
                _page.Close();
                _page = null;
            }
            var form = page as Form;
            if (form != null)
            {
                _page = form;
                // With TopLevel off, the form can sit inside panelContent as an ordinary child
                // control.
                form.TopLevel = false;
                panelContent.Controls.Add(form);
                form.Show();
            }
            // Every other child of panelContent is hidden, so only the chosen page shows. The
            // overlay belongs to the window, not panelContent, so it is left alone.
            foreach (Control c in panelContent.Controls)
            {
                c.Visible = c == page;
            }
        }

        /// <summary>
        /// Rebuilds the strip; its selection is cleared, so the editors are disabled.
        /// </summary>
        private void LoadDevices()
        {
            deviceControl1.LoadUI();
            // The strip scrolls back to its first tile.
            deviceControl1.Left = 0;
            // Nothing is selected after the rebuild, so the editors stay disabled until the next
            // tile click.
            fanControl1.Enabled = argbLight1.Enabled = animationDownCtl1.Enabled = false;
        }

        /// <summary>
        /// The clicked tile is selected right after this event, so its products are loaded.
        /// </summary>
        private void deviceControl1_eventClick(MyDevice device, DeviceControl ctl)
        {
            var products = device.Products;
            bool any = products != null && products.Length > 0;
            // A tile without products disables the editors and loads nothing.
            fanControl1.Enabled = argbLight1.Enabled = animationDownCtl1.Enabled = any;
            if (!any) return;
            _loading = true;
            try
            {
                fanControl1.SetInfo(products[0]);
                argbLight1.SetInfo(products[0]);
                animationDownCtl1.LoadCombox();
                animationDownCtl1.SetInfo(products[0]);
            }
            finally
            {
                _loading = false;
            }
        }

        private bool deviceControl1_eventPageTurning(int index, DeviceControl ctl)
        {
            // One tile width per tick, kept between the strip's two ends.
            int left = ctl.Left - index * 130;
            // The clamp keeps Left between panelView.Width - ctl.Width and 0. Example with a
            // 1660-wide strip: the range is -390 to 0; index 1 from 0 gives -130, and index -1
            // from 0 gives 130, clamped to 0. A strip narrower than the view always stays at 0.
            ctl.Left = Math.Min(0, Math.Max(panelView.Width - ctl.Width, left));
            return true;
        }

        private void fanControl1_valueChanged(object sender, EventArgs e)
        {
            try
            {
                var products = deviceControl1.GetSelectItems();
                // The _loading check sits after GetSelectItems, inside the try, so a failure there
                // is swallowed too.
                if (_loading || products.Length == 0) return;
                foreach (ProductInfo p in products)
                {
                    p.FanMode = fanControl1.FanMode;
                    // The casts drop any fraction of the control's values.
                    p.Temperature0 = (int)fanControl1.Temperature0;
                    p.Temperature1 = (int)fanControl1.Temperature1;
                    p.FanSpeed0 = (int)fanControl1.FanSpeed0;
                    p.FanSpeed1 = (int)fanControl1.FanSpeed1;
                }
                var p0 = products[0];
                // Every selected product now holds the same values, so the first stands for all of
                // them; the channels are the products' No values.
                HardwareData.Instance.SetFanCurve(products.Select(p => p.No).ToArray(), p0.FanMode, p0.Temperature0, p0.FanSpeed0, p0.Temperature1, p0.FanSpeed1);
            }
            catch
            {
            }
        }

        private void argbLight1_valueChanged(ARGBLight ctl)
        {
            try
            {
                var products = deviceControl1.GetSelectItems();
                if (_loading || products.Length == 0) return;
                foreach (ProductInfo p in products)
                {
                    p.Mode = ctl.ledMode;
                    p.Light = ctl.lLight;
                    p.Speed = ctl.lSpeed;
                    p.Orientation = ctl.orientation;
                    p.R1 = ctl.colorR;
                    p.G1 = ctl.colorG;
                    p.B1 = ctl.colorB;
                }
                var p0 = products[0];
                // The second colour is not taken from the control. The R2, G2 and B2 already
                // stored on the first product go into GetLedMode.
                byte[] mode = DeviceHelp.GetLedMode((byte)p0.Mode, (byte)p0.Light, (byte)p0.Speed, (byte)p0.Orientation, Color.FromArgb(p0.R1, p0.G1, p0.B1), Color.FromArgb(p0.R2, p0.G2, p0.B2));
                // The channels are passed as the strip's single uint from GetSelectChannels, not
                // from the products' No values.
                HardwareData.Instance.SetLedRingMode(deviceControl1.GetSelectChannels(), mode);
            }
            catch
            {
            }
        }

        /// <summary>
        /// As frmytssl does for its panels: the choice is stored on the selected products and,
        /// when asked, sent as one download.
        /// </summary>
        private void animationDownCtl1_valuesChanged(AnimationDownCtl ctl, bool isSend)
        {
            try
            {
                var products = deviceControl1.GetSelectItems();
                int mode = ctl.Mode;
                // A mode below 1 changes and sends nothing.
                if (_loading || products.Length == 0 || mode < 1) return;
                // Colour 7 is kept for mode 1; the other modes take the editor's colour.
                int ledcolor = 7;
                int light = AnimationDownCtl.defauleLight;
                int speed = ctl.Speed;
                if (mode == 1)
                {
                    var ani = ctl.GetAnimation();
                    if (ani == null) return;
                    // Mode 1 takes its light and speed from the chosen animation. Light is scaled
                    // from 0–255 onto 0–defauleLight, and speed is divided by 20, both truncated.
                    // With defauleLight 100, a light of 128 gives 50 and a speed of 100 gives 5.
                    light = (int)(AnimationDownCtl.defauleLight / 255f * ani.light);
                    speed = (int)(ani.speed / 20f);
                }
                else
                {
                    ledcolor = ctl.LedColor;
                }
                foreach (ProductInfo p in products)
                {
                    p.AnimationType = mode;
                    p.AnimationColor = ledcolor;
                    // The stored name drops directory and extension, while the download below gets
                    // the full ctl.Animation.
                    p.AnimationName = Path.GetFileNameWithoutExtension(ctl.Animation);
                    p.RotationAngle = ctl.Angle;
                }
                if (isSend)
                {
                    // One download covers every selected product, serialised without indentation
                    // and sent without waiting.
                    HardwareData.Instance.DownloadResources(Program.GetDodwnData(products, mode, light, speed, ledcolor, ctl.Animation).ToString(Newtonsoft.Json.Formatting.None), 0);
                }
            }
            catch
            {
            }
        }

        private void timerWarning_Tick(object sender, EventArgs e)
        {
            try
            {
                if (Program.HihtWarning && Program.CpuTemp > Program.hihtWarningVal)
                {
                    // Swapping between the window icon and EmptyIcon on each 1000 ms tick makes
                    // the tray icon blink, one second per state.
                    notifyIcon1.Icon = notifyIcon1.Icon == Program.EmptyIcon ? this.Icon : Program.EmptyIcon;
                }
                else
                {
                    // Once the warning is off or the CPU has cooled, the normal icon is restored,
                    // whichever state the blink had reached.
                    notifyIcon1.Icon = this.Icon;
                }
            }
            catch
            {
            }
        }

        private IContainer components;
        private Panel panelTop;
        private MyButton btnDevices;
        private MyButton btnCooler;
        private MyButton btnHardware;
        private MyButton btnPanels;
        private MyButton btnSettings;
        private Panel panelContent;
        private Panel panelDevices;
        private Panel panelView;
        private DeviceControl deviceControl1;
        private MyButton btnGroup;
        private MyButton btnUngroup;
        private FanControl fanControl1;
        private ARGBLight argbLight1;
        private AnimationDownCtl animationDownCtl1;
        private Panel panelCooler;
        private AnimationDownCtl animationDownCtl2;
        private Panel panelSettings;
        private Label labelLanguage;
        private ComboBox comboLanguage;
        private Label labelTemperature;
        private ComboBox comboTemperature;
        private CheckBox checkRunStart;
        private CheckBox checkWarning;
        private DeviceInfoFormPanel deviceInfoFormPanel1;
        private NotifyIcon notifyIcon1;
        private Timer timerWarning;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // components holds notifyIcon1 and timerWarning, so both are disposed with the
                // window.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every top-bar and group button shares this 120×32 look; only its place, text and click
        /// differ.
        /// </summary>
        private MyButton NewButton(string name, string text, int x, int y, EventHandler click)
        {
            var b = new MyButton();
            b.BackColor = Color.FromArgb(62, 66, 69);
            b.Font = new Font("思源黑体", 10.5F);
            b.ForeColor = Color.White;
            b.Location = new Point(x, y);
            b.Name = name;
            b.Size = new Size(120, 32);
            b.Text = text;
            b.TextAlign = ContentAlignment.MiddleCenter;
            b.Click += click;
            return b;
        }

        /// <summary>
        /// Positions and sizes are fixed pixels. Each form-page button makes a new form on every
        /// click, which ShowPage then adopts and later closes. btnCooler starts hidden until
        /// SetNewProductState shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.panelTop = new Panel();
            this.btnDevices = NewButton("btnDevices", "设备", 10, 9, (sender, e) => ShowPage(panelDevices));
            this.btnCooler = NewButton("btnCooler", "屏幕", 140, 9, (sender, e) => ShowPage(panelCooler));
            this.btnHardware = NewButton("btnHardware", "硬件信息", 270, 9, (sender, e) => ShowPage(new frmyjxx()));
            this.btnPanels = NewButton("btnPanels", "一体式水冷", 400, 9, (sender, e) => ShowPage(new frmytssl()));
            this.btnSettings = NewButton("btnSettings", "设置", 530, 9, (sender, e) => ShowPage(panelSettings));
            this.panelContent = new Panel();
            this.panelDevices = new Panel();
            this.panelView = new Panel();
            this.deviceControl1 = new DeviceControl();
            this.btnGroup = NewButton("btnGroup", "编组", 10, 196, (sender, e) => { deviceControl1.AddGroup(ProductGroup.groupName); LoadDevices(); });
            this.btnUngroup = NewButton("btnUngroup", "取消编组", 140, 196, (sender, e) => { deviceControl1.RemoveGroup(); LoadDevices(); });
            this.fanControl1 = new FanControl();
            this.argbLight1 = new ARGBLight();
            this.animationDownCtl1 = new AnimationDownCtl();
            this.panelCooler = new Panel();
            this.animationDownCtl2 = new AnimationDownCtl();
            this.panelSettings = new Panel();
            this.labelLanguage = new Label();
            this.comboLanguage = new ComboBox();
            this.labelTemperature = new Label();
            this.comboTemperature = new ComboBox();
            this.checkRunStart = new CheckBox();
            this.checkWarning = new CheckBox();
            this.deviceInfoFormPanel1 = new DeviceInfoFormPanel();
            this.notifyIcon1 = new NotifyIcon(this.components);
            this.timerWarning = new Timer(this.components);
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BackColor = Color.FromArgb(40, 40, 40);
            this.panelTop.Controls.AddRange(new Control[] { btnDevices, btnCooler, btnHardware, btnPanels, btnSettings });
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new Size(1290, 50);
            this.btnCooler.Visible = false;
            // 
            // panelContent
            // 
            this.panelContent.BackColor = Color.Transparent;
            this.panelContent.Controls.AddRange(new Control[] { panelDevices, panelCooler, panelSettings });
            this.panelContent.Location = new Point(0, 50);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new Size(1290, 700);
            // 
            // panelDevices
            // 
            this.panelDevices.Controls.AddRange(new Control[] { panelView, btnGroup, btnUngroup, fanControl1, argbLight1, animationDownCtl1 });
            this.panelDevices.Dock = DockStyle.Fill;
            this.panelDevices.Name = "panelDevices";
            // 
            // panelView
            // 
            this.panelView.Controls.Add(this.deviceControl1);
            this.panelView.Location = new Point(10, 10);
            this.panelView.Name = "panelView";
            this.panelView.Size = new Size(1270, 180);
            this.deviceControl1.Location = new Point(0, 0);
            this.deviceControl1.Name = "deviceControl1";
            // 
            // fanControl1, argbLight1, animationDownCtl1
            // 
            this.fanControl1.Location = new Point(5, 235);
            this.fanControl1.Name = "fanControl1";
            this.argbLight1.Location = new Point(646, 235);
            this.argbLight1.Name = "argbLight1";
            this.animationDownCtl1.BackColor = Color.Transparent;
            this.animationDownCtl1.Col = 28;
            this.animationDownCtl1.Location = new Point(10, 500);
            this.animationDownCtl1.Name = "animationDownCtl1";
            this.animationDownCtl1.Row = 8;
            this.animationDownCtl1.Size = new Size(297, 112);
            this.animationDownCtl1.DropDownHeight0 = 100;
            this.animationDownCtl1.DropDownHeight1 = 80;
            // 
            // panelCooler
            // 
            this.panelCooler.Controls.Add(this.animationDownCtl2);
            this.panelCooler.Dock = DockStyle.Fill;
            this.panelCooler.Name = "panelCooler";
            this.animationDownCtl2.BackColor = Color.Transparent;
            this.animationDownCtl2.Location = new Point(496, 290);
            this.animationDownCtl2.Name = "animationDownCtl2";
            this.animationDownCtl2.Size = new Size(297, 112);
            this.animationDownCtl2.DropDownHeight0 = 100;
            this.animationDownCtl2.DropDownHeight1 = 80;
            // 
            // panelSettings
            // 
            this.panelSettings.Controls.AddRange(new Control[] { labelLanguage, comboLanguage, labelTemperature, comboTemperature, checkRunStart, checkWarning });
            this.panelSettings.Dock = DockStyle.Fill;
            this.panelSettings.ForeColor = Color.White;
            this.panelSettings.Name = "panelSettings";
            this.labelLanguage.Location = new Point(40, 40);
            this.labelLanguage.Name = "labelLanguage";
            this.labelLanguage.Size = new Size(120, 24);
            this.labelLanguage.Text = "语言";
            this.comboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboLanguage.Location = new Point(170, 40);
            this.comboLanguage.Name = "comboLanguage";
            this.comboLanguage.Size = new Size(160, 24);
            this.labelTemperature.Location = new Point(40, 80);
            this.labelTemperature.Name = "labelTemperature";
            this.labelTemperature.Size = new Size(120, 24);
            this.labelTemperature.Text = "温度单位";
            this.comboTemperature.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboTemperature.Items.AddRange(new object[] { "℃", "℉" });
            this.comboTemperature.Location = new Point(170, 80);
            this.comboTemperature.Name = "comboTemperature";
            this.comboTemperature.Size = new Size(160, 24);
            this.checkRunStart.Location = new Point(40, 120);
            this.checkRunStart.Name = "checkRunStart";
            this.checkRunStart.Size = new Size(290, 24);
            this.checkRunStart.Text = "开机启动";
            this.checkWarning.Location = new Point(40, 160);
            this.checkWarning.Name = "checkWarning";
            this.checkWarning.Size = new Size(290, 24);
            this.checkWarning.Text = "高温报警";
            // 
            // deviceInfoFormPanel1
            // 
            this.deviceInfoFormPanel1.Dock = DockStyle.Fill;
            this.deviceInfoFormPanel1.Name = "deviceInfoFormPanel1";
            // 
            // notifyIcon1, timerWarning
            // 
            this.notifyIcon1.Icon = this.Icon;
            this.notifyIcon1.Text = "MatrixScreen";
            this.notifyIcon1.Visible = true;
            this.timerWarning.Enabled = true;
            this.timerWarning.Interval = 1000;
            this.timerWarning.Tick += new EventHandler(this.timerWarning_Tick);
            // 
            // frmMain
            // 
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(1290, 750);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelTop);
            this.DoubleBuffered = true;
            this.Font = new Font("思源黑体", 8.999999F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MatrixScreen";
            this.ResumeLayout(false);
        }
    }
}
