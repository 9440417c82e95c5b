/*
 * Lets the user choose either a custom animation file or a preset display mode with a colour, plus
 * a rotation, and turns that choice into animation frames for a Row×Col matrix. Two radio buttons
 * switch myCombox1 between two lists: the .ani files in the folder for the current size, or a
 * fixed set of display modes. myCombox2 holds colours and myCombox3 rotations. Selection changes
 * go through myCombox_SelectedIndexChanged into SyncInfo, which raises valuesChanged only while
 * _isSync is true, so the constructor, SetInfo and the editor-close handler clear it before
 * changing selections themselves. GetAnimation and GetAnimationRealtime read Mode, LedColor and
 * the size to build output on demand, and all display texts come from the language INI file at
 * Program.languagePath with built-in defaults.
 */
using MatrixScreen.Class;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CydaTro;

namespace MatrixScreen.MyControls
{
    public partial class AnimationDownCtl : UserControl
    {
        /// <summary>
        /// 缺省设置,亮度
        /// </summary>
        public static byte defauleLight = 15;

        /// <summary>
        /// 缺省设置,速度
        /// </summary>
        public static byte defauleSpeed = 4;

        /// <summary>
        /// 缺省颜色定义
        /// </summary>
        static private string[] defColorsNumber = { "屏幕熄灭", "红", "绿", "黄", "蓝", "紫", "青", "白" };

        /// <summary>
        /// 当前颜色定义
        /// </summary>
        private static string[] _colorsNumber = null;

        /// <summary>
        /// 动画改变信息委托
        /// </summary>
        public System.Action<AnimationDownCtl, bool> valuesChanged = null;

        /// <summary>
        /// Raised from myCombox3's SelectedIndexChanged with the current Angle, which is -1 when
        /// nothing is selected; unlike valuesChanged it does not check _isSync.
        /// </summary>
        public System.Action<AnimationDownCtl, int> angleChanged = null;

        /// <summary>
        /// Holds only 0 or 1, because the AngleOption setter folds any non-zero value to 1; the
        /// default 0 is what the constructor applies.
        /// </summary>
        private int _AngleOption;

        /// <summary>
        /// Row and Col set both the frame size passed to the animation builders and the folder
        /// LoadCombox scans for .ani files, so after changing them LoadCombox must run again to
        /// refresh the custom list.
        /// </summary>
        private int _row = 8;
        private int _col = 28;
        /// <summary>
        /// Remembered drop-down heights, written through the DropDownHeight0/1 setters and applied
        /// again by LoadCombox after it refills myCombox1.
        /// </summary>
        private int _dropDownHeight0 = 100;
        private int _dropDownHeight1 = 100;
        /// <summary>
        /// When false, SyncInfo drops notifications; without it, each selection made while applying
        /// saved settings would reach the host as if the user had made it.
        /// </summary>
        private bool _isSync = true;//防止循环触发

        /// <summary>
        /// 缺省点整速度
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        static byte defSpeed(int row, int col)
        {
            // Only the 8×28 size gets 7; every other size, including the 16×16 and 27-row cases,
            // ends at 8. GetAnimation multiplies this by 20, so 8×28 yields a frame speed of 140
            // and other sizes 160.
            if (row == 8 && col == 28) return 7;
            else if (row == 16 && col == 16) return 8;
            else if (row == 27) return 8;

            return 8;
        }

        /// <summary>
        /// 速度
        /// </summary>
        public byte Speed { get { return defSpeed(Row, Col); } }

        /// <summary>
        /// 需要显示的行数
        /// </summary>
        public int Row { get { return _row; } set { _row = value; } }

        /// <summary>
        /// 需要显示的列数
        /// </summary>
        public int Col { get { return _col; } set { _col = value; } }

        /// <summary>
        /// 角度是否可用
        /// </summary>
        public bool IsAngle { get { return myCombox3.Visible; } set { myCombox3.Visible = value; } }

