/*
 * Implements the animation editor window for one fixed LED matrix size at a time. SetMode picks
 * one of two EditAnimation grids, stores the row and column count, and loads the .ani files from
 * the folder for that size into a scrollable list of FileBar items. Clicking a bar loads its
 * AnimationFrame into the AnimationPic thumbnail strip and writes the first frame into the active
 * grid. The colour, brightness, speed and move-effect controls write straight into that shared
 * animation. Saving writes the file and, for an existing file, sends it to matching connected
 * devices. A global keyboard hook turns key releases into copy, paste, delete, nudge and undo
 * commands on the grid.
 */
using MatrixScreen.Class;
using MatrixScreen.MyControls;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MIVEVOHelpLib;
using CydaTro;

namespace MatrixScreen.From
{
    public class frmEdit : Form
    {
        /// <summary>
        /// Semi-transparent white used only as the outline pen around the current-colour swatch
        /// drawn by SetSelectColor.
        /// </summary>
        private Color bgColr = Color.FromArgb(100, 255, 255, 255);
        /// <summary>
        /// Prefix for generated file names in GetNextFileName; Loadlanguage can replace it from the
        /// language file, which also changes the names new files get.
        /// </summary>
        private string defNewAnimationName = "新建动画";
        private string toolTipImport = "导入";
        private string toolTipExport = "导出";
        private string toolTipNewani = "新建动画";
        /// <summary>
        /// The grid being edited; SetMode sets it to editAnimation1 or editAnimation2, and nearly
        /// every handler works through it, so none of them work before SetMode has run.
        /// </summary>
        private EditAnimation _noweditor;
        /// <summary>
        /// Matrix height and width set by SetMode; they fix the storage folder, the size of new
        /// animations and the size check on import.
        /// </summary>
        private int _row = 0;
        private int _col = 0;
        /// <summary>
        /// Index of the frame currently written into the grid; the thumbnail click handler compares
        /// against it so clicking the same frame again does not reload it.
        /// </summary>
        int selectPicIndex = -1;
        /// <summary>
        /// Animation being edited; set at the end of SetAnimation and read by playback and by the
        /// move-effect handler.
        /// </summary>
        private AnimationFrame _nowanimation;
        /// <summary>
        /// Keyboard hook installed in the constructor; it delivers key events to MyHookProc.
        /// </summary>
        private KeyboardHookLib _hookKey = new KeyboardHookLib();
        /// <summary>
        /// Number of frames one playback cycle has, taken from PlayFrameCount when playback starts;
        /// timer1_Tick wraps _playIndex back to 0 when it reaches this.
        /// </summary>
        private int _frameCount = 0;
        private int _playIndex = 0;
        delegate void EventAnimation_Key(string key);
        /// <summary>
        /// Holds Key_AnimationData so the method can re-invoke itself on the UI thread through
        /// Control.Invoke.
        /// </summary>
        private EventAnimation_Key animation_Key_Click;
        /// <summary>
        /// Effect labels in display order; Loadlanguage lays them out left to right after the texts
        /// are translated, because the widths change with the language.
        /// </summary>
        List<Label> moveLabel = new List<Label>();

        /// <summary>
        /// Cells taken by the last copy; paste writes them back, so they carry over between frames
        /// and files, and SetMode clears them when the matrix size changes.
        /// </summary>
        List<EditAnimation.GridDataInfo> copyColors = new List<EditAnimation.GridDataInfo>();
        public string folderPath { get { return AnimationFrame.GetFolderName(_row, _col); } }
        /// <summary>
        /// Folder holding the .ani files for the current size; all new, imported and saved files go
        /// here.
        /// </summary>
        public string localPath { get { return AnimationFrame.GetLocalPath(_row, _col); } }
        /// <summary>
        /// Reads every visible text from the language INI file, using the current text as the
        /// default when a key is missing, and then lays out the effect labels.
        /// </summary>
        private void Loadlanguage()
        {
            var full = Program.languagePath;
            defNewAnimationName = ReadWriteINI.ReadIniData(GetType().Name, "NewAnimationName", defNewAnimationName, full);
            toolTipImport = ReadWriteINI.ReadIniData(GetType().Name, "toolTipImport", toolTipImport, full);
            toolTipExport = ReadWriteINI.ReadIniData(GetType().Name, "toolTipExport", toolTipExport, full);
            toolTipNewani = ReadWriteINI.ReadIniData(GetType().Name, "toolTipNewani", toolTipNewani, full);
            myButton1.Text = ReadWriteINI.ReadIniData(GetType().Name, "myButton1", myButton1.Text, full);
            button1.Text = ReadWriteINI.ReadIniData(GetType().Name, "button1", button1.Text, full);

            la_move_Qifu.Text = ReadWriteINI.ReadIniData(GetType().Name, "la_move_Qifu", la_move_Qifu.Text, full);
            la_move_Jiti.Text = ReadWriteINI.ReadIniData(GetType().Name, "la_move_Jiti", la_move_Jiti.Text, full);
            la_move_Shizi.Text = ReadWriteINI.ReadIniData(GetType().Name, "la_move_Shizi", la_move_Shizi.Text, full);
            la_move_Huixuan.Text = ReadWriteINI.ReadIniData(GetType().Name, "la_move_Huixuan", la_move_Huixuan.Text, full);
            la_move_up.Text = ReadWriteINI.ReadIniData(GetType().Name, "la_move_up", la_move_up.Text, full);
            la_move_Sibianxing.Text = ReadWriteINI.ReadIniData(GetType().Name, "la_move_Sibianxing", la_move_Sibianxing.Text, full);
            la_move_down.Text = ReadWriteINI.ReadIniData(GetType().Name, "la_move_down", la_move_down.Text, full);
            la_move_right.Text = ReadWriteINI.ReadIniData(GetType().Name, "la_move_right", la_move_right.Text, full);
            la_move_Xinxing.Text = ReadWriteINI.ReadIniData(GetType().Name, "la_move_Xinxing", la_move_Xinxing.Text, full);
            la_move_none.Text = ReadWriteINI.ReadIniData(GetType().Name, "la_move_none", la_move_none.Text, full);
            la_move_left.Text = ReadWriteINI.ReadIniData(GetType().Name, "la_move_left", la_move_left.Text, full);
            label19.Text = ReadWriteINI.ReadIniData(GetType().Name, "label19", label19.Text, full);
            label16.Text = ReadWriteINI.ReadIniData(GetType().Name, "label16", label16.Text, full);
            label9.Text = ReadWriteINI.ReadIniData(GetType().Name, "label9", label9.Text, full);
            label11.Text = ReadWriteINI.ReadIniData(GetType().Name, "label11", label11.Text, full);
            label20.Text = ReadWriteINI.ReadIniData(GetType().Name, "label20", label20.Text, full);
            label7.Text = ReadWriteINI.ReadIniData(GetType().Name, "label7", label7.Text, full);
            label1.Text = ReadWriteINI.ReadIniData(GetType().Name, "label1", label1.Text, full);
            la_delete_panel.Text = ReadWriteINI.ReadIniData(GetType().Name, "la_delete_panel", la_delete_panel.Text, full);
            la_delete_yes.Text = ReadWriteINI.ReadIniData(GetType().Name, "la_delete_yes", la_delete_yes.Text, full);
            la_delete_no.Text = ReadWriteINI.ReadIniData(GetType().Name, "la_delete_no", la_delete_no.Text, full);

            moveLabel.Add(label9);
            moveLabel.Add(la_move_none);
            moveLabel.Add(la_move_left);
            moveLabel.Add(la_move_right);
            moveLabel.Add(la_move_down);
            moveLabel.Add(la_move_up);
            moveLabel.Add(la_move_Xinxing);
            moveLabel.Add(la_move_Sibianxing);
            moveLabel.Add(la_move_Huixuan);
            moveLabel.Add(la_move_Jiti);
            moveLabel.Add(la_move_Shizi);
            moveLabel.Add(la_move_Qifu);
            // For example, label9 starts at 0; if it is 64 wide, la_move_none goes at 84 (64 +
            // 20), and if that is 19 wide la_move_left goes at 113 (84 + 19 + 10), each later
            // label following the previous one with a 10 pixel gap.
            moveLabel[0].Left = 0;
            var left = moveLabel[0].Width + 20;
            for (int i = 1; i < moveLabel.Count; i++)
            {
                moveLabel[i].Left = left;
                left += moveLabel[i].Width + 10;
            }
        }

        /// <summary>
        /// Builds the controls, applies the language texts and wires the panels. SetMode must be
        /// called before the editor is used, because _noweditor stays null until then.
        /// </summary>
        public frmEdit()
        {
            InitializeComponent();
            Loadlanguage();
            this.BackgroundImage = Properties.Resources.bg_edit;
            pic_nowColor.BackColor = Color.Transparent;
            // Grid colour changes from both editors go to animationPic1, whichever one SetMode
            // makes active.
            editAnimation1.GridColorChanged += animationPic1.Color_Changed;
            editAnimation2.GridColorChanged += animationPic1.Color_Changed;
            animation_Key_Click = Key_AnimationData;
            InitPanel1();
            InitPanel2();
            InitPanel3();
            InitPanel4();
            // panel5 is an overlay added on top of everything and hidden. Clicking it hides it
            // again and re-enables the grid and all four panels.
            this.Controls.Add(panel5);
            panel5.BringToFront();
            panel5.Visible = false;
            panel5.Click += (sender, e) =>
              {
                  panel5.Visible = false;
                  _noweditor.Enabled = true;
                  panel1_1.Enabled = true;
                  panel2.Enabled = true;
                  panel3.Enabled = true;
                  panel4.Enabled = true;
              };
            // Draws the first colour swatch and pushes the start colour to both grids; InitPanel3
            // has already set the RGB values it reads.
            SetSelectColor(1);
            Class.FromHelp.LoadControlsFont(this);

            // The hook stays installed for the life of the form, so MyHookProc also runs for keys
            // pressed while other controls have focus.
            _hookKey.InstallHook(MyHookProc);

            button2.Visible = false;
            button3.Visible = false;
            button4.Visible = false;
            button5.Visible = false;
            button6.Visible = false;
            button7.Visible = false;
        }