        /// <summary>
        /// 获取或设置当前角度
        /// </summary>
        public int Angle
        {
            // Returns the AngleInfo value of the selected entry rather than its index, so with
            // AngleOption 1 the second entry reports 2, not 1; no selection gives -1.
            get
            {
                if (myCombox3.SelectedIndex < 0) return -1;
                return (myCombox3.Items[myCombox3.SelectedIndex] as AngleInfo).value;
            }
            set
            {
                // Searches by value; if no entry carries it, for example 1 or 3 when only 0 and 2
                // are listed, the current selection stays as it was.
                foreach (var it in myCombox3.Items)
                {
                    if (it is AngleInfo && (it as AngleInfo).value == value)
                    {
                        myCombox3.SelectedIndex = myCombox3.Items.IndexOf(it);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 0-旋转0、90、180、270度
        /// 1-垂直翻转0度、翻转180度
        /// </summary>
        public int AngleOption
        {
            get { return _AngleOption; }
            set
            {
                // Option 0 lists values 0–3 and option 1 only 0 and 2; after the list is rebuilt,
                // index 0 is selected, which raises angleChanged once a handler is attached.
                if (value == 0)
                {
                    _AngleOption = 0;
                    myCombox3.Items.Clear();
                    myCombox3.Items.Add(new AngleInfo(0));
                    myCombox3.Items.Add(new AngleInfo(1));
                    myCombox3.Items.Add(new AngleInfo(2));
                    myCombox3.Items.Add(new AngleInfo(3));
                }
                else
                {
                    _AngleOption = 1;
                    myCombox3.Items.Clear();
                    myCombox3.Items.Add(new AngleInfo(0));
                    myCombox3.Items.Add(new AngleInfo(2));
                }
                myCombox3.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 获取或设置动画列表最大的下拉高度
        /// </summary>
        public int DropDownHeight0
        {
            get { return _dropDownHeight0; }
            set
            {
                _dropDownHeight0 = value;
                // Pushes the height to the combo at once; the field keeps it so LoadCombox can
                // apply it again.
                myCombox1.DropDownHeight = value;
            }
        }

        /// <summary>
        /// 获取或设置预设列表最大的下拉高度
        /// </summary>
        public int DropDownHeight1
        {
            get { return _dropDownHeight1; }
            set
            {
                _dropDownHeight1 = value;
                myCombox2.DropDownHeight = value;
            }
        }

        #region 显示模式编辑
        /// <summary>
        /// 将mode转换文字说明
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static string ModeToString(int mode)
        {
            string txt = "";
            // Covers modes 2–9 only and is the inverse of StringToMode for them; any other value,
            // including the ids 20–23 and 30 in SetDisplayMode's list, returns an empty string.
            switch (mode)
            {
                case 2: txt = "L-T+D+C+G"; break;
                case 3: txt = "L-T+D+C"; break;
                case 4: txt = "L-T+D"; break;
                case 5: txt = "L-D"; break;
                case 6: txt = "L-D+C+G"; break;
                case 7: txt = "L-D+C"; break;
                case 8: txt = "L-C+G"; break;
                case 9: txt = "L-C"; break;
            }

            return txt;
        }

        /// <summary>
        /// 将文字说明转换成mode
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        public static int StringToMode(string txt)
        {
            int mode = -1;
            // Exact, case-sensitive match on the same eight strings; anything else, including
            // null, gives -1.
            switch (txt)
            {
                case "L-T+D+C+G": mode = 2; break;
                case "L-T+D+C": mode = 3; break;
                case "L-T+D": mode = 4; break;
                case "L-D": mode = 5; break;
                case "L-D+C+G": mode = 6; break;
                case "L-D+C": mode = 7; break;
                case "L-C+G": mode = 8; break;
                case "L-C": mode = 9; break;
                default: mode = -1; break;
            }

            return mode;
        }
        #endregion

        #region 获取动画
        /// <summary>
        /// 获取预制的动画
        /// </summary>
        /// <returns></returns>
        public MIVEVOHelpLib.AnimationFrame GetAnimation()
        {
            // The preset builder and its fallback get brightness 255, while the screen-off frame
            // uses defauleLight (15).
            int lightDefault = 255;
            try
            {
                MIVEVOHelpLib.AnimationFrame frameSelect = null;
                var mode = Mode;
                // Mode 1 means the custom radio button is checked; Mode -1 (nothing picked) skips
                // both branches and null is returned.
                if (mode == 1)//使用自定义编号
                {
                    // Each missing piece, whether no selection, an item that is not a ComItemInfo,
                    // or an empty path, yields null instead of a load attempt.
                    if (myCombox1.SelectedItem == null) return null;
                    ComItemInfo iteminfo = myCombox1.SelectedItem as ComItemInfo;
                    if (iteminfo == null) return null;
                    if (string.IsNullOrEmpty(iteminfo.path)) return null;

                    frameSelect = MIVEVOHelpLib.AnimationFrame.LoadFile(iteminfo.path);
                }
                else if (mode > 1)//预设模式使用自定义颜色
                {
                    // LedColor -1 means no colour is selected, so there is nothing to build.
                    if (LedColor < 0) return null;
                    else if (LedColor == 0)//当等于0时，全屏关闭
                    {
                        // Colour 0 switches the screen off: a Row×Col animation with one frame
                        // added, speed defauleSpeed×20 = 80 and brightness 15, built without
                        // calling the preset builder.
                        frameSelect = new MIVEVOHelpLib.AnimationFrame(Row, Col);
                        frameSelect.speed = defauleSpeed * 20;
                        frameSelect.light = defauleLight;

                        frameSelect.AddFrame();
                        return frameSelect;
                    }

                    // Builds the preset for the chosen mode and RGB colour with speed Speed×20,
                    // for example 7×20 = 140 on an 8×28 matrix.
                    frameSelect = CydaTro.Animation.AnimationHelp.GetAnimation(Row, Col, SelectColor, mode, Speed * 20, lightDefault);
                    // If the builder returns null, a one-frame animation with the same speed and
                    // brightness 255 is returned, so callers still get a frame set for a valid
                    // colour.
                    if (frameSelect == null)
                    {
                        frameSelect = new MIVEVOHelpLib.AnimationFrame(Row, Col);
                        frameSelect.speed = Speed * 20;
                        frameSelect.light = (byte)lightDefault;

                        frameSelect.AddFrame();
                    }
                }

                return frameSelect;
            }
            catch (Exception)
            {
                // Any exception thrown while loading or building becomes null, so callers must
                // treat null as no animation.
                return null;
            }

        }

        /// <summary>
        /// 获取动画
        /// </summary>
        /// <returns></returns>
        public CydaTro.Animation.AnimationRealtime GetAnimationRealtime()
        {
            try
            {
                // Passes Mode, size and colour straight through; with the custom button checked
                // Mode is 1 and the colour is whatever myCombox2 still holds. Exceptions give
                // null.
                return new CydaTro.Animation.AnimationRealtime(Mode, Row, Col, SelectColor);
            }
            catch
            {
                return null;
            }
        }
        #endregion

        #region 属性相关信息
        /// <summary>
        /// 显示模式，-1:未设置，1~n：具体模式
        /// </summary>
        public int Mode
        {
            set
            {
                try
                {
                    // Only DisplayMode items can match, so this works only after LoadCombox has
                    // filled the preset list; an unknown mode leaves the selection unchanged and
                    // exceptions are swallowed.
                    foreach (var it in myCombox1.Items)
                    {
                        if (it is DisplayMode && (it as DisplayMode).mode == value)
                        {
                            myCombox1.SelectedItem = it;
                            break;
                        }
                    }
                }
                catch { }
            }
            get
            {
                // The custom radio button takes precedence over the list: it yields 1 even when no
                // file is selected.
                if (myRadioButton1.Checked) return 1;
                if (myCombox1.SelectedIndex < 0)return -1;
                
                var it = myCombox1.SelectedItem as DisplayMode;
                if (it == null) return -1;
                else return it.mode;
            }
        }

        /// <summary>
        /// 获取动画文件的完整路径
        /// </summary>
        public string Animation
        {
            get
            {
                // Returns an empty string in preset mode or when no file is selected.
                if (!myRadioButton1.Checked) return "";
                if (myCombox1.SelectedItem == null) return "";
                else return (myCombox1.SelectedItem as ComItemInfo).path;
            }
        }

        /// <summary>
        /// 获取或设置预设动画颜色
        /// 0-关闭
        /// 1-红
        /// 2-绿
        /// 3-黄(红+绿)
        /// 4-蓝
        /// 5-紫(蓝+红)
        /// 6-青(蓝+绿)
        /// 7-白(红+绿+蓝)
        /// </summary>
        public int LedColor
        {
            get
            {
                // The constructor adds colours 0–7 in order, so the list index is the colour
                // number and -1 means none selected.
                return myCombox2.SelectedIndex;
            }
            set
            {
                myCombox2.SelectedIndex = value;
            }
        }

        /// <summary>
        /// 获取列表中选中颜色的RGB
        /// </summary>
        private Color SelectColor
        {
            get
            {
                // Maps colour numbers 1–7 to full-intensity RGB, for example 5 gives (255, 0,
                // 255); 0 or no selection gives black with alpha 0.
                if (myCombox2.SelectedIndex == 1) return Color.FromArgb(255, 0, 0);
                else if (myCombox2.SelectedIndex == 2) return Color.FromArgb(0, 255, 0);
                else if (myCombox2.SelectedIndex == 3) return Color.FromArgb(255, 255, 0);
                else if (myCombox2.SelectedIndex == 4) return Color.FromArgb(0, 0, 255);
                else if (myCombox2.SelectedIndex == 5) return Color.FromArgb(255, 0, 255);
                else if (myCombox2.SelectedIndex == 6) return Color.FromArgb(0, 255, 255);
                else if (myCombox2.SelectedIndex == 7) return Color.FromArgb(255, 255, 255);
                else return Color.FromArgb(0, 0, 0, 0);

            }
        }
        #endregion

        /// <summary>
        /// 发送值改变信息
        /// </summary>
        private void SyncInfo()
        {
            try
            {
                // Exceptions from host handlers are swallowed so they do not surface in the combo
                // event; Edit_FormClosed calls valuesChanged directly with false, outside this
                // check.
                if (_isSync) valuesChanged?.Invoke(this, true);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 颜色编号信息
        /// </summary>
        static private string[] ColorsNumber { get { return _colorsNumber; } }

        /// <summary>
        /// 颜色编号转文字
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string NumberToColor(int number)
        {
            // _colorsNumber is filled by the instance Loadlanguage, so this needs at least one
            // control to have been constructed; numbers outside the table give an empty string.
            if (number < 0 || number >= ColorsNumber.Length) return "";
            return ColorsNumber[number];
        }

        /// <summary>
        /// 文字转颜色编号
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        public static int ColorToNumber(string txt)
        {
            int color = -1;
            switch (txt)
            {
                case "屏幕熄灭": color = 0; break;
                case "红": color = 1; break;
                case "绿": color = 2; break;
                case "黄": color = 3; break;
                case "蓝": color = 4; break;
                case "紫": color = 5; break;
                case "青": color = 6; break;
                case "白": color = 7; break;
                // 语言文件中的颜色名称
                default: color = ColorsNumber == null ? -1 : Array.IndexOf(ColorsNumber, txt); break;
            }
            return color;
        }

        /// <summary>
        /// 设置显示模式列表
        /// </summary>
        private void SetDisplayMode(MyCombox combox)
        {
            try
            {
                // These ids (4, 20–23, 30) are the values Mode reports for preset choices; each
                // label can be replaced from the INI file by DisplayMode.
                combox.Items.Clear();
                combox.Items.Add(new DisplayMode(4, "日期时间"));
                combox.Items.Add(new DisplayMode(23, "时钟"));
                combox.Items.Add(new DisplayMode(20, "CPU温度"));
                combox.Items.Add(new DisplayMode(21, "GPU温度"));
                combox.Items.Add(new DisplayMode(22, "风扇转速"));
                combox.Items.Add(new DisplayMode(30, "模式轮播"));

                combox.Text = myCombox3Txt;
            }
            catch { }
        }

        /// <summary>
        /// Texts written into the combos' Text; Loadlanguage overwrites them from the INI file
        /// before the constructor first uses them.
        /// </summary>
        string myCombox1Txt = "动画选择";
        string myCombox2Txt = "颜色选择";
        string myCombox3Txt = "模式选择";
        /// <summary>
        /// 加载语言文件
        /// </summary>
        public void Loadlanguage()
        {
            string path = Program.languagePath;

            //拷贝缺省值
            _colorsNumber = new string[defColorsNumber.Length];
            // Each colour name is read as Color0…Color7 under the AnimationDownCtl section, with
            // the built-in name as the default value.
            for (int index = 0; index < defColorsNumber.Length; index++)
            {
                _colorsNumber[index] = CydaTro.ReadWriteINI.ReadIniData(nameof(AnimationDownCtl), $"Color{index}", defColorsNumber[index], path);
            }

            // Control texts use the runtime type's name as the section, while the colour names
            // above use the fixed class name; both are AnimationDownCtl unless the control is
            // subclassed.
            myRadioButton1.tText = CydaTro.ReadWriteINI.ReadIniData(this.GetType().Name, "myRadioButton1", myRadioButton1.tText, path);
            myRadioButton2.tText = CydaTro.ReadWriteINI.ReadIniData(this.GetType().Name, "myRadioButton2", myRadioButton2.tText, path);
            label1.Text = CydaTro.ReadWriteINI.ReadIniData(this.GetType().Name, "label1", label1.Text, path);
            myCombox1Txt = CydaTro.ReadWriteINI.ReadIniData(this.GetType().Name, "myCombox1", "动画选择", path);
            myCombox2Txt = CydaTro.ReadWriteINI.ReadIniData(this.GetType().Name, "myCombox2", "颜色选择", path);
            myCombox3Txt = CydaTro.ReadWriteINI.ReadIniData(this.GetType().Name, "myCombox3", "模式选择", path);

            // The colour and rotation lists show the names just read; SetInfo selects in them.
            myCombox2.Items.Clear();
            for (int index = 0; index <= 7; index++)
            {
                myCombox2.Items.Add(NumberToColor(index));
            }
            AngleOption = _AngleOption;
        }

        /// <summary>
        /// Order matters. Texts are loaded before the colour list is built from them. The rotation
        /// list and colour list are filled before event handlers are attached. The first radio
        /// check runs with _isSync false, so the initial LoadCombox sends nothing to the host.
        /// </summary>
        public AnimationDownCtl()
        {
            InitializeComponent();

            //--加载语言
            Loadlanguage();

            // label1 becomes a child of label4, placed at its right edge, and forwards its clicks
            // to label4_Click so the whole button opens the editor.
            label4.Controls.Add(label1);
            label1.Click += new EventHandler(label4_Click);
            label1.Location = new Point(label4.Width - label1.Width, 0);

            label4.BackColor = Color.Transparent;
            Class.FromHelp.SetControlBackImage(label4, Properties.Resources.点整编辑器1, Properties.Resources.点整编辑器0);

            myCombox2.Items.Clear();
            // Adding numbers 0–7 in order keeps LedColor equal to the item index.
            for (int index = 0; index <= 7; index++)
            {
                myCombox2.Items.Add(NumberToColor(index));
            }
            // Applies the default option 0, filling the four rotations and selecting the first
            // before the angle handler is attached.
            AngleOption = _AngleOption;
            myCombox2.Text = "  " + myCombox2Txt;

            myRadioButton1.CheckedChanged += myRadioButton_CheckedChanged;
            myRadioButton2.CheckedChanged += myRadioButton_CheckedChanged;
            myCombox1.SelectedIndexChanged += myCombox_SelectedIndexChanged;
            myCombox2.SelectedIndexChanged += myCombox_SelectedIndexChanged;
            myCombox3.SelectedIndexChanged += (sender, e) => { angleChanged?.Invoke(this, Angle); };
            _isSync = false;
            // Checking the custom button runs myRadioButton_CheckedChanged and so LoadCombox,
            // which lists the .ani files for the default 8×28 size.
            myRadioButton1.Checked = true;
            _isSync = true;
            DropDownHeight0 = 100;
            // This is the colour list height; LoadCombox applies it again in preset mode.
            DropDownHeight1 = 20;
        }



        /// <summary>
        /// Rebuilds myCombox1 for whichever radio button is checked. Custom mode lists the *.ani
        /// files in the folder from AnimationFrame.GetLocalPath(Row, Col), shown by name without
        /// extension, and hides the colour combo. Preset mode lists the display modes and shows it.
        /// Exceptions are swallowed.
        /// </summary>
        public void LoadCombox()
        {
            try
            {
                if (myRadioButton1.Checked)
                {
                    myRadioButton2.Checked = false;
                    myCombox1.Items.Clear();
                    foreach (var it in Class.GlobalClass.GetDirectoryFiles(MIVEVOHelpLib.AnimationFrame.GetLocalPath(Row, Col), "*.ani"))
                    {
                        myCombox1.Items.Add(new ComItemInfo(it.FullName));
                    }
                    myCombox1.Text = "  " + myCombox1Txt;
                    myCombox2.Visible = false;


                    DropDownHeight0 = _dropDownHeight0;
                }
                else
                {
                    myRadioButton1.Checked = false;
                    SetDisplayMode(myCombox1);
                    myCombox2.Visible = true;
                    DropDownHeight0 = _dropDownHeight0;
                    DropDownHeight1 = _dropDownHeight1;
                }
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Hooked to the editor window's FormClosing in label4_Click. In custom mode it re-reads
        /// the .ani folder so files saved in the editor appear. It re-selects the previous choice
        /// by file name and reports it with valuesChanged(false) directly, since _isSync is off
        /// during the reload. It then detaches itself so repeated openings do not stack handlers.
        /// </summary>
        private void Edit_FormClosed(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (myRadioButton1.Checked)
                {
                    _isSync = false;
                    try
                    {
                        var itemSel = myCombox1.SelectedItem as ComItemInfo;

                        myCombox1.Items.Clear();
                        foreach (var it in Class.GlobalClass.GetDirectoryFiles(MIVEVOHelpLib.AnimationFrame.GetLocalPath(Row, Col), "*.ani"))
                        {
                            myCombox1.Items.Add(new ComItemInfo(it.FullName));
                        }

                        //选中原先有的动画
                        if (itemSel == null)
                        {
                            myCombox1.Text = "  " + myCombox1Txt;
                            myCombox2.Visible = false;
                            DropDownHeight0 = _dropDownHeight0;
                        }
                        else
                        {
                            foreach (var it in myCombox1.Items)
                            {
                                // Matches on file name without extension; if that file no longer
                                // exists, nothing is selected and no notification is sent.
                                if ((it as ComItemInfo).fileName == itemSel.fileName)
                                {
                                    myCombox1.SelectedItem = it;
                                    valuesChanged?.Invoke(this, false);
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                    finally
                    {
                        _isSync = true;
                    }
                }

                // Removal works with a new delegate because delegates for the same target and
                // method compare equal.
                if (From.frmMain.Singleton != null && From.frmMain.Singleton.frmedit != null)
                    From.frmMain.Singleton.frmedit.FormClosing -= new FormClosingEventHandler(Edit_FormClosed);

            }
            catch (Exception) { }

        }

        /// <summary>
        /// 单选按钮任何焦点改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void myRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                var button = sender as MyRadioButton;
                // Events for a button turning off are ignored, so only the newly checked button
                // clears the other and reloads the list.
                if (button == null || !button.Checked) return;

                if (button == myRadioButton1) myRadioButton2.Checked = false;
                else myRadioButton1.Checked = false;


                LoadCombox();
            }
            catch { }
        }

        /// <summary>
        /// 动画列表，预设列表事件触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myCombox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A preset mode picked while no colour is selected is not reported; for example,
                // choosing mode 23 with colour -1 is silent, and picking colour 1 afterwards calls
                // SyncInfo.
                if (sender == myCombox1 && Mode > 1)
                {
                    if (myCombox2.SelectedIndex == -1) return;
                }
                SyncInfo();
            }
            catch (Exception ee)
            {
                // Unlike the other handlers, errors here are shown to the user in a message box.
                MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// 点阵编辑器按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label4_Click(object sender, EventArgs e)
        {
            // Also reached by clicking label1. Opens the editor for the current size through the
            // main window; if its editor form then exists, Edit_FormClosed is hooked so the custom
            // list refreshes when it closes.
            From.frmMain.Singleton.ShowFormEdit(Row, Col);

            //控制动画
            if (From.frmMain.Singleton != null && From.frmMain.Singleton.frmedit != null)
                From.frmMain.Singleton.frmedit.FormClosing += new FormClosingEventHandler(Edit_FormClosed);
        }

        /// <summary>
        /// 根据SProductPlan信息设置动画区域
        /// </summary>
        /// <param name="product"></param>
        public void SetInfo(ProductInfo product)
        {
            // Applies saved settings without notifying the host: _isSync is cleared first and
            // restored in finally, even on the null early return. Checking a radio button runs
            // LoadCombox, so the matching list is freshly filled before the saved file name or
            // mode is looked up.
            try
            {
                _isSync = false;
                if (product == null) return;
                if (product.AnimationType == 1)//自定义
                {
                    myRadioButton1.Checked = true;
                    foreach (var it in myCombox1.Items)
                    {
                        if ((it as ComItemInfo).fileName == product.AnimationName)
                        {
                            myCombox1.SelectedItem = it;
                            break;
                        }
                    }
                }
                else
                {
                    myRadioButton2.Checked = true;

                    //显示类型
                    Mode = product.AnimationType;

                    //颜色值
                    LedColor = product.AnimationColor;
                    myCombox2.SelectedIndex = product.AnimationColor;
                }
                //角度值

                if (product.RotationAngle < 0) product.RotationAngle = 0;
                else if (product.RotationAngle > 3) product.RotationAngle = 3;
                // RotationAngle is first clamped into 0..3 and written back into the passed
                // product, for example 5 becomes 3 and -2 becomes 0; with AngleOption 1, a value
                // of 1 or 3 matches no entry and the rotation stays unchanged.
                Angle = product.RotationAngle;
            }
            catch
            {

            }
            finally
            {
                _isSync = true;
            }
        }
        /// <summary>
        /// 根据Cooler信息设置动画区域
        /// </summary>
        /// <param name="cooler"></param>
        public void SetInfo(CydaTro.ProductCooler cooler)
        {
            // Same steps as the ProductInfo overload, reading Mode, AnimationName, LedColor and
            // RotationAngle from the cooler; notifications stay off until finally.
            try
            {
                _isSync = false;
                if (cooler == null) return;
                if (cooler.Mode == 1)//自定义
                {
                    myRadioButton1.Checked = true;
                    foreach (var it in myCombox1.Items)
                    {
                        if ((it as ComItemInfo).fileName == cooler.AnimationName)
                        {
                            myCombox1.SelectedItem = it;
                            break;
                        }
                    }
                }
                else
                {
                    myRadioButton2.Checked = true;

                    //显示类型
                    Mode = cooler.Mode;

                    //颜色值
                    LedColor = cooler.LedColor;
                }
                //角度值
                if (cooler.RotationAngle < 0) cooler.RotationAngle = 0;
                else if (cooler.RotationAngle > 3) cooler.RotationAngle = 3;
                // The clamp above writes back into the cooler object, so the caller sees the
                // corrected rotation.
                Angle = cooler.RotationAngle;
            }
            catch
            {

            }
            finally
            {
                _isSync = true;
            }
        }

        /// <summary>
        /// 设备动画类别
        /// </summary>
        private class ComItemInfo
        {
            /// <summary>
            /// 全路径
            /// </summary>
            public string path { get; private set; }
            /// <summary>
            /// 文件名
            /// </summary>
            public string fileName { get; private set; }

            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="path"></param>
            public ComItemInfo(string path)
            {
                // Keeps the full path for loading and the name without extension, which is both
                // the list text and the key matched against saved AnimationName values.
                this.path = path;
                this.fileName = Path.GetFileNameWithoutExtension(path);
            }

            public override string ToString()
            {
                return fileName;
            }
        }

        /// <summary>
        /// 角度选择
        /// </summary>
        public class AngleInfo
        {
            public string name;
            public int value;
            /// <summary>
            /// 旋转角度，值为 angleName 的下标
            /// </summary>
            public enum AngleType
            {
                _0 = 0,
                _90 = 1,
                _180 = 2,
                _270 = 3
            }
            static private string[] defangleName = { "旋转0°", "旋转90°", "旋转180°", "旋转270°" };
            private static string[] _angleName = null;
            static private string[] angleName
            {
                get
                {
                    // Names load on first use; Loadlanguage can also be called directly to read
                    // them again.
                    if (_angleName == null) Loadlanguage();
                    return _angleName;
                }
            }

            /// <summary>
            /// 加载语言文件
            /// </summary>
            public static void Loadlanguage()
            {
                try
                {
                    string path = MatrixScreen.Program.languagePath;
                    // Reads angle0–angle3 under the AngleRototation section with the built-in
                    // labels as defaults; errors are swallowed.
                    _angleName = new string[defangleName.Length];
                    for (int index = 0; index < _angleName.Length; index++)
                    {
                        _angleName[index] = CydaTro.ReadWriteINI.ReadIniData("AngleRototation", $"angle{index}", defangleName[index], path);
                    }
                }
                catch { }
            }

            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="value"></param>
            public AngleInfo(int value)
            {
                // value indexes the name table directly, so only 0–3 are valid; AngleOption passes
                // only values in that range.
                this.name = angleName[value];
                this.value = value;
            }

            public override string ToString()
            {
                return name;
            }
        }

        class DisplayMode
        {
            public int mode;
            public string name;

            private static string GetModeName(int mode, string name)
            {
                // Reads the key Mode followed by the id under the AnimationDownCtl section, with
                // the given name as the default.
                return CydaTro.ReadWriteINI.ReadIniData("AnimationDownCtl", $"Mode{mode}", name, Program.languagePath);
            }

            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="mode"></param>
            /// <param name="name"></param>
            public DisplayMode(int mode, string name)
            {
                this.mode = mode;
                // The label is fixed at construction; SetDisplayMode creates new instances on each
                // refill, so INI changes appear then.
                this.name = GetModeName(mode, name);
            }

            public override string ToString()
            {
                return name;
            }
        }
    }
}