        /// <summary>
        /// Single entry point for grid commands from the hook and the hidden test buttons. When
        /// called off the UI thread it re-invokes itself through Invoke. Commands are ignored while
        /// the grid is disabled (during playback or while panel5 is shown) and while txtInput has
        /// focus, so typing there does not move pixels. Unknown keys do nothing, and any exception
        /// is swallowed.
        /// </summary>
        private void Key_AnimationData(string key)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(animation_Key_Click, key);
                }
                else
                {
                    if (!_noweditor.Enabled) return;
                    if (txtInput.Focused) return;
                    if (key == "copy")
                    {
                        // A copy always replaces the earlier clipboard; when CopyData returns null
                        // or an empty array the clipboard is left empty, so a later paste does
                        // nothing.
                        if (copyColors.Count > 0)
                            copyColors.Clear();
                        var copys = _noweditor.CopyData();
                        if (copys != null && copys.Length > 0)
                        {
                            copyColors.AddRange(copys);
                        }
                    }
                    else if (key == "paste")
                    {
                        if (copyColors != null && copyColors.Count > 0)
                        {

                            _noweditor.PasteData(copyColors.ToArray());
                        }
                    }
                    else if (key == "delete")
                    {
                        // Delete paints the selected cells transparent rather than removing them.
                        _noweditor.FillSelectGrid(Color.Transparent);
                    }
                    else if (key == "up")
                    {
                        // MoveGrid takes (dx, dy) steps; up is y minus 1, so y grows downward on
                        // the grid.
                        _noweditor.MoveGrid(0, -1);
                    }
                    else if (key == "down")
                    {
                        _noweditor.MoveGrid(0, 1);
                    }
                    else if (key == "left")
                    {
                        _noweditor.MoveGrid(-1, 0);
                    }
                    else if (key == "right")
                    {
                        _noweditor.MoveGrid(1, 0);
                    }
                    else if (key == "back")
                    {
                        _noweditor.BackUpColor();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            Key_AnimationData("left");
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Key_AnimationData("right");
        }

        private void button5_Click(object sender, EventArgs e)
        {
            Key_AnimationData("up");
        }

        private void button4_Click(object sender, EventArgs e)
        {
            Key_AnimationData("down");
        }

        private void button6_Click(object sender, EventArgs e)
        {
            Key_AnimationData("copy");
        }

        private void button7_Click(object sender, EventArgs e)
        {
            Key_AnimationData("paste");
        }

        /// <summary>
        /// Maps global key events to grid commands. handle stays false, so every key still reaches
        /// the rest of the system. Only events whose wParam equals 0x0101 count, which means each
        /// press triggers one command. Nothing is handled while the text-to-animation form is
        /// showing, or while the focus is in another window, such as the save-as dialog.
        /// </summary>
        private void MyHookProc(KeyboardHookLib.HookStruct hookStruct, int wParam, out bool handle)
        {
            handle = false;
            try
            {
                if (frmFont != null && frmFont.Visible) return;
                if (!ContainsFocus) return;
                // With Control held only the copy and paste codes are handled; every other key
                // returns here, so Control plus an arrow does not move the grid.
                if ((ModifierKeys & Keys.Control) == Keys.Control)
                {
                    if (hookStruct.vkCode == (int)Keys.C && wParam == 0x0101)//抬起
                    {
                        Key_AnimationData("copy");
                    }
                    else if (hookStruct.vkCode == (int)Keys.V && wParam == 0x0101)//抬起
                    {
                        Key_AnimationData("paste");
                    }
                    return;
                }
                if (hookStruct.vkCode == (int)Keys.Delete && wParam == 0x0101)//delete
                {
                    Key_AnimationData("delete");
                }
                else if (hookStruct.vkCode == (int)Keys.Up && wParam == 0x0101)
                {
                    Key_AnimationData("up");
                }
                else if (hookStruct.vkCode == (int)Keys.Down && wParam == 0x0101)
                {
                    Key_AnimationData("down");
                }
                else if (hookStruct.vkCode == (int)Keys.Left && wParam == 0x0101)
                {
                    Key_AnimationData("left");
                }
                else if (hookStruct.vkCode == (int)Keys.Right && wParam == 0x0101)
                {
                    Key_AnimationData("right");
                }
                else if (hookStruct.vkCode == (int)Keys.Back && wParam == 0x0101)
                {
                    Key_AnimationData("back");
                }
            }
            catch (Exception)
            {
            }

        }

        private void myButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Switches the editor to one matrix size. 8x28 and 16x50 use the wide grid editAnimation1,
        /// 16x16 and 27x27 use the square grid editAnimation2, and any other size throws. The
        /// toolbar moves under whichever grid is shown, the thumbnail colours follow the grid, and
        /// LoadFiles then lists the files for this size and selects the first one.
        /// </summary>
        public void SetMode(int row, int col)
        {
            copyColors.Clear();
            if ((row == 8 && col == 28) || (row == 16 && col == 50))
            {
                picEdit1.Visible = true;
                picEdit2.Visible = false;
                _noweditor = editAnimation1;
                panel1_1.Location = new Point(110, 280);
            }
            else if ((row == 16 && col == 16) || (row == 27 && col == 27))
            {
                picEdit2.Visible = true;
                picEdit1.Visible = false;
                _noweditor = editAnimation2;
                panel1_1.Location = new Point(110, 370);
            }
            else
            {
                throw new Exception("非法格式");
            }
            // Only the 8x28 size turns the input method off for txtInput; txtInput_TextChanged
            // also accepts only A–Z and 0–9 for that size.
            if (row == 8 && col == 28)
            {
                txtInput.ImeMode = ImeMode.Disable;
            }
            else
            {
                txtInput.ImeMode = ImeMode.NoControl;
            }
            txtInput.Text = "";

            _noweditor.Row = row;
            _noweditor.Column = col;
            // FromHelp sets up the grid for the new size; _row and _col must be set before
            // LoadFiles because localPath depends on them.
            FromHelp.SetEditAnimation(_noweditor, row, col);
            _col = col;
            _row = row;
            animationPic1.AniBackColor = _noweditor.BackColor;
            animationPic1.AniLineColor = _noweditor.LineColor;
            LoadFiles(localPath);
        }

        /// <summary>
        /// Loads an animation into the editor, or a new blank one when animation is null. It resets
        /// the tool to la_xuanze1 (fill, size 0), stops playback, shows the frames in the thumbnail
        /// strip, highlights the matching effect label, writes frame 0 into the grid and sets the
        /// brightness and speed sliders. Exceptions are swallowed, which leaves the editor partly
        /// updated.
        /// </summary>
        private void SetAnimation(AnimationFrame animation)
        {
            try
            {
                _noweditor.Mode = EditAnimation.DrawMode.Fill;
                _noweditor.FillSize = 0;
                float light, speed;
                //1.设置点击状态
                foreach (Label ctrl in _p1Label)
                {
                    if (ctrl.Name == "la_xuanze1")
                    {
                        ctrl.BackColor = Color.FromArgb(31, 34, 36);
                        ctrl.Tag = true;
                    }
                    else
                    {
                        ctrl.BackColor = Color.Transparent;
                        ctrl.Tag = false;
                    }
                }
                //1.先停止播放
                Play(false);
                //2.刷新图片.或者新建图片
                if (animation == null)
                {
                    // A new animation starts at full brightness, a speed of 40, the current matrix
                    // size and one frame. IsSave is false, so la_save_Click later picks a new file
                    // name for it instead of overwriting one.
                    light = lScrollBarLight.MaxValue;
                    speed = 40f;
                    animation = new AnimationFrame();
                    animation.IsSave = false;
                    animation.speed = (int)speed;
                    animation.light = (int)light;
                    animation.height = _row;
                    animation.width = _col;
                    animation.AddFrame();
                    animationPic1.Animation = animation;
                }
                else
                {
                    light = animation.light;
                    speed = animation.speed;
                    // animationPic1.Animation is assigned before the sliders are set further down,
                    // so their ValueChanger handlers write light and speed into this animation.
                    animationPic1.Animation = animation;
                    scrollBar2.L_ShowPosition = 0;
                    animationPic1.Top = 0;
                }
                //3.设置动画类型
                foreach (Label moveType in _p2Label)
                {
                    // The label suffix and the enum name are compared without case, so
                    // "la_move_left" matches a moveType whose name is "Left". InvokeOnClick raises
                    // all of that label's Click handlers, which also highlights it and clears the
                    // others.
                    if (moveType.Name.Replace("la_move_", "").ToLower() == animation.moveType.ToString().ToLower())
                    {
                        InvokeOnClick(moveType, EventArgs.Empty);
                        break;
                    }
                }
                selectPicIndex = 0;
                _noweditor.WriteData(animationPic1.GetFrame(0));
                //4.设置亮度速度
                lScrollBarLight.Value = light;
                // Inverse of the speed mapping in InitPanel2, where speed = (25 − Value) × 40:
                // speed 40 gives Value 24, and speed 120 gives Value 22, which maps back to 120.
                lScrollBarSpeed.Value = 25f - speed / 40f;
                _nowanimation = animation;
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Hover and press colours for action labels that do not stay selected; the colour goes
        /// back to enterColor on release because the pointer is still over the label.
        /// </summary>
        private void SetButton2(Label ctl, Color leaveColor, Color enterColor, Color downColor)
        {
            ctl.MouseEnter += (sender, e) =>
            {
                ctl.BackColor = enterColor;
            };
            ctl.MouseLeave += (sender, e) =>
            {
                ctl.BackColor = leaveColor;
            };
            ctl.MouseDown += (sender, e) =>
            {
                ctl.BackColor = downColor;
            };
            ctl.MouseUp += (sender, e) =>
            {
                try
                {
                    ctl.BackColor = enterColor;
                }
                catch { }
            };
        }
        private void SetButton3(Label ctl, Color leaveColor, Color enterColor, Color downColor)
        {
            bool isDown = false;
            ctl.Tag = isDown;
            var image = ctl.Image;
            Bitmap imgLeave = new Bitmap(ctl.Width, ctl.Height);
            Bitmap imgEnter = new Bitmap(ctl.Width, ctl.Height);
            Bitmap imgDown = new Bitmap(ctl.Width, ctl.Height);
            Bitmap imgUp = new Bitmap(ctl.Width, ctl.Height);
            var x = (ctl.Width - image.Width) / 2;
            var y = (ctl.Height - image.Height) / 2;
            using (Graphics g = Graphics.FromImage(imgLeave))
            {
                g.Clear(Color.Transparent);
                g.DrawImage(image, new Rectangle(new Point(x, y), image.Size));
                g.Save();
            }
            using (Graphics g = Graphics.FromImage(imgUp))
            {
                g.Clear(leaveColor);
                g.DrawImage(image, new Rectangle(new Point(x, y), image.Size));
                g.Save();
            }
            using (Graphics g = Graphics.FromImage(imgEnter))
            {
                g.Clear(enterColor);
                g.DrawImage(image, new Rectangle(new Point(x, y), image.Size));
                g.Save();
            }
            using (Graphics g = Graphics.FromImage(imgDown))
            {
                g.Clear(downColor);
                g.DrawImage(image, new Rectangle(new Point(x, y), image.Size));
                g.Save();
            }
            ctl.Click += (sender, e) =>
            {
                ctl.Tag = !(bool)ctl.Tag;
                if ((bool)ctl.Tag)
                    ctl.BackColor = downColor;
                else
                    ctl.BackColor = leaveColor;
            };
            ctl.MouseEnter += (sender, e) =>
            {
                ctl.BackColor = enterColor;
            };
            ctl.MouseLeave += (sender, e) =>
            {
                if ((bool)ctl.Tag)
                    ctl.BackColor = downColor;
                else
                    ctl.BackColor = leaveColor;
            };
        }
        #region panel3
        int _colorR = 0;
        int _colorG = 0;
        int _colorB = 0;
        float _colorscal = 1f;
        /// <summary>
        /// Setting colorR also writes labelR's text, which raises the TextChanged handler from
        /// InitPanel3. That handler only updates the slider when the value differs, which ends the
        /// loop. colorG, colorB and colorscal work the same way.
        /// </summary>
        private int colorR
        {
            get { return _colorR; }
            set
            {
                _colorR = value;
                labelR.Text = _colorR.ToString();
            }
        }
        private int colorG
        {
            get { return _colorG; }
            set
            {
                _colorG = value;
                labelG.Text = _colorG.ToString();
            }
        }
        private int colorB
        {
            get { return _colorB; }
            set
            {
                _colorB = value;
                labelB.Text = _colorB.ToString();
            }
        }
        /// <summary>
        /// Brightness factor for the picked colour, shown as a percentage: 0.5 shows "50".
        /// </summary>
        private float colorscal
        {
            get { return _colorscal; }
            set
            {
                _colorscal = value;
                labelL.Text = (_colorscal * 100).ToString("0");
            }
        }
        /// <summary>
        /// Builds the picked colour from RGB scaled by colorscal, sends it to both grids, and draws
        /// it as a rounded swatch in pic_nowColor. Example: R 150 at scale 0.5 gives 75. The old
        /// swatch image is disposed before the new one is set.
        /// </summary>
        private void SetSelectColor(float radius = 1)
        {
            try
            {
                var c = Color.FromArgb((int)(colorR * colorscal), (int)(colorG * colorscal), (int)(colorB * colorscal));
                editAnimation1.SelectColor = c;
                editAnimation2.SelectColor = c;
                Bitmap map = new Bitmap(pic_nowColor.Width, pic_nowColor.Height);

                RectangleF rc = new RectangleF(0, 0, map.Width, map.Height);
                Pen pen = new Pen(bgColr);
                // mark is the corner radius and d1 keeps the right and bottom edges one pixel
                // inside the bitmap so the outline stays visible. For the 20x20 swatch with radius
                // 1, left and top are {1, 18, 19}.
                float mark = radius, d1 = 1f;

                using (Graphics g = Graphics.FromImage(map))
                {
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.Clear(Color.Transparent);


                    GraphicsPath gPathR = new GraphicsPath();


                    //待Fill的区域
                    float[] left = new float[3] { rc.X + mark, rc.X + rc.Width - d1 - mark, rc.X + rc.Width - d1 };
                    float[] top = new float[3] { rc.Y + mark, rc.Y + rc.Height - d1 - mark, rc.Y + rc.Height - d1 };

                    /////闭合曲线
                    gPathR.AddLine(rc.X, top[1], rc.X, top[0]);
                    gPathR.AddArc(rc.X, rc.Y, 2 * mark, 2 * mark, 180, 90.0f);
                    gPathR.AddLine(left[0], rc.Y, left[1], rc.Y);
                    gPathR.AddArc(left[1] - mark, rc.Y, 2 * mark, 2 * mark, -90, 90.0f);
                    gPathR.AddLine(left[2], top[0], left[2], top[1]);
                    gPathR.AddArc(left[1] - mark, top[1] - mark, 2 * mark, 2 * mark, 0, 90.0f);
                    gPathR.AddLine(left[1], top[2], left[0], top[2]);
                    gPathR.AddArc(rc.X, top[1] - mark, 2 * mark, 2 * mark, 90, 90.0f);

                    using (SolidBrush brush = new SolidBrush(c))
                    {
                        g.FillPath(brush, gPathR);
                    }
                    g.DrawPath(pen, gPathR);
                    g.Save();
                    gPathR.Dispose();
                }
                pen.Dispose();
                if (pic_nowColor.Image != null)
                {
                    pic_nowColor.Image.Dispose();
                }
                pic_nowColor.Image = map;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Sets the start colour and links each slider to its number box in both directions: moving
        /// a slider updates the property, which updates the box, and typing a number in a box moves
        /// the slider. Non-numeric text is ignored through the empty catch.
        /// </summary>
        private void InitPanel3()
        {

            lScrollBarR.Value = colorR = 150;
            lScrollBarG.Value = colorG = 0;
            lScrollBarB.Value = colorB = 255;
            lScrollBarL.Value = colorscal = 1f;

            lScrollBarL.ValueChanger += lScrollBarL_ValueChanger;
            lScrollBarB.ValueChanger += lScrollBarB_ValueChanger;
            lScrollBarG.ValueChanger += lScrollBarG_ValueChanger;
            lScrollBarR.ValueChanger += lScrollBarR_ValueChanger;
            labelR.TextChanged += (sender, e) =>
              {
                  try
                  {
                      var box = sender as MyColorText;
                      if (box != null)
                      {
                          var value = int.Parse(box.Text);
                          if ((int)lScrollBarR.Value != value)
                          {
                              lScrollBarR.Value = value;
                          }
                      }
                  }
                  catch { }
              };
            labelG.TextChanged += (sender, e) =>
            {
                try
                {
                    var box = sender as MyColorText;
                    if (box != null)
                    {
                        var value = int.Parse(box.Text);
                        if ((int)lScrollBarG.Value != value)
                        {
                            lScrollBarG.Value = value;
                        }
                    }
                }
                catch { }
            };
            labelB.TextChanged += (sender, e) =>
            {
                try
                {
                    var box = sender as MyColorText;
                    if (box != null)
                    {
                        var value = int.Parse(box.Text);
                        if ((int)lScrollBarB.Value != value)
                        {
                            lScrollBarB.Value = value;
                        }
                    }
                }
                catch { }
            };
            labelL.TextChanged += (sender, e) =>
            {
                try
                {
                    var box = sender as MyColorText;
                    if (box != null)
                    {
                        var value = int.Parse(box.Text);
                        if ((int)lScrollBarL.Value != value)
                        {
                            lScrollBarL.Value = value;
                        }
                    }
                }
                catch { }
            };
            picColorSelect.Click += picColorSelect_Click;
        }
        /// <summary>
        /// Each slider handler stores its channel and redraws the swatch, so every colour change
        /// also reaches both grids' SelectColor.
        /// </summary>
        private void lScrollBarR_ValueChanger(object sender, EventArgs e)
        {
            colorR = (int)lScrollBarR.Value;
            SetSelectColor(1);
        }

        private void lScrollBarG_ValueChanger(object sender, EventArgs e)
        {
            colorG = (int)lScrollBarG.Value;
            SetSelectColor(1);
        }

        private void lScrollBarB_ValueChanger(object sender, EventArgs e)
        {
            colorB = (int)lScrollBarB.Value;
            SetSelectColor(1);
        }

        private void lScrollBarL_ValueChanger(object sender, EventArgs e)
        {
            colorscal = lScrollBarL.Value;
            SetSelectColor(1);
        }

        /// <summary>
        /// Eyedropper on the colour wheel image: reads the pixel under the pointer and moves the
        /// RGB sliders to it. Fully transparent pixels outside the wheel are ignored. In Multiple
        /// (box select) mode the picked colour is also painted into the selection, using the raw
        /// RGB without the brightness scale.
        /// </summary>
        private void picColorSelect_Click(object sender, EventArgs e)
        {
            try
            {
                Point p = picColorSelect.PointToClient(Control.MousePosition);
                Color c = ((Bitmap)picColorSelect.Image).GetPixel(p.X, p.Y);
                if (c.A == 0)
                    return;
                lScrollBarR.Value = c.R;
                lScrollBarG.Value = c.G;
                lScrollBarB.Value = c.B;
                if (_noweditor.Mode == EditAnimation.DrawMode.Multiple)
                {
                    _noweditor.FillSelectGrid(c);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Makes a label part of the _p1Label tool group, where only one is highlighted at a time.
        /// Tag holds whether the label is the selected one, and MouseLeave uses it to keep that
        /// label's colour. Choosing any tool also stops playback.
        /// </summary>
        private void SetButton1(Label ctl, Color leaveColor, Color enterColor, Color downColor)
        {
            bool isDown = false;
            ctl.Tag = isDown;
            _p1Label.Add(ctl);
            ctl.Click += (sender, e) =>
            {
                foreach (Label item in _p1Label)
                {
                    if (item == (Label)sender)
                    {
                        item.BackColor = downColor;
                        item.Tag = true;
                    }
                    else
                    {
                        item.BackColor = leaveColor;
                        item.Tag = false;
                    }
                }
                Play(false);
            };
            ctl.MouseEnter += (sender, e) =>
            {
                ctl.BackColor = enterColor;
            };
            ctl.MouseLeave += (sender, e) =>
            {
                if ((bool)ctl.Tag)
                    ctl.BackColor = downColor;
                else
                    ctl.BackColor = leaveColor;
            };
        }
        /// <summary>
        /// Thumbnail index saved when playback starts and restored when it stops; -1 means nothing
        /// to restore.
        /// </summary>
        int lastSelect = -1;
        List<Label> _p1Label = new List<Label>();
        List<Label> _p2Label = new List<Label>();
        #endregion

        /// <summary>
        /// Called by a grid in absorb mode with the cell's colour. Brightness goes back to 1 first
        /// so the sliders reproduce the exact colour and are not scaled down.
        /// </summary>
        private void EventAbsorbColor(int row, int col, Color color, EditAnimation ctl)
        {
            try
            {
                lScrollBarL.Value = 1;
                lScrollBarR.Value = color.R;
                lScrollBarG.Value = color.G;
                lScrollBarB.Value = color.B;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Puts each grid inside its background picture, centred, sets each to its default size,
        /// and wires the toolbar. The tool-specific Click handlers are attached before SetButton1
        /// adds its own, so the tool is set before the highlight changes and playback stops.
        /// </summary>
        private void InitPanel1()
        {
            panel1_1.BackColor = Color.FromArgb(62, 66, 69);
            picEdit1.Controls.Add(editAnimation1);
            editAnimation1.Location = new Point(
                                        (picEdit1.Width - editAnimation1.Width) / 2,
                                        (picEdit1.Height - editAnimation1.Height) / 2);
            FromHelp.SetEditAnimation(editAnimation1, 8, 28);
            picEdit2.Controls.Add(editAnimation2);
            editAnimation2.Location = new Point(
                                        (picEdit2.Width - editAnimation2.Width) / 2,
                                        (picEdit2.Height - editAnimation2.Height) / 2);
            FromHelp.SetEditAnimation(editAnimation2, 16, 16);
            editAnimation1.AbsorbColor += EventAbsorbColor;
            editAnimation2.AbsorbColor += EventAbsorbColor;

            la_xuanze1.Click += la_xuanze_Click;
            la_xuanze2.Click += la_xuanze_Click;
            la_xuanze3.Click += la_xuanze_Click;
            la_kuang.Click += la_kuang_Click;
            la_xise.Click += la_xise_Click;
            la_fanhui.Click += la_fanhui_Click;
            la_shanchu.Click += la_shanchu_Click;
            la_shangyizhen.Click += la_shangyizhen_Click;
            la_xiayizhen.Click += la_xiayizhen_Click;
            la_bofang.Click += la_bofang_Click;
            SetButton1(la_xuanze1, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton1(la_xuanze2, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton1(la_xuanze3, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton1(la_kuang, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton1(la_xise, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton2(la_fanhui, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton2(la_shanchu, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton2(la_shangyizhen, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton2(la_bofang, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton2(la_xiayizhen, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
        }

        /// <summary>
        /// Brush size comes from the label name: "la_xuanze2" gives 2 and FillSize 1, so FillSize
        /// runs 0–2 for the three labels.
        /// </summary>
        private void la_xuanze_Click(object sender, EventArgs e)
        {
            try
            {
                var size = int.Parse((sender as Label).Name.Replace("la_xuanze", ""));
                _noweditor.FillSize = size - 1;
                _noweditor.Mode = EditAnimation.DrawMode.Fill;
            }
            catch (Exception)
            {
            }

        }
        private void la_kuang_Click(object sender, EventArgs e)
        {
            try
            {
                _noweditor.Mode = EditAnimation.DrawMode.Multiple;
            }
            catch (Exception)
            {
            }

        }

        private void la_xise_Click(object sender, EventArgs e)
        {
            try
            {
                _noweditor.Mode = EditAnimation.DrawMode.Absorb;
            }
            catch (Exception)
            {
            }

        }

        private void la_fanhui_Click(object sender, EventArgs e)
        {
            try
            {
                _noweditor.BackUpColor();
            }
            catch (Exception)
            {
            }

        }

        private void la_shanchu_Click(object sender, EventArgs e)
        {
            try
            {
                _noweditor.Clear(true);
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Starts or stops previewing. While playing, the grid, thumbnails, frame add and remove,
        /// and the effect panel are disabled, so edits cannot change frames under the timer. The
        /// play label's Name is switched as well, and la_bofang_Click reads the Name to decide
        /// which way to toggle.
        /// </summary>
        private void Play(bool isPlay)
        {
            if (isPlay)
            {
                la_bofang.Name = "la_tingzhi";
                la_bofang.Image = Properties.Resources.暂停;
                la_add.Enabled = false;
                la_remove.Enabled = false;
                _noweditor.Enabled = false;
                animationPic1.Enabled = false;
                panel2.Enabled = false;

                lastSelect = animationPic1.SelectIndex;
                // Playback length comes from the animation itself and can differ from the
                // thumbnail count; timer1_Tick loops over it.
                _frameCount = _nowanimation.PlayFrameCount();
                _playIndex = 0;
                timer1.Start();

            }
            else
            {
                la_bofang.Name = "la_bofang";
                la_bofang.Image = Properties.Resources.播放;
                animationPic1.Enabled = true;
                // Returns the grid to its normal display after the preview frames timer1_Tick
                // pushed with ShowColor.
                _noweditor.ShowColor(null);
                la_add.Enabled = true;
                la_remove.Enabled = true;
                _noweditor.Enabled = true;
                panel2.Enabled = true;
                // The saved selection is restored only if that frame still exists.
                if (lastSelect >= 0 && lastSelect < animationPic1.Count)
                {
                    animationPic1.SelectIndex = lastSelect;
                    lastSelect = -1;
                }
                timer1.Stop();
            }

        }

        private void la_bofang_Click(object sender, EventArgs e)
        {
            try
            {
                if ((sender as Label).Name == "la_bofang")
                {
                    Play(true);
                }
                else
                {
                    Play(false);
                }
            }
            catch (Exception)
            {
            }
        }

        private void la_shangyizhen_Click(object sender, EventArgs e)
        {

        }

        private void la_xiayizhen_Click(object sender, EventArgs e)
        {

        }

        #region panel2
        /// <summary>
        /// Registers a move-effect label in the _p2Label group, where only one is highlighted.
        /// la_move_Click is attached first, so the effect is set on the animation before the
        /// highlight changes.
        /// </summary>
        private void SetButton2_1(Label ctl, Color leaveColor, Color enterColor, Color downColor)
        {
            bool isDown = false;
            ctl.Tag = isDown;
            _p2Label.Add(ctl);
            ctl.TextAlign = ContentAlignment.MiddleCenter;


            ctl.Click += la_move_Click;
            ctl.Click += (sender, e) =>
            {
                foreach (Label item in _p2Label)
                {
                    if (item == (Label)sender)
                    {
                        item.BackColor = downColor;
                        item.Tag = true;
                    }
                    else
                    {
                        item.BackColor = leaveColor;
                        item.Tag = false;
                    }
                }
            };
            ctl.MouseEnter += (sender, e) =>
            {
                ctl.BackColor = enterColor;
            };
            ctl.MouseLeave += (sender, e) =>
            {
                if ((bool)ctl.Tag)
                    ctl.BackColor = downColor;
                else
                    ctl.BackColor = leaveColor;
            };
        }
        /// <summary>
        /// Wires the frame strip panel: frame and save buttons, effect labels, the brightness and
        /// speed sliders, the thumbnail scroll bar and thumbnail selection.
        /// </summary>
        private void InitPanel2()
        {
            SetButton2(la_add, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton2(la_remove, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton2(la_save, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton2(la_saveas, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            foreach (var ctl in panel2_1.Controls)
            {
                if ((ctl as Control).Name.IndexOf("la_move_") >= 0)
                {
                    SetButton2_1(ctl as Label, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
                }
            }

            lScrollBarLight.MaxValue = 255;
            lScrollBarLight.Value = 255;
            la_alpha.Text = "100";
            // Brightness 0–255 goes to both grids' Alpha and to the animation's light, and is
            // shown as a percentage: 255 shows "100", 128 shows "50".
            lScrollBarLight.ValueChanger += (sender, e) =>
            {
                var alpha = (int)lScrollBarLight.Value;
                editAnimation1.Alpha = alpha;
                editAnimation2.Alpha = alpha;
                if (animationPic1.Animation != null)
                {
                    animationPic1.Animation.light = alpha;
                }
                la_alpha.Text = ((lScrollBarLight.Value / 255f) * 100).ToString("0");
            };


            lScrollBarSpeed.MaxValue = 24;
            lScrollBarSpeed.Value = 3;
            la_speed.Text = "0.04";
            // Higher slider values mean faster playback: Value 24 gives (24 − 24 + 1) × 40 = 40 ms
            // per frame, and Value 22 gives 120 ms, shown as "0.12" seconds. The same value is the
            // animation's speed and the preview timer interval.
            lScrollBarSpeed.ValueChanger += (sender, e) =>
            {
                var speed = ((int)lScrollBarSpeed.MaxValue - (int)lScrollBarSpeed.Value + 1) * 40;

                if (animationPic1.Animation != null)
                {
                    animationPic1.Animation.speed = speed;
                }
                la_speed.Text = (speed / 1000f).ToString("0.00");
                timer1.Interval = speed;
            };


            scrollBar2.L_ScrollInterval = 10;
            scrollBar2.LScrolled += (sender, e) =>
              {
                  animationPic1.Top = 0 - (int)e.ShowPosition;
              };
            // Whenever the strip changes height, the scroll range is recalculated and the position
            // is clamped to 0…DocSize − PageSize. Example: DocSize 500 and PageSize 231 allow at
            // most 269, so the strip's Top is at least −269.
            animationPic1.Resize += (sender, e) =>
              {
                  scrollBar2.L_PageSize = panel2_2.Height;
                  scrollBar2.L_DocSize = animationPic1.Height;
                  var val = scrollBar2.L_ShowPosition;
                  if (val < 0)
                  {
                      val = 0;
                  }
                  else if (val > scrollBar2.L_DocSize - scrollBar2.L_PageSize)
                  {
                      val = scrollBar2.L_DocSize - scrollBar2.L_PageSize;
                  }
                  scrollBar2.L_ShowPosition = val;
                  animationPic1.Top = (int)(0 - scrollBar2.L_ShowPosition);
              };
            panel2_2.MouseWheel += (sender, e) =>
             {
                 try
                 {
                     if (scrollBar2.L_PageSize < scrollBar2.L_DocSize)
                     {
                         // A negative wheel delta (rolling toward the user) scrolls down;
                         // scrolling only happens when the content is taller than the view.
                         if ((e.Delta > 0 ? 0 : 1) == 1)
                         {
                             scrollBar2.Next();
                         }
                         else
                         {
                             scrollBar2.Prev();
                         }
                     }
                 }
                 catch
                 {
                 }


             };

            // Clicking a thumbnail writes that frame into the grid. It is ignored while the strip
            // is disabled or the timer runs, and when the frame is already loaded, so edits on the
            // grid are not overwritten by reloading the same frame.
            animationPic1.SelectClick += ((index, ctl) =>
            {
                try
                {
                    if (!animationPic1.Enabled) return;
                    if (timer1.Enabled) return;
                    if (index == selectPicIndex)
                        return;
                    _noweditor.WriteData(animationPic1.GetFrame(index));
                    selectPicIndex = index;
                }
                catch (Exception)
                {
                }
            });

        }
        /// <summary>
        /// Changes the move effect of _nowanimation and does nothing before an animation has been
        /// loaded.
        /// </summary>
        private void SetAniMove(AnimationFrame.MoveType move)
        {
            if (_nowanimation == null) return;
            if (_nowanimation.moveType != move)
            {
                _nowanimation.moveType = move;
            }
        }
        private void la_move_Click(object sender, EventArgs e)
        {
            try
            {
                var label = sender as Label;
                if (label == null)
                    return;

                var index = label.Name.IndexOf("la_move_");
                if (index < 0)
                    return;
                // Turns the label suffix into an enum name by upper-casing its first letter:
                // "la_move_left" gives "Left" (8 is the length of "la_move_"). If no enum member
                // has that name, Enum.Parse throws and the catch ignores the click.
                var name = label.Name.Substring(index + 8, 1).ToUpper() + label.Name.Substring(index + 9);
                var move = (AnimationFrame.MoveType)Enum.Parse(typeof(AnimationFrame.MoveType), name);
                SetAniMove(move);
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region panel4

        /// <summary>
        /// Wires the file list panel: new, import and export buttons with tooltips, the list scroll
        /// bar and the delete confirmation bar.
        /// </summary>
        private void InitPanel4()
        {
            SetButton2(la_import, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton2(la_export, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton2(la_newani, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));

            toolTip1.SetToolTip(la_import, toolTipImport);
            toolTip1.SetToolTip(la_export, toolTipExport);
            toolTip1.SetToolTip(la_newani, toolTipNewani);

            scrollBar1.L_ScrollInterval = 28;//下滚距离
            // Scrolling restacks every bar from −ShowPosition downward, so the bars must stay in
            // _fileBars in display order.
            scrollBar1.LScrolled += (sender, e) =>
              {
                  int top = 0 - (int)e.ShowPosition;
                  for (int i = 0; i < _fileBars.Count; i++)
                  {
                      _fileBars[i].Top = top;
                      top += _fileBars[i].Height;
                  }
              };
            panel4_2.MouseWheel += (sender, e) =>
            {
                try
                {
                    if (scrollBar1.L_PageSize < scrollBar1.L_DocSize)
                    {
                        if ((e.Delta > 0 ? 0 : 1) == 1)
                        {
                            scrollBar1.Next();
                        }
                        else
                        {
                            scrollBar1.Prev();
                        }
                    }
                }
                catch
                {
                }
            };
            // The yes and no buttons are moved into the confirmation label, right-aligned, and the
            // label sits at the bottom of the list. Both buttons go to Delte_Yes_Click, which
            // checks the sender.
            la_delete_panel.Controls.Add(la_delete_yes);
            la_delete_panel.Controls.Add(la_delete_no);
            la_delete_no.Location = new Point(la_delete_panel.Width - la_delete_no.Width, 0);
            la_delete_yes.Location = new Point(la_delete_no.Left - la_delete_yes.Width, 0);
            la_delete_panel.Location = new Point(0, panel4_2.Height - la_delete_panel.Height);
            la_delete_panel.Visible = false;

            la_delete_yes.Click += Delte_Yes_Click;
            la_delete_no.Click += Delte_Yes_Click;
            la_newani.Click += la_newani_Click;
            la_import.Click += la_import_Click;
            la_export.Click += la_export_Click;
        }
        /// <summary>
        /// Adds one bar for filepath below the existing ones and grows the scroll range (count ×
        /// bar height + 10). It does not select the new bar, and it returns null if loading or
        /// adding fails.
        /// </summary>
        private FileBar AddFilebar(String filepath)
        {
            try
            {
                FileBar fbar = null;
                fbar = new FileBar(_row, _col);
                fbar.LoadFile(filepath);
                fbar.Location = new Point(0, _fileBars.Count * fbar.Height - (int)scrollBar1.L_ShowPosition);
                panel4_2.Controls.Add(fbar);
                _fileBars.Add(fbar);
                fbar.Click += fileBar_Click;
                fbar.DoubleClick += fileBar_DoubleClick;
                fbar.DeleteClick += fileBar_Delete_Click;

                if (fbar != null)
                {
                    scrollBar1.L_PageSize = panel4_2.Height;
                    scrollBar1.L_DocSize = _fileBars.Count * fbar.Height + 10;
                }
                else
                {
                    scrollBar1.L_PageSize = panel4_2.Height;
                    scrollBar1.L_DocSize = panel4_2.Height;

                }
                scrollBar1.BringToFront();
                return fbar;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the first file name not yet on disk, counting from 1: if "&lt;prefix&gt;1.ani"
        /// exists, "&lt;prefix&gt;2.ani" is tried next. The file is not created here.
        /// </summary>
        private string GetNextFileName()
        {
            string filepath;
            var i = 1;
            do
            {
                filepath = System.IO.Path.Combine(localPath, string.Format("{0}{1}.ani", defNewAnimationName, i++));
            } while (System.IO.File.Exists(filepath));
            return filepath;
        }
        /// <summary>
        /// Creates a one-frame animation at the current size and writes it to fileName when one is
        /// given. light and speed keep AnimationFrame's own defaults here, unlike the new animation
        /// built in SetAnimation.
        /// </summary>
        private AnimationFrame NewAninmation(string fileName = null)
        {
            AnimationFrame animation = new AnimationFrame();
            animation.width = _col;
            animation.height = _row;
            animation.AddFrame();
            if (!string.IsNullOrEmpty(fileName))
            {
                animation.Save(fileName);
            }
            return animation;
        }
        /// <summary>
        /// Bars in display order; scrolling, deleting and LoadFiles rely on this order matching
        /// their Top positions.
        /// </summary>
        List<FileBar> _fileBars = new List<FileBar>();
        /// <summary>
        /// Currently selected bar; delete, export and save all act on it.
        /// </summary>
        FileBar _lastfileBar = null;
        /// <summary>
        /// Rebuilds the file list for path. If the folder has no .ani files, one blank animation is
        /// created first, so the list is never empty after a successful load. Old bars are
        /// disposed, new ones are stacked from the top, the scroll position goes back to 0, and the
        /// first bar is selected, which loads it into the editor. Errors are swallowed.
        /// </summary>
        private void LoadFiles(string path)
        {
            try
            {
                GlobalClass.CreatDirectory(path);
                var files = GlobalClass.GetDirectoryFiles(path, "*.ani");
                if (files == null || files.Length < 1)//强行新建一个本地文件
                {

                    NewAninmation(GetNextFileName());

                    files = GlobalClass.GetDirectoryFiles(path, "*.ani");
                }
                foreach (var bar in _fileBars)
                {
                    bar.Dispose();
                }
                _fileBars.Clear();
                _lastfileBar = null;
                FileBar firstbar = null, fbar = null;
                int left = 0, top = 0;
                foreach (var file in files)
                {
                    fbar = new FileBar(_row, _col);
                    if (firstbar == null)
                    {
                        firstbar = fbar;
                    }
                    fbar.LoadFile(file.FullName);
                    fbar.Location = new Point(left, top);
                    panel4_2.Controls.Add(fbar);
                    _fileBars.Add(fbar);
                    fbar.Click += fileBar_Click;
                    fbar.DoubleClick += fileBar_DoubleClick;
                    fbar.DeleteClick += fileBar_Delete_Click;
                    top += fbar.Height;
                }
                if (fbar != null)
                {
                    scrollBar1.L_PageSize = panel4_2.Height;
                    scrollBar1.L_DocSize = _fileBars.Count * fbar.Height + 10;
                    scrollBar1.L_ShowPosition = 0;
                }
                else
                {
                    scrollBar1.L_PageSize = panel4_2.Height;
                    scrollBar1.L_DocSize = panel4_2.Height;
                    scrollBar1.L_ShowPosition = 0;
                }
                scrollBar1.BringToFront();

                if (firstbar != null)
                {
                    fileBar_Click(firstbar, EventArgs.Empty);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Selects a bar and loads its file from disk into the editor. Clicking the bar that is
        /// already selected does nothing, so changes still in memory are kept. Switching bars
        /// replaces the animation in memory with the file's contents.
        /// </summary>
        private void fileBar_Click(object sender, EventArgs e)
        {
            try
            {
                if (_lastfileBar == sender) return;
                foreach (var fbar in _fileBars)
                {
                    if (sender == fbar)
                    {
                        fbar.IsSelect = true;
                        _lastfileBar = fbar;
                        SetAnimation(AnimationFrame.LoadFile(_lastfileBar.FilePath));
                    }
                    else
                    {
                        fbar.IsSelect = false;
                    }
                }
                la_delete_panel.Visible = false;
            }
            catch (Exception)
            {
            }
        }
        private void fileBar_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only shows the confirmation; the delete then applies to _lastfileBar, the selected bar,
        /// not to the bar whose delete button was pressed.
        /// </summary>
        private void fileBar_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                la_delete_panel.Visible = true;
                la_delete_panel.BringToFront();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// On "yes", deletes the selected file, moves every bar below it up by one bar height,
        /// shrinks the scroll range and position by the same amount, removes the bar, and leaves a
        /// new unsaved blank animation in the editor. "No" only hides the confirmation.
        /// </summary>
        private void Delte_Yes_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender == la_delete_yes && _lastfileBar != null)
                {
                    File.Delete(_lastfileBar.FilePath);
                    foreach (var item in _fileBars)
                    {
                        if (item.Top > _lastfileBar.Top)
                        {
                            item.Top -= item.Height;
                        }
                    }
                    scrollBar1.L_DocSize -= _lastfileBar.Height;
                    if ((scrollBar1.L_ShowPosition - _lastfileBar.Height) > 0)
                    {
                        scrollBar1.L_ShowPosition -= _lastfileBar.Height;
                    }
                    else
                    {
                        scrollBar1.L_ShowPosition = 0;
                    }
                    _lastfileBar.Dispose();
                    la_delete_panel.Visible = false;
                    _fileBars.Remove(_lastfileBar);
                    _lastfileBar = null;
                    SetAnimation(null);
                }
                else if (sender == la_delete_no)
                {
                    la_delete_panel.Visible = false;
                }
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Creates and saves a blank animation under the next free name, adds its bar at the end
        /// and selects it.
        /// </summary>
        private void la_newani_Click(object sender, EventArgs e)
        {
            try
            {
                string filepath = GetNextFileName();
                NewAninmation(filepath);
                var fbar = AddFilebar(filepath);
                if (fbar != null)
                {
                    fileBar_Click(fbar, EventArgs.Empty);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies an external .ani file into the folder for the current size. A file that fails to
        /// load or whose width and height differ from the current matrix raises an exception, which
        /// the catch swallows, so nothing is imported and no message appears. Name clashes get a
        /// counter: "a.ani" becomes "a(1).ani", then "a(2).ani".
        /// </summary>
        private void la_import_Click(object sender, EventArgs e)
        {
            //导入动画文件
            try
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Filter = "*.ani|*.ani";
                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        AnimationFrame animationFrame = AnimationFrame.LoadFile(ofd.FileName);
                        if (animationFrame == null)
                        {
                            throw new Exception("无效数据");
                        }
                        if (animationFrame.width != _col || animationFrame.height != _row)
                        {
                            throw new Exception("点阵数量不一样");
                        }
                        string destPath = System.IO.Path.Combine(localPath, System.IO.Path.GetFileName(ofd.FileName));
                        int i = 1;
                        while (System.IO.File.Exists(destPath))
                        {
                            destPath = System.IO.Path.Combine(localPath,
                                                System.IO.Path.GetFileNameWithoutExtension(ofd.FileName) +
                                                string.Format("({0})", i) + System.IO.Path.GetExtension(ofd.FileName));
                            i++;
                        }
                        System.IO.File.Copy(ofd.FileName, destPath);
                        AddFilebar(destPath);
                    }

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies the selected file to a path the user picks, overwriting any existing file;
        /// choosing the file's own path does nothing. Unlike the other handlers, errors here are
        /// shown in a message box.
        /// </summary>
        private void la_export_Click(object sender, EventArgs e)
        {
            //导出动画文件
            try
            {
                if (_lastfileBar == null) return;
                string filepath = _lastfileBar.FilePath;
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = "*.ani|*.ani";
                    sfd.FileName = Path.GetFileName(filepath);
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        if (sfd.FileName == filepath) return;
                        File.Copy(filepath, sfd.FileName, true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Inserts an empty frame after the selected one, or at the end when nothing is selected.
        /// </summary>
        private void la_add_Click(object sender, EventArgs e)
        {
            try
            {
                int index = 0;
                if (animationPic1.SelectIndex >= 0)
                {
                    index = animationPic1.SelectIndex + 1;
                }
                else
                {
                    index = animationPic1.Count;
                }
                animationPic1.AddData(null, index);
            }
            catch (Exception)
            {
            }
        }

        private void la_remove_Click(object sender, EventArgs e)
        {
            try
            {
                if (animationPic1.SelectIndex < 0)
                    return;
                // Remove raises SelectClick with the index now selected, which may be the removed
                // one's: the grid must load that frame.
                selectPicIndex = -1;
                animationPic1.Remove(animationPic1.SelectIndex);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// First save of a new animation (IsSave false) writes it under the first free numbered
        /// name and adds a selected bar for it. Later saves overwrite the selected bar's file and
        /// then send it to every connected device whose product has this file as its animation.
        /// </summary>
        private void la_save_Click(object sender, EventArgs e)
        {
            try
            {
                if (!animationPic1.Animation.IsSave)
                {
                    string filepath;
                    var i = 1;
                    do
                    {
                        filepath = System.IO.Path.Combine(localPath, string.Format("新建动画{0}.ani", i++));
                    } while (System.IO.File.Exists(filepath));
                    if (animationPic1.Animation.Save(filepath))
                    {
                        if (_lastfileBar != null)
                        {
                            _lastfileBar.IsSelect = false;
                        }
                        _lastfileBar = AddFilebar(filepath);
                        _lastfileBar.IsSelect = true;
                        _lastfileBar.FilePath = filepath;
                    }
                }
                else
                {
                    animationPic1.Animation.Save(_lastfileBar.FilePath);
                    //自动下发文件
                    var products = ProductInfo.GetAllProduct();
                    var targets = new List<ProductInfo>();
                    var aniName = _lastfileBar.Text;
                    foreach (var item in products)
                    {
                        //节目类型是动画,节目名为当前点击编辑的文件名.
                        if (item.AnimationType == 1 && item.AnimationName == aniName && DeviceHelp.Instance.GetDeviceState(item.No))
                        {
                            // Also keeps only devices whose reported width equals _col and whose
                            // height equals _row.
                            if (DeviceHelp.Instance.GetDeviceWidth(item.No) == _col &&
                                DeviceHelp.Instance.GetDeviceHeight(item.No) == _row)
                            {
                                targets.Add(item);
                            }
                        }
                    }
                    if (targets.Count > 0)
                    {
                        //发送修改到节目设置页锁定的设备上,根据当前选取的文件参数.
                        var aniframe = animationPic1.Animation;
                        var filepath = _lastfileBar.FilePath;
                        var ledColor = 7;
                        var mode = 1;
                        // Device brightness is the animation's light scaled from 0–255 onto
                        // AnimationDownCtl.defauleLight, and the device speed is speed / 20 with
                        // integer division: a speed of 120 sends 6.
                        var light = (int)(AnimationDownCtl.defauleLight / 255.0f * aniframe.light);
                        var speed = aniframe.speed / 20;
                        var json = Program.GetDodwnData(targets.ToArray(), mode, light, speed, ledColor, filepath);
                        // One request is built for all qualifying devices and handed to
                        // HardwareData as compact JSON.
                        HardwareData.Instance.DownloadResources(json.ToString(Newtonsoft.Json.Formatting.None));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saves the current animation under a name chosen in frmSaveFile, always inside the folder
        /// for the current size, and adds a selected bar for the new file. The bar that was
        /// selected before is deselected but still lists its old file.
        /// </summary>
        private void la_saveas_Click(object sender, EventArgs e)
        {
            try
            {
                using (frmSaveFile frm = new frmSaveFile())
                {
                    frm.FilePath = localPath;

                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        string filepath = System.IO.Path.Combine(localPath, frm.FileName);
                        if (animationPic1.Animation.Save(filepath))
                        {
                            if (_lastfileBar != null)
                            {
                                _lastfileBar.IsSelect = false;
                            }
                            _lastfileBar = AddFilebar(filepath);
                            _lastfileBar.IsSelect = true;
                            _lastfileBar.FilePath = filepath;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void lScrollBar1_Load(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Shows one preview frame per tick at the animation's speed. The play index wraps at
        /// _frameCount, and the thumbnail selection uses the index modulo FrameCount so it stays in
        /// range when the playback length is larger: with 3 frames, play index 7 selects thumbnail
        /// 1.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            //播放动画
            try
            {
                if (_playIndex >= _frameCount)
                {
                    _playIndex = 0;
                }
                var pixels = _nowanimation.GetPlayFrame(_playIndex, 0);
                _noweditor.ShowColor(pixels);
                animationPic1.SelectIndex = _playIndex % (_nowanimation.FrameCount());
                _playIndex++;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Steps to the next thumbnail, wrapping from the last to the first.
        /// </summary>
        private void la_xiayizhen_Click_1(object sender, EventArgs e)
        {
            try
            {
                if (animationPic1.SelectIndex < animationPic1.Count - 1)
                {
                    animationPic1.SelectIndex++;
                }
                else
                {
                    animationPic1.SelectIndex = 0;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Steps to the previous thumbnail, wrapping from the first to the last.
        /// </summary>
        private void la_shangyizhen_Click_1(object sender, EventArgs e)
        {
            try
            {
                if (animationPic1.SelectIndex > 0)
                {
                    animationPic1.SelectIndex--;
                }
                else
                {
                    animationPic1.SelectIndex = animationPic1.Count - 1;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Text-to-animation form shown inside this window; MyHookProc checks it so grid shortcuts
        /// do not fire while it is open.
        /// </summary>
        frmFontToAnimation frmFont = null;
        /// <summary>
        /// Opens frmFontToAnimation as a child control covering the top-left of this form, at the
        /// current size. When it closes with OK the file list is reloaded so new files appear, and
        /// then the form is disposed and the field cleared.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                frmFont = new frmFontToAnimation();
                frmFont.TopLevel = false;
                frmFont.Location = new Point(0, 0);
                this.Controls.Add(frmFont);
                frmFont.BringToFront();
                frmFont.SetMode(_row, _col);

                frmFont.FormClosed += (frm, ex1) =>
             {
                 try
                 {

                     if (frmFont.DialogResult == DialogResult.OK)
                     {
                         LoadFiles(localPath);
                     }
                     frmFont.Dispose();
                 }
                 catch (Exception)
                 {
                 }
                 frmFont = null;
             };
                frmFont.Show();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Keeps txtInput to text that fits across the matrix. For 8x28 it also upper-cases the
        /// input and removes anything but A–Z and 0–9; writing the filtered text back raises this
        /// handler again, so this pass returns early. Then the text is rendered to pixel rows, and
        /// if the first row plus one column is wider than _col the last character is removed.
        /// </summary>
        private void txtInput_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (txtInput.Text.Length <= 0)
                    return;
                if (_col == 28 && _row == 8)
                {
                    string text = "";
                    string str = txtInput.Text.ToUpper();
                    for (int i = 0; i < str.Length; i++)
                    {
                        if (str[i] >= 'A' && str[i] <= 'Z')
                        {
                            text += str[i].ToString();
                        }
                        else if (str[i] >= '0' && str[i] <= '9')
                        {
                            text += str[i].ToString();
                        }
                    }
                    if (txtInput.Text != text)
                    {
                        txtInput.Text = text;
                        txtInput.SelectionStart = txtInput.Text.Length;
                        return;
                    }
                }

                int len = 0;
                if (_row == 8 && _col == 28)
                {
                    // The 8x28 size uses FontToBin's own character set; the other sizes render
                    // with FontToPixe at 12 or 16 pixel height.
                    len = FontToBin.ToColor3_5(txtInput.Text, Color.Red)[0].Length + 1;
                }
                else if (_row == 16 && _col == 16)
                {
                    len = FontToPixe.ToColor(FontToPixe.GetFontBin(txtInput.Text, "宋体", 12, 12, System.Drawing.FontStyle.Regular, 0, 0),Color.Red)[0].Length + 1;
                }
                else
                {
                    len = FontToPixe.ToColor(FontToPixe.GetFontBin(txtInput.Text, "宋体", 16, 16, System.Drawing.FontStyle.Regular, 0, 0),Color.Red)[0].Length + 1;
                }
                if (len > _col)
                {
                    txtInput.Text = txtInput.Text.Substring(0, txtInput.Text.Length - 1);
                    txtInput.SelectionStart = txtInput.Text.Length;
                }
            }
            catch (Exception)
            {
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the components container (tooltip and timer) along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates and places every control: the grids with their background pictures and toolbar
        /// on the left top, the frame strip with effect, brightness and speed controls below, and
        /// the colour picker and file list on the right.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEdit));
            this.panel3 = new System.Windows.Forms.Panel();
            this.picColorSelect = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lScrollBarL = new MatrixScreen.MyControls.LScrollBar();
            this.lScrollBarB = new MatrixScreen.MyControls.LScrollBar();
            this.lScrollBarG = new MatrixScreen.MyControls.LScrollBar();
            this.lScrollBarR = new MatrixScreen.MyControls.LScrollBar();
            this.panel3_1 = new System.Windows.Forms.Panel();
            this.pic_nowColor = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel4_1 = new System.Windows.Forms.Panel();
            this.la_export = new System.Windows.Forms.Label();
            this.la_import = new System.Windows.Forms.Label();
            this.la_newani = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panel4_2 = new System.Windows.Forms.Panel();
            this.la_delete_no = new MatrixScreen.MyControls.MyButton();
            this.la_delete_yes = new MatrixScreen.MyControls.MyButton();
            this.la_delete_panel = new System.Windows.Forms.Label();
            this.scrollBar1 = new MatrixScreen.MyControls.ScrollBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button7 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.panel1_1 = new System.Windows.Forms.Panel();
            this.la_xiayizhen = new System.Windows.Forms.Label();
            this.la_bofang = new System.Windows.Forms.Label();
            this.la_shangyizhen = new System.Windows.Forms.Label();
            this.la_shanchu = new System.Windows.Forms.Label();
            this.la_fanhui = new System.Windows.Forms.Label();
            this.la_xise = new System.Windows.Forms.Label();
            this.la_kuang = new System.Windows.Forms.Label();
            this.la_xuanze2 = new System.Windows.Forms.Label();
            this.la_xuanze1 = new System.Windows.Forms.Label();
            this.la_xuanze3 = new System.Windows.Forms.Label();
            this.editAnimation2 = new MatrixScreen.MyControls.EditAnimation();
            this.picEdit2 = new System.Windows.Forms.PictureBox();
            this.editAnimation1 = new MatrixScreen.MyControls.EditAnimation();
            this.picEdit1 = new System.Windows.Forms.PictureBox();
            this.txtInput = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.scrollBar2 = new MatrixScreen.MyControls.ScrollBar();
            this.panel2_1 = new System.Windows.Forms.Panel();
            this.la_move_Qifu = new System.Windows.Forms.Label();
            this.la_move_Jiti = new System.Windows.Forms.Label();
            this.la_move_Shizi = new System.Windows.Forms.Label();
            this.la_move_Huixuan = new System.Windows.Forms.Label();
            this.la_move_up = new System.Windows.Forms.Label();
            this.la_move_Sibianxing = new System.Windows.Forms.Label();
            this.la_move_down = new System.Windows.Forms.Label();
            this.la_move_right = new System.Windows.Forms.Label();
            this.la_move_Xinxing = new System.Windows.Forms.Label();
            this.la_move_none = new System.Windows.Forms.Label();
            this.la_move_left = new System.Windows.Forms.Label();
            this.la_speed = new System.Windows.Forms.Label();
            this.la_alpha = new System.Windows.Forms.Label();
            this.lScrollBarSpeed = new MatrixScreen.MyControls.LScrollBar();
            this.label19 = new System.Windows.Forms.Label();
            this.lScrollBarLight = new MatrixScreen.MyControls.LScrollBar();
            this.label16 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.la_saveas = new System.Windows.Forms.Label();
            this.la_save = new System.Windows.Forms.Label();
            this.la_remove = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.la_add = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.panel2_2 = new System.Windows.Forms.Panel();
            this.animationPic1 = new MatrixScreen.MyControls.AnimationPic();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel5 = new System.Windows.Forms.Panel();
            this.myButton1 = new MatrixScreen.MyControls.MyButton();
            this.labelG = new MatrixScreen.MyControls.MyColorText();
            this.labelR = new MatrixScreen.MyControls.MyColorText();
            this.labelB = new MatrixScreen.MyControls.MyColorText();
            this.labelL = new MatrixScreen.MyControls.MyColorText();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picColorSelect)).BeginInit();
            this.panel3_1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_nowColor)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel4_1.SuspendLayout();
            this.panel4_2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel1_1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEdit1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel2_1.SuspendLayout();
            this.panel2_2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.labelG);
            this.panel3.Controls.Add(this.labelR);
            this.panel3.Controls.Add(this.labelB);
            this.panel3.Controls.Add(this.labelL);
            this.panel3.Controls.Add(this.picColorSelect);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.lScrollBarL);
            this.panel3.Controls.Add(this.lScrollBarB);
            this.panel3.Controls.Add(this.lScrollBarG);
            this.panel3.Controls.Add(this.lScrollBarR);
            this.panel3.Controls.Add(this.panel3_1);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Location = new System.Drawing.Point(792, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(220, 380);
            this.panel3.TabIndex = 0;
            // 
            // picColorSelect
            // 
            this.picColorSelect.Image = global::MatrixScreen.Properties.Resources.colorSelect;
            this.picColorSelect.Location = new System.Drawing.Point(13, 61);
            this.picColorSelect.Name = "picColorSelect";
            this.picColorSelect.Size = new System.Drawing.Size(195, 195);
            this.picColorSelect.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picColorSelect.TabIndex = 5;
            this.picColorSelect.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(6, 346);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 15);
            this.label5.TabIndex = 2;
            this.label5.Text = "L";
            this.label5.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(6, 318);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(15, 15);
            this.label4.TabIndex = 2;
            this.label4.Text = "B";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(6, 292);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(16, 15);
            this.label3.TabIndex = 2;
            this.label3.Text = "G";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(6, 265);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "R";
            // 
            // lScrollBarL
            // 
            this.lScrollBarL.BackColor = System.Drawing.Color.Transparent;
            this.lScrollBarL.IsEdit = true;
            this.lScrollBarL.LbgColor = System.Drawing.Color.FromArgb(169, 175, 192);
            this.lScrollBarL.LfgColor = System.Drawing.Color.FromArgb(216, 67, 88);
            this.lScrollBarL.Location = new System.Drawing.Point(26, 349);
            this.lScrollBarL.LSliderColor = System.Drawing.Color.FromArgb(216, 67, 88);
            this.lScrollBarL.Margin = new System.Windows.Forms.Padding(3, 11, 3, 11);
            this.lScrollBarL.MaxValue = 1F;
            this.lScrollBarL.Name = "lScrollBarL";
            this.lScrollBarL.Orientation = MatrixScreen.MyControls.LScrollBar.OrientationScrollBar.Horizontal;
            this.lScrollBarL.Size = new System.Drawing.Size(132, 14);
            this.lScrollBarL.TabIndex = 1;
            this.lScrollBarL.Value = 1F;
            this.lScrollBarL.Visible = false;
            // 
            // lScrollBarB
            // 
            this.lScrollBarB.BackColor = System.Drawing.Color.Transparent;
            this.lScrollBarB.IsEdit = true;
            this.lScrollBarB.LbgColor = System.Drawing.Color.FromArgb(169, 175, 192);
            this.lScrollBarB.LfgColor = System.Drawing.Color.FromArgb(216, 67, 88);
            this.lScrollBarB.Location = new System.Drawing.Point(26, 321);
            this.lScrollBarB.LSliderColor = System.Drawing.Color.FromArgb(216, 67, 88);
            this.lScrollBarB.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.lScrollBarB.MaxValue = 255F;
            this.lScrollBarB.Name = "lScrollBarB";
            this.lScrollBarB.Orientation = MatrixScreen.MyControls.LScrollBar.OrientationScrollBar.Horizontal;
            this.lScrollBarB.Size = new System.Drawing.Size(132, 14);
            this.lScrollBarB.TabIndex = 1;
            this.lScrollBarB.Value = 50F;
            // 
            // lScrollBarG
            // 
            this.lScrollBarG.BackColor = System.Drawing.Color.Transparent;
            this.lScrollBarG.IsEdit = true;
            this.lScrollBarG.LbgColor = System.Drawing.Color.FromArgb(169, 175, 192);
            this.lScrollBarG.LfgColor = System.Drawing.Color.FromArgb(216, 67, 88);
            this.lScrollBarG.Location = new System.Drawing.Point(26, 294);
            this.lScrollBarG.LSliderColor = System.Drawing.Color.FromArgb(216, 67, 88);
            this.lScrollBarG.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.lScrollBarG.MaxValue = 255F;
            this.lScrollBarG.Name = "lScrollBarG";
            this.lScrollBarG.Orientation = MatrixScreen.MyControls.LScrollBar.OrientationScrollBar.Horizontal;
            this.lScrollBarG.Size = new System.Drawing.Size(132, 14);
            this.lScrollBarG.TabIndex = 1;
            this.lScrollBarG.Value = 50F;
            // 
            // lScrollBarR
            // 
            this.lScrollBarR.BackColor = System.Drawing.Color.Transparent;
            this.lScrollBarR.IsEdit = true;
            this.lScrollBarR.LbgColor = System.Drawing.Color.FromArgb(169, 175, 192);
            this.lScrollBarR.LfgColor = System.Drawing.Color.FromArgb(216, 67, 88);
            this.lScrollBarR.Location = new System.Drawing.Point(26, 267);
            this.lScrollBarR.LSliderColor = System.Drawing.Color.FromArgb(216, 67, 88);
            this.lScrollBarR.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lScrollBarR.MaxValue = 255F;
            this.lScrollBarR.Name = "lScrollBarR";
            this.lScrollBarR.Orientation = MatrixScreen.MyControls.LScrollBar.OrientationScrollBar.Horizontal;
            this.lScrollBarR.Size = new System.Drawing.Size(132, 14);
            this.lScrollBarR.TabIndex = 1;
            this.lScrollBarR.Value = 50F;
            // 
            // panel3_1
            // 
            this.panel3_1.BackColor = System.Drawing.Color.FromArgb(62, 66, 69);
            this.panel3_1.Controls.Add(this.pic_nowColor);
            this.panel3_1.Controls.Add(this.label1);
            this.panel3_1.Location = new System.Drawing.Point(0, 0);
            this.panel3_1.Name = "panel3_1";
            this.panel3_1.Size = new System.Drawing.Size(220, 32);
            this.panel3_1.TabIndex = 0;
            // 
            // pic_nowColor
            // 
            this.pic_nowColor.BackColor = System.Drawing.Color.Red;
            this.pic_nowColor.Location = new System.Drawing.Point(166, 5);
            this.pic_nowColor.Name = "pic_nowColor";
            this.pic_nowColor.Size = new System.Drawing.Size(20, 20);
            this.pic_nowColor.TabIndex = 1;
            this.pic_nowColor.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(23, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "颜色选择";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(203, 348);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(16, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "%";
            this.label6.Visible = false;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Transparent;
            this.panel4.Controls.Add(this.panel4_1);
            this.panel4.Controls.Add(this.panel4_2);
            this.panel4.Location = new System.Drawing.Point(792, 379);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(220, 385);
            this.panel4.TabIndex = 0;
            // 
            // panel4_1
            // 
            this.panel4_1.BackColor = System.Drawing.Color.FromArgb(62, 66, 69);
            this.panel4_1.Controls.Add(this.la_export);
            this.panel4_1.Controls.Add(this.la_import);
            this.panel4_1.Controls.Add(this.la_newani);
            this.panel4_1.Controls.Add(this.label7);
            this.panel4_1.Location = new System.Drawing.Point(0, 0);
            this.panel4_1.Name = "panel4_1";
            this.panel4_1.Size = new System.Drawing.Size(220, 32);
            this.panel4_1.TabIndex = 0;
            // 
            // la_export
            // 
            this.la_export.Image = global::MatrixScreen.Properties.Resources.导出;
            this.la_export.Location = new System.Drawing.Point(190, 7);
            this.la_export.Name = "la_export";
            this.la_export.Size = new System.Drawing.Size(20, 20);
            this.la_export.TabIndex = 1;
            // 
            // la_import
            // 
            this.la_import.Image = global::MatrixScreen.Properties.Resources.导入;
            this.la_import.Location = new System.Drawing.Point(163, 7);
            this.la_import.Name = "la_import";
            this.la_import.Size = new System.Drawing.Size(20, 20);
            this.la_import.TabIndex = 1;
            // 
            // la_newani
            // 
            this.la_newani.Image = global::MatrixScreen.Properties.Resources.新建;
            this.la_newani.Location = new System.Drawing.Point(136, 7);
            this.la_newani.Name = "la_newani";
            this.la_newani.Size = new System.Drawing.Size(20, 20);
            this.la_newani.TabIndex = 1;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(18, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 17);
            this.label7.TabIndex = 0;
            this.label7.Text = "我的动画";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel4_2
            // 
            this.panel4_2.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
            this.panel4_2.Controls.Add(this.la_delete_no);
            this.panel4_2.Controls.Add(this.la_delete_yes);
            this.panel4_2.Controls.Add(this.la_delete_panel);
            this.panel4_2.Controls.Add(this.scrollBar1);
            this.panel4_2.Location = new System.Drawing.Point(0, 32);
            this.panel4_2.Name = "panel4_2";
            this.panel4_2.Size = new System.Drawing.Size(220, 353);
            this.panel4_2.TabIndex = 2;
            // 
            // la_delete_no
            // 
            this.la_delete_no.BackColor = System.Drawing.Color.FromArgb(62, 66, 69);
            this.la_delete_no.ForeColor = System.Drawing.Color.White;
            this.la_delete_no.IsRoundCorner = false;
            this.la_delete_no.Location = new System.Drawing.Point(128, 310);
            this.la_delete_no.Name = "la_delete_no";
            this.la_delete_no.RoundRadius = 10;
            this.la_delete_no.Size = new System.Drawing.Size(59, 34);
            this.la_delete_no.TabIndex = 3;
            this.la_delete_no.Text = "否";
            this.la_delete_no.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_delete_yes
            // 
            this.la_delete_yes.BackColor = System.Drawing.Color.FromArgb(216, 67, 88);
            this.la_delete_yes.ForeColor = System.Drawing.Color.White;
            this.la_delete_yes.IsRoundCorner = false;
            this.la_delete_yes.Location = new System.Drawing.Point(63, 310);
            this.la_delete_yes.Name = "la_delete_yes";
            this.la_delete_yes.RoundRadius = 10;
            this.la_delete_yes.Size = new System.Drawing.Size(59, 34);
            this.la_delete_yes.TabIndex = 3;
            this.la_delete_yes.Text = "是";
            this.la_delete_yes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_delete_panel
            // 
            this.la_delete_panel.BackColor = System.Drawing.Color.FromArgb(62, 66, 69);
            this.la_delete_panel.ForeColor = System.Drawing.Color.White;
            this.la_delete_panel.Location = new System.Drawing.Point(4, 317);
            this.la_delete_panel.Name = "la_delete_panel";
            this.la_delete_panel.Size = new System.Drawing.Size(221, 34);
            this.la_delete_panel.TabIndex = 1;
            this.la_delete_panel.Text = "     确认删除？";
            this.la_delete_panel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // scrollBar1
            // 
            this.scrollBar1.L_BarColor = System.Drawing.Color.FromArgb(26, 26, 26);
            this.scrollBar1.L_BarSize = 10;
            this.scrollBar1.L_DocSize = 1F;
            this.scrollBar1.L_IsRound = false;
            this.scrollBar1.L_Orientation = MatrixScreen.MyControls.OrientationScrollBar.Vertical;
            this.scrollBar1.L_PageSize = 1F;
            this.scrollBar1.L_ScrollInterval = 10F;
            this.scrollBar1.L_ShowPosition = 0F;
            this.scrollBar1.L_SliderColor = System.Drawing.Color.FromArgb(62, 66, 69);
            this.scrollBar1.L_SliderMiniSize = 20F;
            this.scrollBar1.L_SliderMouseInColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.scrollBar1.Location = new System.Drawing.Point(210, 0);
            this.scrollBar1.Name = "scrollBar1";
            this.scrollBar1.Size = new System.Drawing.Size(10, 353);
            this.scrollBar1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.button7);
            this.panel1.Controls.Add(this.button6);
            this.panel1.Controls.Add(this.button5);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.panel1_1);
            this.panel1.Controls.Add(this.editAnimation2);
            this.panel1.Controls.Add(this.picEdit2);
            this.panel1.Controls.Add(this.editAnimation1);
            this.panel1.Controls.Add(this.picEdit1);
            this.panel1.Location = new System.Drawing.Point(0, 50);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(792, 420);
            this.panel1.TabIndex = 0;
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(734, 338);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(46, 23);
            this.button7.TabIndex = 5;
            this.button7.Text = "paste";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Visible = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(666, 338);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(46, 23);
            this.button6.TabIndex = 5;
            this.button6.Text = "copy";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Visible = false;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(728, 262);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(36, 23);
            this.button5.TabIndex = 4;
            this.button5.Text = "y-";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Visible = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(705, 289);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(36, 23);
            this.button3.TabIndex = 4;
            this.button3.Text = "x-";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(728, 317);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(36, 23);
            this.button4.TabIndex = 4;
            this.button4.Text = "y+";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Visible = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(750, 289);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(36, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "x+";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // panel1_1
            // 
            this.panel1_1.BackColor = System.Drawing.Color.Black;
            this.panel1_1.Controls.Add(this.la_xiayizhen);
            this.panel1_1.Controls.Add(this.la_bofang);
            this.panel1_1.Controls.Add(this.la_shangyizhen);
            this.panel1_1.Controls.Add(this.la_shanchu);
            this.panel1_1.Controls.Add(this.la_fanhui);
            this.panel1_1.Controls.Add(this.la_xise);
            this.panel1_1.Controls.Add(this.la_kuang);
            this.panel1_1.Controls.Add(this.la_xuanze2);
            this.panel1_1.Controls.Add(this.la_xuanze1);
            this.panel1_1.Controls.Add(this.la_xuanze3);
            this.panel1_1.Location = new System.Drawing.Point(110, 370);
            this.panel1_1.Name = "panel1_1";
            this.panel1_1.Size = new System.Drawing.Size(559, 32);
            this.panel1_1.TabIndex = 3;
            // 
            // la_xiayizhen
            // 
            this.la_xiayizhen.Image = global::MatrixScreen.Properties.Resources.下一帧;
            this.la_xiayizhen.Location = new System.Drawing.Point(505, 4);
            this.la_xiayizhen.Name = "la_xiayizhen";
            this.la_xiayizhen.Size = new System.Drawing.Size(28, 24);
            this.la_xiayizhen.TabIndex = 0;
            this.la_xiayizhen.Click += new System.EventHandler(this.la_xiayizhen_Click_1);
            // 
            // la_bofang
            // 
            this.la_bofang.Image = global::MatrixScreen.Properties.Resources.播放;
            this.la_bofang.Location = new System.Drawing.Point(456, 4);
            this.la_bofang.Name = "la_bofang";
            this.la_bofang.Size = new System.Drawing.Size(28, 24);
            this.la_bofang.TabIndex = 0;
            // 
            // la_shangyizhen
            // 
            this.la_shangyizhen.Image = global::MatrixScreen.Properties.Resources.上一帧;
            this.la_shangyizhen.Location = new System.Drawing.Point(408, 3);
            this.la_shangyizhen.Name = "la_shangyizhen";
            this.la_shangyizhen.Size = new System.Drawing.Size(28, 24);
            this.la_shangyizhen.TabIndex = 0;
            this.la_shangyizhen.Click += new System.EventHandler(this.la_shangyizhen_Click_1);
            // 
            // la_shanchu
            // 
            this.la_shanchu.Image = global::MatrixScreen.Properties.Resources.全部删除;
            this.la_shanchu.Location = new System.Drawing.Point(278, 4);
            this.la_shanchu.Name = "la_shanchu";
            this.la_shanchu.Size = new System.Drawing.Size(28, 24);
            this.la_shanchu.TabIndex = 0;
            // 
            // la_fanhui
            // 
            this.la_fanhui.Image = global::MatrixScreen.Properties.Resources.撤销;
            this.la_fanhui.Location = new System.Drawing.Point(236, 4);
            this.la_fanhui.Name = "la_fanhui";
            this.la_fanhui.Size = new System.Drawing.Size(28, 24);
            this.la_fanhui.TabIndex = 0;
            // 
            // la_xise
            // 
            this.la_xise.Image = global::MatrixScreen.Properties.Resources.吸管;
            this.la_xise.Location = new System.Drawing.Point(194, 4);
            this.la_xise.Name = "la_xise";
            this.la_xise.Size = new System.Drawing.Size(28, 24);
            this.la_xise.TabIndex = 0;
            // 
            // la_kuang
            // 
            this.la_kuang.Image = global::MatrixScreen.Properties.Resources.框选;
            this.la_kuang.Location = new System.Drawing.Point(152, 4);
            this.la_kuang.Name = "la_kuang";
            this.la_kuang.Size = new System.Drawing.Size(28, 24);
            this.la_kuang.TabIndex = 0;
            // 
            // la_xuanze2
            // 
            this.la_xuanze2.ForeColor = System.Drawing.Color.Red;
            this.la_xuanze2.Image = global::MatrixScreen.Properties.Resources.选择;
            this.la_xuanze2.Location = new System.Drawing.Point(68, 4);
            this.la_xuanze2.Name = "la_xuanze2";
            this.la_xuanze2.Size = new System.Drawing.Size(28, 24);
            this.la_xuanze2.TabIndex = 0;
            this.la_xuanze2.Tag = "1";
            this.la_xuanze2.Text = "2*2";
            this.la_xuanze2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_xuanze1
            // 
            this.la_xuanze1.ForeColor = System.Drawing.Color.Red;
            this.la_xuanze1.Image = global::MatrixScreen.Properties.Resources.选择;
            this.la_xuanze1.Location = new System.Drawing.Point(26, 4);
            this.la_xuanze1.Name = "la_xuanze1";
            this.la_xuanze1.Size = new System.Drawing.Size(28, 24);
            this.la_xuanze1.TabIndex = 0;
            this.la_xuanze1.Tag = "0";
            this.la_xuanze1.Text = "1*1";
            this.la_xuanze1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_xuanze3
            // 
            this.la_xuanze3.ForeColor = System.Drawing.Color.Red;
            this.la_xuanze3.Image = global::MatrixScreen.Properties.Resources.选择;
            this.la_xuanze3.Location = new System.Drawing.Point(110, 4);
            this.la_xuanze3.Name = "la_xuanze3";
            this.la_xuanze3.Size = new System.Drawing.Size(28, 24);
            this.la_xuanze3.TabIndex = 0;
            this.la_xuanze3.Tag = "2";
            this.la_xuanze3.Text = "3*3";
            this.la_xuanze3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // editAnimation2
            // 
            this.editAnimation2.Alpha = 255;
            this.editAnimation2.Column = 16;
            this.editAnimation2.FillSize = 1;
            this.editAnimation2.GridColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.editAnimation2.LineColor = System.Drawing.Color.FromArgb(45, 49, 51);
            this.editAnimation2.Location = new System.Drawing.Point(212, 21);
            this.editAnimation2.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.editAnimation2.Mode = MatrixScreen.MyControls.EditAnimation.DrawMode.None;
            this.editAnimation2.Name = "editAnimation2";
            this.editAnimation2.Row = 16;
            this.editAnimation2.Size = new System.Drawing.Size(320, 320);
            this.editAnimation2.TabIndex = 0;
            // 
            // picEdit2
            // 
            this.picEdit2.Image = global::MatrixScreen.Properties.Resources.bg_16x16;
            this.picEdit2.Location = new System.Drawing.Point(216, 0);
            this.picEdit2.Name = "picEdit2";
            this.picEdit2.Size = new System.Drawing.Size(360, 360);
            this.picEdit2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picEdit2.TabIndex = 1;
            this.picEdit2.TabStop = false;
            // 
            // editAnimation1
            // 
            this.editAnimation1.Alpha = 255;
            this.editAnimation1.Column = 28;
            this.editAnimation1.FillSize = 1;
            this.editAnimation1.GridColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.editAnimation1.LineColor = System.Drawing.Color.FromArgb(45, 49, 51);
            this.editAnimation1.Location = new System.Drawing.Point(81, 54);
            this.editAnimation1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.editAnimation1.Mode = MatrixScreen.MyControls.EditAnimation.DrawMode.None;
            this.editAnimation1.Name = "editAnimation1";
            this.editAnimation1.Row = 8;
            this.editAnimation1.Size = new System.Drawing.Size(617, 177);
            this.editAnimation1.TabIndex = 0;
            // 
            // picEdit1
            // 
            this.picEdit1.Image = ((System.Drawing.Image)(resources.GetObject("picEdit1.Image")));
            this.picEdit1.Location = new System.Drawing.Point(47, 37);
            this.picEdit1.Name = "picEdit1";
            this.picEdit1.Size = new System.Drawing.Size(689, 209);
            this.picEdit1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picEdit1.TabIndex = 1;
            this.picEdit1.TabStop = false;
            // 
            // txtInput
            // 
            this.txtInput.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtInput.Location = new System.Drawing.Point(3, 5);
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new System.Drawing.Size(100, 21);
            this.txtInput.TabIndex = 6;
            this.txtInput.Visible = false;
            this.txtInput.TextChanged += new System.EventHandler(this.txtInput_TextChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(712, 35);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "转换";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.scrollBar2);
            this.panel2.Controls.Add(this.panel2_1);
            this.panel2.Controls.Add(this.panel2_2);
            this.panel2.Location = new System.Drawing.Point(0, 470);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(792, 294);
            this.panel2.TabIndex = 0;
            // 
            // scrollBar2
            // 
            this.scrollBar2.L_BarColor = System.Drawing.Color.FromArgb(26, 26, 26);
            this.scrollBar2.L_BarSize = 12;
            this.scrollBar2.L_DocSize = 1F;
            this.scrollBar2.L_IsRound = true;
            this.scrollBar2.L_Orientation = MatrixScreen.MyControls.OrientationScrollBar.Vertical;
            this.scrollBar2.L_PageSize = 1F;
            this.scrollBar2.L_ScrollInterval = 10F;
            this.scrollBar2.L_ShowPosition = 0F;
            this.scrollBar2.L_SliderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.scrollBar2.L_SliderMiniSize = 20F;
            this.scrollBar2.L_SliderMouseInColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.scrollBar2.Location = new System.Drawing.Point(780, 60);
            this.scrollBar2.Name = "scrollBar2";
            this.scrollBar2.Size = new System.Drawing.Size(12, 234);
            this.scrollBar2.TabIndex = 0;
            // 
            // panel2_1
            // 
            this.panel2_1.BackColor = System.Drawing.Color.FromArgb(62, 66, 69);
            this.panel2_1.Controls.Add(this.button1);
            this.panel2_1.Controls.Add(this.la_move_Qifu);
            this.panel2_1.Controls.Add(this.la_move_Jiti);
            this.panel2_1.Controls.Add(this.la_move_Shizi);
            this.panel2_1.Controls.Add(this.la_move_Huixuan);
            this.panel2_1.Controls.Add(this.la_move_up);
            this.panel2_1.Controls.Add(this.la_move_Sibianxing);
            this.panel2_1.Controls.Add(this.la_move_down);
            this.panel2_1.Controls.Add(this.la_move_right);
            this.panel2_1.Controls.Add(this.la_move_Xinxing);
            this.panel2_1.Controls.Add(this.la_move_none);
            this.panel2_1.Controls.Add(this.la_move_left);
            this.panel2_1.Controls.Add(this.la_speed);
            this.panel2_1.Controls.Add(this.la_alpha);
            this.panel2_1.Controls.Add(this.lScrollBarSpeed);
            this.panel2_1.Controls.Add(this.label19);
            this.panel2_1.Controls.Add(this.lScrollBarLight);
            this.panel2_1.Controls.Add(this.label16);
            this.panel2_1.Controls.Add(this.label9);
            this.panel2_1.Controls.Add(this.label11);
            this.panel2_1.Controls.Add(this.la_saveas);
            this.panel2_1.Controls.Add(this.la_save);
            this.panel2_1.Controls.Add(this.la_remove);
            this.panel2_1.Controls.Add(this.label20);
            this.panel2_1.Controls.Add(this.la_add);
            this.panel2_1.Controls.Add(this.label18);
            this.panel2_1.Controls.Add(this.txtInput);
            this.panel2_1.Location = new System.Drawing.Point(0, 0);
            this.panel2_1.Name = "panel2_1";
            this.panel2_1.Size = new System.Drawing.Size(792, 60);
            this.panel2_1.TabIndex = 0;
            // 
            // la_move_Qifu
            // 
            this.la_move_Qifu.AutoSize = true;
            this.la_move_Qifu.ForeColor = System.Drawing.Color.White;
            this.la_move_Qifu.Location = new System.Drawing.Point(531, 37);
            this.la_move_Qifu.Name = "la_move_Qifu";
            this.la_move_Qifu.Size = new System.Drawing.Size(31, 15);
            this.la_move_Qifu.TabIndex = 3;
            this.la_move_Qifu.Text = "起伏";
            this.la_move_Qifu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_move_Jiti
            // 
            this.la_move_Jiti.AutoSize = true;
            this.la_move_Jiti.ForeColor = System.Drawing.Color.White;
            this.la_move_Jiti.Location = new System.Drawing.Point(441, 37);
            this.la_move_Jiti.Name = "la_move_Jiti";
            this.la_move_Jiti.Size = new System.Drawing.Size(31, 15);
            this.la_move_Jiti.TabIndex = 3;
            this.la_move_Jiti.Text = "阶梯";
            this.la_move_Jiti.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_move_Shizi
            // 
            this.la_move_Shizi.AutoSize = true;
            this.la_move_Shizi.ForeColor = System.Drawing.Color.White;
            this.la_move_Shizi.Location = new System.Drawing.Point(486, 37);
            this.la_move_Shizi.Name = "la_move_Shizi";
            this.la_move_Shizi.Size = new System.Drawing.Size(31, 15);
            this.la_move_Shizi.TabIndex = 3;
            this.la_move_Shizi.Text = "十字";
            this.la_move_Shizi.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_move_Huixuan
            // 
            this.la_move_Huixuan.AutoSize = true;
            this.la_move_Huixuan.ForeColor = System.Drawing.Color.White;
            this.la_move_Huixuan.Location = new System.Drawing.Point(396, 37);
            this.la_move_Huixuan.Name = "la_move_Huixuan";
            this.la_move_Huixuan.Size = new System.Drawing.Size(31, 15);
            this.la_move_Huixuan.TabIndex = 3;
            this.la_move_Huixuan.Text = "回旋";
            this.la_move_Huixuan.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_move_up
            // 
            this.la_move_up.AutoSize = true;
            this.la_move_up.ForeColor = System.Drawing.Color.White;
            this.la_move_up.Location = new System.Drawing.Point(261, 37);
            this.la_move_up.Name = "la_move_up";
            this.la_move_up.Size = new System.Drawing.Size(31, 15);
            this.la_move_up.TabIndex = 3;
            this.la_move_up.Text = "上移";
            this.la_move_up.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_move_Sibianxing
            // 
            this.la_move_Sibianxing.AutoSize = true;
            this.la_move_Sibianxing.ForeColor = System.Drawing.Color.White;
            this.la_move_Sibianxing.Location = new System.Drawing.Point(351, 37);
            this.la_move_Sibianxing.Name = "la_move_Sibianxing";
            this.la_move_Sibianxing.Size = new System.Drawing.Size(31, 15);
            this.la_move_Sibianxing.TabIndex = 3;
            this.la_move_Sibianxing.Text = "矩形";
            this.la_move_Sibianxing.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_move_down
            // 
            this.la_move_down.AutoSize = true;
            this.la_move_down.ForeColor = System.Drawing.Color.White;
            this.la_move_down.Location = new System.Drawing.Point(216, 37);
            this.la_move_down.Name = "la_move_down";
            this.la_move_down.Size = new System.Drawing.Size(31, 15);
            this.la_move_down.TabIndex = 3;
            this.la_move_down.Text = "下移";
            this.la_move_down.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_move_right
            // 
            this.la_move_right.AutoSize = true;
            this.la_move_right.ForeColor = System.Drawing.Color.White;
            this.la_move_right.Location = new System.Drawing.Point(171, 37);
            this.la_move_right.Name = "la_move_right";
            this.la_move_right.Size = new System.Drawing.Size(31, 15);
            this.la_move_right.TabIndex = 3;
            this.la_move_right.Text = "右移";
            this.la_move_right.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_move_Xinxing
            // 
            this.la_move_Xinxing.AutoSize = true;
            this.la_move_Xinxing.ForeColor = System.Drawing.Color.White;
            this.la_move_Xinxing.Location = new System.Drawing.Point(306, 37);
            this.la_move_Xinxing.Name = "la_move_Xinxing";
            this.la_move_Xinxing.Size = new System.Drawing.Size(31, 15);
            this.la_move_Xinxing.TabIndex = 3;
            this.la_move_Xinxing.Text = "心形";
            this.la_move_Xinxing.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_move_none
            // 
            this.la_move_none.AutoSize = true;
            this.la_move_none.ForeColor = System.Drawing.Color.White;
            this.la_move_none.Location = new System.Drawing.Point(81, 37);
            this.la_move_none.Name = "la_move_none";
            this.la_move_none.Size = new System.Drawing.Size(19, 15);
            this.la_move_none.TabIndex = 3;
            this.la_move_none.Text = "空";
            this.la_move_none.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_move_left
            // 
            this.la_move_left.AutoSize = true;
            this.la_move_left.ForeColor = System.Drawing.Color.White;
            this.la_move_left.Location = new System.Drawing.Point(126, 37);
            this.la_move_left.Name = "la_move_left";
            this.la_move_left.Size = new System.Drawing.Size(31, 15);
            this.la_move_left.TabIndex = 3;
            this.la_move_left.Text = "左移";
            this.la_move_left.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_speed
            // 
            this.la_speed.ForeColor = System.Drawing.Color.White;
            this.la_speed.Image = global::MatrixScreen.Properties.Resources.bg_colorValue;
            this.la_speed.Location = new System.Drawing.Point(680, 6);
            this.la_speed.Name = "la_speed";
            this.la_speed.Size = new System.Drawing.Size(40, 20);
            this.la_speed.TabIndex = 4;
            this.la_speed.Text = "0";
            this.la_speed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_alpha
            // 
            this.la_alpha.ForeColor = System.Drawing.Color.White;
            this.la_alpha.Image = global::MatrixScreen.Properties.Resources.bg_colorValue;
            this.la_alpha.Location = new System.Drawing.Point(425, 6);
            this.la_alpha.Name = "la_alpha";
            this.la_alpha.Size = new System.Drawing.Size(40, 20);
            this.la_alpha.TabIndex = 4;
            this.la_alpha.Text = "0";
            this.la_alpha.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lScrollBarSpeed
            // 
            this.lScrollBarSpeed.IsEdit = true;
            this.lScrollBarSpeed.LbgColor = System.Drawing.Color.FromArgb(169, 175, 192);
            this.lScrollBarSpeed.LfgColor = System.Drawing.Color.FromArgb(216, 67, 88);
            this.lScrollBarSpeed.Location = new System.Drawing.Point(534, 10);
            this.lScrollBarSpeed.LSliderColor = System.Drawing.Color.FromArgb(216, 67, 88);
            this.lScrollBarSpeed.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.lScrollBarSpeed.MaxValue = 100F;
            this.lScrollBarSpeed.Name = "lScrollBarSpeed";
            this.lScrollBarSpeed.Orientation = MatrixScreen.MyControls.LScrollBar.OrientationScrollBar.Horizontal;
            this.lScrollBarSpeed.Size = new System.Drawing.Size(136, 12);
            this.lScrollBarSpeed.TabIndex = 3;
            this.lScrollBarSpeed.Value = 50F;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label19.ForeColor = System.Drawing.Color.White;
            this.label19.Location = new System.Drawing.Point(499, 10);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(31, 13);
            this.label19.TabIndex = 0;
            this.label19.Text = "速度";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lScrollBarLight
            // 
            this.lScrollBarLight.IsEdit = true;
            this.lScrollBarLight.LbgColor = System.Drawing.Color.FromArgb(169, 175, 192);
            this.lScrollBarLight.LfgColor = System.Drawing.Color.FromArgb(216, 67, 88);
            this.lScrollBarLight.Location = new System.Drawing.Point(280, 10);
            this.lScrollBarLight.LSliderColor = System.Drawing.Color.FromArgb(216, 67, 88);
            this.lScrollBarLight.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lScrollBarLight.MaxValue = 100F;
            this.lScrollBarLight.Name = "lScrollBarLight";
            this.lScrollBarLight.Orientation = MatrixScreen.MyControls.LScrollBar.OrientationScrollBar.Horizontal;
            this.lScrollBarLight.Size = new System.Drawing.Size(136, 12);
            this.lScrollBarLight.TabIndex = 3;
            this.lScrollBarLight.Value = 50F;
            // 
            // label16
            // 
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label16.ForeColor = System.Drawing.Color.White;
            this.label16.Location = new System.Drawing.Point(217, 10);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(59, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "亮度";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(9, 36);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(64, 17);
            this.label9.TabIndex = 0;
            this.label9.Text = "动画效果";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.Location = new System.Drawing.Point(0, 8);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(87, 17);
            this.label11.TabIndex = 0;
            this.label11.Text = "帧动画";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // la_saveas
            // 
            this.la_saveas.BackColor = System.Drawing.Color.Transparent;
            this.la_saveas.Image = global::MatrixScreen.Properties.Resources.另存为;
            this.la_saveas.Location = new System.Drawing.Point(191, 6);
            this.la_saveas.Name = "la_saveas";
            this.la_saveas.Size = new System.Drawing.Size(20, 20);
            this.la_saveas.TabIndex = 2;
            this.la_saveas.Click += new System.EventHandler(this.la_saveas_Click);
            // 
            // la_save
            // 
            this.la_save.BackColor = System.Drawing.Color.Transparent;
            this.la_save.Image = global::MatrixScreen.Properties.Resources.保存;
            this.la_save.Location = new System.Drawing.Point(158, 6);
            this.la_save.Name = "la_save";
            this.la_save.Size = new System.Drawing.Size(20, 20);
            this.la_save.TabIndex = 2;
            this.la_save.Click += new System.EventHandler(this.la_save_Click);
            // 
            // la_remove
            // 
            this.la_remove.BackColor = System.Drawing.Color.Transparent;
            this.la_remove.Image = global::MatrixScreen.Properties.Resources.删除帧;
            this.la_remove.Location = new System.Drawing.Point(123, 6);
            this.la_remove.Name = "la_remove";
            this.la_remove.Size = new System.Drawing.Size(20, 20);
            this.la_remove.TabIndex = 2;
            this.la_remove.Click += new System.EventHandler(this.la_remove_Click);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.label20.ForeColor = System.Drawing.Color.White;
            this.label20.Location = new System.Drawing.Point(725, 11);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(25, 13);
            this.label20.TabIndex = 4;
            this.label20.Text = "s/帧";
            // 
            // la_add
            // 
            this.la_add.BackColor = System.Drawing.Color.Transparent;
            this.la_add.Image = global::MatrixScreen.Properties.Resources.添加帧;
            this.la_add.Location = new System.Drawing.Point(95, 6);
            this.la_add.Name = "la_add";
            this.la_add.Size = new System.Drawing.Size(20, 20);
            this.la_add.TabIndex = 2;
            this.la_add.Click += new System.EventHandler(this.la_add_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.label18.ForeColor = System.Drawing.Color.White;
            this.label18.Location = new System.Drawing.Point(468, 11);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(16, 13);
            this.label18.TabIndex = 4;
            this.label18.Text = "%";
            // 
            // panel2_2
            // 
            this.panel2_2.Controls.Add(this.animationPic1);
            this.panel2_2.Location = new System.Drawing.Point(0, 60);
            this.panel2_2.Name = "panel2_2";
            this.panel2_2.Size = new System.Drawing.Size(780, 231);
            this.panel2_2.TabIndex = 2;
            // 
            // animationPic1
            // 
            this.animationPic1.Animation = null;
            this.animationPic1.BackColor = System.Drawing.Color.Transparent;
            this.animationPic1.ColCount = 5;
            this.animationPic1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.animationPic1.ForeColor = System.Drawing.Color.White;
            this.animationPic1.IntervalDistance = 22;
            this.animationPic1.LeftSize = 28;
            this.animationPic1.Location = new System.Drawing.Point(0, 0);
            this.animationPic1.Name = "animationPic1";
            this.animationPic1.ProductSzie = new System.Drawing.Size(128, 120);
            this.animationPic1.SelectIndex = -1;
            this.animationPic1.Size = new System.Drawing.Size(780, 270);
            this.animationPic1.TabIndex = 2;
            this.animationPic1.TopSize = 28;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Transparent;
            this.panel5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage")));
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(318, 184);
            this.panel5.TabIndex = 2;
            // 
            // myButton1
            // 
            this.myButton1.BackColor = System.Drawing.Color.Transparent;
            this.myButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.myButton1.ForeColor = System.Drawing.Color.White;
            this.myButton1.IsRoundCorner = true;
            this.myButton1.Location = new System.Drawing.Point(23, 16);
            this.myButton1.Name = "myButton1";
            this.myButton1.RoundRadius = 10;
            this.myButton1.Size = new System.Drawing.Size(64, 25);
            this.myButton1.TabIndex = 1;
            this.myButton1.Text = "<   返回";
            this.myButton1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.myButton1.Click += new System.EventHandler(this.myButton1_Click);
            // 
            // labelG
            // 
            this.labelG.BackColor = System.Drawing.Color.FromArgb(62, 66, 69);
            this.labelG.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.999999F);
            this.labelG.Location = new System.Drawing.Point(164, 291);
            this.labelG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelG.MaxValue = 255;
            this.labelG.MinValue = 0;
            this.labelG.Name = "labelG";
            this.labelG.Size = new System.Drawing.Size(40, 20);
            this.labelG.TabIndex = 11;
            // 
            // labelR
            // 
            this.labelR.BackColor = System.Drawing.Color.FromArgb(62, 66, 69);
            this.labelR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.999999F);
            this.labelR.Location = new System.Drawing.Point(164, 263);
            this.labelR.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelR.MaxValue = 255;
            this.labelR.MinValue = 0;
            this.labelR.Name = "labelR";
            this.labelR.Size = new System.Drawing.Size(40, 20);
            this.labelR.TabIndex = 10;
            // 
            // labelB
            // 
            this.labelB.BackColor = System.Drawing.Color.FromArgb(62, 66, 69);
            this.labelB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.999999F);
            this.labelB.Location = new System.Drawing.Point(164, 317);
            this.labelB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelB.MaxValue = 255;
            this.labelB.MinValue = 0;
            this.labelB.Name = "labelB";
            this.labelB.Size = new System.Drawing.Size(40, 20);
            this.labelB.TabIndex = 12;
            // 
            // labelL
            // 
            this.labelL.BackColor = System.Drawing.Color.FromArgb(62, 66, 69);
            this.labelL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.999999F);
            this.labelL.Location = new System.Drawing.Point(164, 344);
            this.labelL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelL.MaxValue = 255;
            this.labelL.MinValue = 0;
            this.labelL.Name = "labelL";
            this.labelL.Size = new System.Drawing.Size(40, 20);
            this.labelL.TabIndex = 13;
            this.labelL.Visible = false;
            // 
            // frmEdit
            // 
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1012, 764);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.myButton1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.999999F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "frmEdit";
            this.Text = "frmEdit";
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picColorSelect)).EndInit();
            this.panel3_1.ResumeLayout(false);
            this.panel3_1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_nowColor)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4_1.ResumeLayout(false);
            this.panel4_1.PerformLayout();
            this.panel4_2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1_1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEdit1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2_1.ResumeLayout(false);
            this.panel2_1.PerformLayout();
            this.panel2_2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private MatrixScreen.MyControls.MyButton myButton1;
        private System.Windows.Forms.Panel panel3_1;
        private System.Windows.Forms.PictureBox pic_nowColor;
        private System.Windows.Forms.Label label1;
        private MatrixScreen.MyControls.LScrollBar lScrollBarR;
        private MatrixScreen.MyControls.LScrollBar lScrollBarL;
        private MatrixScreen.MyControls.LScrollBar lScrollBarB;
        private MatrixScreen.MyControls.LScrollBar lScrollBarG;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel4_1;
        private System.Windows.Forms.PictureBox picColorSelect;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label la_export;
        private System.Windows.Forms.Label la_import;
        private System.Windows.Forms.Label la_newani;
        private System.Windows.Forms.Panel panel2_1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label la_add;
        private System.Windows.Forms.Label la_saveas;
        private System.Windows.Forms.Label la_save;
        private System.Windows.Forms.Label la_remove;
        private System.Windows.Forms.Label la_speed;
        private System.Windows.Forms.Label la_alpha;
        private MatrixScreen.MyControls.LScrollBar lScrollBarSpeed;
        private System.Windows.Forms.Label label19;
        private MatrixScreen.MyControls.LScrollBar lScrollBarLight;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label18;
        /// <summary>
        /// Square grid used for the 16x16 and 27x27 sizes.
        /// </summary>
        private MatrixScreen.MyControls.EditAnimation editAnimation2;
        private System.Windows.Forms.PictureBox picEdit2;
        /// <summary>
        /// Wide grid used for the 8x28 and 16x50 sizes.
        /// </summary>
        private MatrixScreen.MyControls.EditAnimation editAnimation1;
        private System.Windows.Forms.PictureBox picEdit1;
        private System.Windows.Forms.Panel panel1_1;
        private System.Windows.Forms.Label la_shanchu;
        private System.Windows.Forms.Label la_fanhui;
        private System.Windows.Forms.Label la_xise;
        private System.Windows.Forms.Label la_kuang;
        private System.Windows.Forms.Label la_xuanze1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label la_xiayizhen;
        private System.Windows.Forms.Label la_bofang;
        private System.Windows.Forms.Label la_shangyizhen;
        private System.Windows.Forms.Panel panel4_2;
        private MatrixScreen.MyControls.ScrollBar scrollBar1;
        private System.Windows.Forms.Label la_delete_panel;
        private MatrixScreen.MyControls.MyButton la_delete_no;
        private MatrixScreen.MyControls.MyButton la_delete_yes;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel panel2_2;
        private MatrixScreen.MyControls.ScrollBar scrollBar2;
        /// <summary>
        /// Thumbnail strip holding the frames of the animation being edited; the speed and
        /// brightness sliders write into its Animation.
        /// </summary>
        private MatrixScreen.MyControls.AnimationPic animationPic1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox txtInput;
        private System.Windows.Forms.Label la_xuanze3;
        private System.Windows.Forms.Label la_xuanze2;
        private System.Windows.Forms.Label la_move_left;
        private System.Windows.Forms.Label la_move_up;
        private System.Windows.Forms.Label la_move_down;
        private System.Windows.Forms.Label la_move_right;
        private System.Windows.Forms.Label la_move_none;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label la_move_Qifu;
        private System.Windows.Forms.Label la_move_Jiti;
        private System.Windows.Forms.Label la_move_Shizi;
        private System.Windows.Forms.Label la_move_Huixuan;
        private System.Windows.Forms.Label la_move_Sibianxing;
        private System.Windows.Forms.Label la_move_Xinxing;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button6;
        /// <summary>
        /// Number boxes kept in step with the R, G, B and L sliders by the handlers set up in
        /// InitPanel3.
        /// </summary>
        private MatrixScreen.MyControls.MyColorText labelG;
        private MatrixScreen.MyControls.MyColorText labelR;
        private MatrixScreen.MyControls.MyColorText labelB;
        private MatrixScreen.MyControls.MyColorText labelL;
    }
}
