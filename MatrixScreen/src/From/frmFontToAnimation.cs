/*
 * Turns typed text into a colour grid for one of four supported panel sizes, shows it in an editor
 * control, and can play or save it as a scrolling animation. SetMode must run first: it picks the
 * editor, records the panel size and resets the scroll mode. Every change to text, colour, font or
 * mode goes through UpdateColor, which rebuilds the shared _colors grid. Start, the timer and the
 * save button then turn that grid into frames through GetAnimation, while Stop puts the still
 * image back on the editor.
 */
using MatrixScreen.Class;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MIVEVOHelpLib;
using CydaTro;

namespace MatrixScreen.From
{
    public partial class frmFontToAnimation : Form
    {
        /// <summary>
        /// The editor that shows the current panel; it stays null until SetMode picks
        /// editAnimation1 or editAnimation2, so the preview methods depend on SetMode having run.
        /// </summary>
        private MatrixScreen.MyControls.EditAnimation _noweditor;
        private int _col;
        private int _row;
        /// <summary>
        /// Still image of the rendered text, indexed as rows of colours; null when the text is
        /// empty or rendering failed, which makes Start and GetAnimation do nothing.
        /// </summary>
        private Color[][] _colors;
        /// <summary>
        /// Frames for the running preview, rebuilt by Start each time it begins.
        /// </summary>
        private AnimationFrame _nowanimation;
        /// <summary>
        /// Next frame for timer1_Tick to show; it wraps to 0 after the last frame.
        /// </summary>
        private int playIndex;

        /// <summary>
        /// 0 keeps the text still, 1 and 2 scroll horizontally, and 3 and 4 scroll vertically,
        /// matching la_op0 to la_op4.
        /// </summary>
        private int playMode;

        /// <summary>
        /// Makes a label behave as one option of a radio-style group shared through labels, with
        /// the Tag holding a bool for whether it is selected. MouseLeave reads that Tag so a
        /// selected label keeps its pressed colour after hover.
        /// </summary>
        private void SetButton(Label ctl, Color leaveColor, Color enterColor, Color downColor)
        {
            ctl.Tag = false;
            labels.Add(ctl);
            ctl.Click += (sender, e) =>
            {
                foreach (var item in labels)
                {
                    if (item == sender)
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
                {
                    ctl.BackColor = downColor;
                }
                else
                {
                    ctl.BackColor = leaveColor;
                }
            };
        }

        /// <summary>
        /// Each caption is looked up in the language INI, with the class name as the section and
        /// the control name as the key, and the designer text as the default when the key is
        /// missing.
        /// </summary>
        private void Loadlanguage()
        {
            string configfilepath = Program.languagePath;
            myButton1.Text = ReadWriteINI.ReadIniData(GetType().Name, myButton1.Name, myButton1.Text, configfilepath);
            button1.Text = ReadWriteINI.ReadIniData(GetType().Name, button1.Name, button1.Text, configfilepath);
            button2.Text = ReadWriteINI.ReadIniData(GetType().Name, button2.Name, button2.Text, configfilepath);
            button4.Text = ReadWriteINI.ReadIniData(GetType().Name, button4.Name, button4.Text, configfilepath);
            button5.Text = ReadWriteINI.ReadIniData(GetType().Name, button5.Name, button5.Text, configfilepath);
            la_op0.Text = ReadWriteINI.ReadIniData(GetType().Name, la_op0.Name, la_op0.Text, configfilepath);
            la_op1.Text = ReadWriteINI.ReadIniData(GetType().Name, la_op1.Name, la_op1.Text, configfilepath);
            la_op2.Text = ReadWriteINI.ReadIniData(GetType().Name, la_op2.Name, la_op2.Text, configfilepath);
            la_op3.Text = ReadWriteINI.ReadIniData(GetType().Name, la_op3.Name, la_op3.Text, configfilepath);
            la_op4.Text = ReadWriteINI.ReadIniData(GetType().Name, la_op4.Name, la_op4.Text, configfilepath);
        }

        private Color selectColor = Color.Red;

        /// <summary>
        /// The size stays 12 even after the font dialog, because button4_Click copies only the name
        /// and style.
        /// </summary>
        private Font selectFont = new Font("宋体", 12, FontStyle.Regular);
        private List<Label> labels = new List<Label>();

        public frmFontToAnimation()
        {
            InitializeComponent();
            Loadlanguage();

            // The editors are moved into the picture boxes and centred in them. For example, a
            // 360-wide picEdit2 holding a 320-wide editAnimation2 gives an offset of (360-320)/2 =
            // 20 on each axis.
            picEdit1.Controls.Add(editAnimation1);
            editAnimation1.Location = new Point((picEdit1.Width - editAnimation1.Width) / 2, (picEdit1.Height - editAnimation1.Height) / 2);
            FromHelp.SetEditAnimation(editAnimation1, 8, 28);

            picEdit2.Controls.Add(editAnimation2);
            editAnimation2.Location = new Point((picEdit2.Width - editAnimation2.Width) / 2, (picEdit2.Height - editAnimation2.Height) / 2);
            FromHelp.SetEditAnimation(editAnimation2, 16, 16);

            // All five mode labels share the same hover and pressed colours and join the labels
            // list.
            SetButton(la_op0, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton(la_op1, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton(la_op2, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton(la_op3, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));
            SetButton(la_op4, Color.Transparent, Color.FromArgb(46, 50, 52), Color.FromArgb(31, 34, 36));

            FromHelp.LoadControlsFont(this);

            //绑定事件
            foreach (var item in labels)
            {
                // This handler is subscribed after the highlight lambda from SetButton, so the
                // label highlight changes before the mode logic runs.
                item.Click += la_op_Click;
            }
        }

        private void myButton1_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        //根据字模生成图形颜色数据用于显示
        private void UpdateColor()
        {
            try
            {
                // Any running preview stops before _colors is replaced.
                Stop();
                string text = txtInput.Text.Trim();
                // Text made only of whitespace counts as empty. The throw lands in the catch
                // below, which clears _colors and blanks the editor. The untrimmed text is what
                // gets rendered afterwards.
                if (string.IsNullOrEmpty(text))
                {
                    throw new Exception();
                }
                if (playMode == 0)
                {
                    text = txtInput.Text;
                }
                else if (playMode == 1 || playMode == 2)
                {
                    text = txtInput.Text;
                }
                else if (playMode == 3 || playMode == 4)
                {
                    // In the vertical modes each character goes on its own line so the text stacks
                    // top to bottom. For example, "AB" becomes "A\r\nB", and the Substring removes
                    // the final two-character line break.
                    text = txtInput.Text;
                    string tmpStr = "";
                    foreach (var item in text)
                    {
                        tmpStr += item + "\r\n";
                    }
                    text = tmpStr.Substring(0, tmpStr.Length - 2);
                }

                // The 8x28 panel uses FontToBin with a fixed built-in font and ignores selectFont.
                // Its grid gets one extra row and is shifted down by one. Every other panel
                // renders with selectFont through FontToPixe.
                if (_col == 28 && _row == 8)
                {
                    _colors = FontToBin.ToColor3_5(text, selectColor);
                    _colors = AnimationFrame.AddRow(_colors, 1);
                    _colors = AnimationFrame.Move(0, 1, _colors);
                }
                else
                {
                    var data = FontToPixe.GetFontBin(text, selectFont, 0, 0);
                    if (data == null)
                    {
                        throw new Exception("生成失败");
                    }
                    _colors = FontToPixe.ToColor(data, selectColor);
                }

                //检查宽度,移动到中心
                if (_colors != null)
                {
                    if (!(_col == 28 && _row == 8))
                    {
                        // Horizontal modes centre the text vertically and vertical modes centre it
                        // horizontally. For example, a 12-row glyph on a 27-row panel gives mv =
                        // (27-12)/2 = 7. When the difference is 1, integer division gives 0 and no
                        // padding is added.
                        if (playMode == 0 || playMode == 1 || playMode == 2)
                        {
                            if (_colors.Length < _row)
                            {
                                int mv = (_row - _colors.Length) / 2;
                                if (mv > 0)
                                {
                                    _colors = AnimationFrame.Move(0, mv, AnimationFrame.AddRow(_colors, mv));
                                }
                            }
                        }
                        else
                        {
                            if (_colors[0].Length < _col)
                            {
                                int mv = (_col - _colors[0].Length) / 2;
                                if (mv > 0)
                                {
                                    _colors = AnimationFrame.Move(mv, 0, AnimationFrame.AddCol(_colors, mv));
                                }
                            }
                        }


                    }
                }

                // On the 8x28 panel the displayed image gets two extra columns and is shifted
                // right by two. The same offset is used in Stop and in the still frame of
                // GetAnimation, but _colors itself is left unshifted.
                if (_col == 28 && _row == 8)
                {
                    _noweditor.ShowColor(AnimationFrame.Move(2, 0, AnimationFrame.AddCol(_colors, 2)));
                }
                else
                {
                    _noweditor.ShowColor(_colors);
                }
            }
            catch (Exception ex)
            {
                _colors = null;
                _noweditor.ShowColor(new Color[0][]);
            }
        }

        /// <summary>
        /// Builds a new animation sized to the panel at brightness 255, or returns null when there
        /// is no image or any step throws.
        /// </summary>
        private AnimationFrame GetAnimation()
        {
            try
            {
                if (_colors == null)
                {
                    return null;
                }
                AnimationFrame animation = new AnimationFrame(_row, _col);
                animation.light = 255;
                //停留，只有一帧
                if (playMode == 0)
                {
                    if (_col == 28 && _row == 8)
                    {
                        animation.AddFrame(AnimationFrame.Move(2, 0, AnimationFrame.AddCol(_colors, 2)));
                    }
                    else
                    {
                        animation.AddFrame(_colors);
                    }
                }
                else if (playMode == 1)
                {
                    //从左往右
                    Color[][] tmpColors = AnimationFrame.AddCol(_colors, _col);
                    tmpColors = AnimationFrame.Move(_col, 0, tmpColors);
                    for (int i = 0; i < tmpColors[0].Length; i++)
                    {
                        animation.AddFrame(AnimationFrame.Move(i - tmpColors[0].Length, 0, tmpColors));
                    }
                }
                else if (playMode == 2)
                {
                    //从右往左
                    Color[][] tmpColors = AnimationFrame.AddCol(_colors, _col);
                    // For right-to-left scrolling the offset counts down from _col. For example,
                    // with _col = 16 and a padded width of 56, the frames go from 16 to -39.
                    for (int i = 0; i < tmpColors[0].Length; i++)
                    {
                        animation.AddFrame(AnimationFrame.Move(_col - i, 0, tmpColors));
                    }
                }
                else if (playMode == 3)
                {
                    //从上往下
                    Color[][] tmpColors = AnimationFrame.AddRow(_colors, _row);
                    // Vertical scrolling mirrors the horizontal cases, using rows and
                    // tmpColors.Length in place of columns and width.
                    tmpColors = AnimationFrame.Move(0, _row, tmpColors);
                    for (int i = 0; i < tmpColors.Length; i++)
                    {
                        animation.AddFrame(AnimationFrame.Move(0, i - tmpColors.Length, tmpColors));
                    }
                }
                else if (playMode == 4)
                {
                    //从下往上
                    Color[][] tmpColors = AnimationFrame.AddRow(_colors, _row);
                    for (int i = 0; i < tmpColors.Length; i++)
                    {
                        animation.AddFrame(AnimationFrame.Move(0,  _row- i, tmpColors));
                    }
                }

                return animation;
            }
            catch (Exception ex)
            {

            }
            return null;
        }

        private void txtInput_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Clearing the box still goes through UpdateColor so that the editor is blanked.
                if (txtInput.Text.Length <= 0)
                {
                    _colors = null;
                    UpdateColor();
                    return;
                }

                // The 8x28 panel keeps only A to Z and 0 to 9 after upper-casing. For example,
                // "ab-1" becomes "AB1". Assigning the filtered text raises TextChanged again, and
                // that second pass renders, so this pass returns early to avoid rendering twice.
                // The caret is moved to the end because assigning the text resets its position.
                if (_col == 28 && _row == 8)
                {
                    string str = "";
                    //只保留大写字母和数字
                    string tmpStr = txtInput.Text.ToUpper();
                    foreach (var item in tmpStr)
                    {
                        if (item >= 'A' && item <= 'Z')
                        {
                            str += item;
                        }
                        else if (item >= '0' && item <= '9')
                        {
                            str += item;
                        }
                    }
                    if (txtInput.Text != str)
                    {
                        txtInput.Text = str;
                        txtInput.SelectionStart = txtInput.Text.Length;
                        return;
                    }
                }
                UpdateColor();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Accepts only 8x28, 16x50, 16x16 and 27x27 and throws for any other size. The two wide
        /// sizes use editAnimation1 and hide the vertical scroll modes; the two square sizes use
        /// editAnimation2. The font button is hidden in both cases.
        /// </summary>
        public void SetMode(int row, int col)
        {
            if (row == 8 && col == 28 || row == 16 && col == 50)
            {
                picEdit1.Visible = true;
                picEdit2.Visible = false;
                _noweditor = editAnimation1;
                la_op3.Visible = false;
                la_op4.Visible = false;
                button4.Visible = false;

            }
            else if (row == 16 && col == 16 || row == 27 && col == 27)
            {
                picEdit2.Visible = true;
                picEdit1.Visible = false;
                _noweditor = editAnimation2;
                la_op3.Visible = true;
                la_op4.Visible = true;
                button4.Visible = false;
            }
            else
            {
                throw new Exception("非法格式");
            }

            if (row == 8 && col == 28)
            {
                // The IME is disabled for 8x28 because that panel accepts only ASCII letters and
                // digits.
                txtInput.ImeMode = ImeMode.Disable;
            }
            else
            {
                txtInput.ImeMode = ImeMode.NoControl;
            }

            // Clearing the text runs TextChanged against the newly chosen editor, so that editor
            // is blanked before the panel size is stored.
            txtInput.Text = "";
            _noweditor.Row = row;
            _noweditor.Column = col;
            FromHelp.SetEditAnimation(_noweditor, row, col);
            _col = col;
            _row = row;

            // The selection resets to la_op0 and mode 0 each time the panel changes.
            foreach (var item in labels)
            {
                if (item == la_op0)
                {
                    item.BackColor = Color.FromArgb(31, 34, 36);
                    item.Tag = true;
                }
                else
                {
                    item.BackColor = Color.Transparent;
                    item.Tag = false;
                }
            }
            playMode = 0;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                if (_nowanimation == null)
                {
                    Stop();
                }
                // The index wraps to the first frame so the preview loops until it is stopped.
                if (playIndex >= _nowanimation.FrameCount())
                {
                    playIndex = 0;
                }
                Color[][] colors = _nowanimation.GetPlayFrame(playIndex, 0);
                _noweditor.ShowColor(colors);
                playIndex++;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Acts only while the timer is running. It puts the still image back, with the same 8x28
        /// column offset that UpdateColor uses, and restores the caption that button1_Click checks.
        /// </summary>
        private void Stop()
        {
            try
            {
                if (timer1.Enabled)
                {
                    timer1.Stop();
                    if (_colors != null)
                    {
                        if (_col == 28 && _row == 8)
                        {
                            _noweditor.ShowColor(AnimationFrame.Move(2, 0, AnimationFrame.AddCol(_colors, 2)));
                        }
                        else
                        {
                            _noweditor.ShowColor(_colors);
                        }
                    }
                    button1.Text = "预览";
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Does nothing when there is no image or the preview is already playing. Otherwise it
        /// clears the previous animation's frame data, rebuilds the frames from _colors and
        /// playMode, and starts from frame 0.
        /// </summary>
        private void Start()
        {
            try
            {
                if (_colors == null)
                {
                    return;
                }
                if (timer1.Enabled)
                {
                    return;
                }

                if (_nowanimation != null)
                {
                    _nowanimation.data.Clear();
                }
                _nowanimation = GetAnimation();
                if (_nowanimation == null)
                {
                    return;
                }
                playIndex = 0;
                timer1.Start();
                button1.Text = "停止预览";
            }
            catch (Exception ex)
            {
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            using (FontDialog dialog = new FontDialog())
            {
                dialog.Font = selectFont;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The image is only re-rendered when the font name changes. The dialog's size
                    // is discarded and a style change with the same name does nothing.
                    if (selectFont.Name != dialog.Font.Name)
                    {
                        selectFont = new Font(dialog.Font.Name, 12, dialog.Font.Style);
                        UpdateColor();
                    }
                }
            }
        }

        private void button5_Click(object sender, EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                // The dialog opens with the editor's alpha and the selected RGB. The chosen RGB is
                // stored as an opaque selectColor, and its alpha goes to the editor's Alpha
                // property instead.
                Color oldColor = Color.FromArgb(_noweditor.Alpha, selectColor.R, selectColor.G, selectColor.B);
                dialog.Color = oldColor;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    if (oldColor != dialog.Color)
                    {
                        selectColor = Color.FromArgb(dialog.Color.R, dialog.Color.G, dialog.Color.B);
                        _noweditor.Alpha = dialog.Color.A;
                        UpdateColor();
                    }
                }
            }
        }

        private void la_op_Click(object sender, EventArgs e)
        {
            try
            {
                // Each sender maps to its mode. Clicks from unknown senders, or on the mode that
                // is already active, change nothing.
                int newMode = playMode;
                if (sender == la_op0)
                {
                    //停留
                    newMode = 0;
                }
                else if (sender == la_op1)
                {
                    //从左往右
                    newMode = 1;
                }
                else if (sender == la_op2)
                {
                    //从右往左
                    newMode = 2;
                }
                else if (sender == la_op3)
                {
                    //从上往下
                    newMode = 3;
                }
                else if (sender == la_op4)
                {
                    //从下往上
                    newMode = 4;
                }
                else
                {
                    return;
                }

                if (newMode == playMode)
                {
                    return;
                }
                playMode = newMode;
                // UpdateColor begins by calling Stop, so the image is rebuilt for the new mode's
                // centring; whether the preview was playing is read before that.
                bool isPlay = timer1.Enabled;
                UpdateColor();
                if (isPlay)
                {
                    Stop();
                    Start();
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // The button's role is chosen by comparing its caption with the literal that Stop
                // writes.
                if (button1.Text == "预览")
                {
                    Start();
                }
                else
                {
                    Stop();
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                // Save uses the current mode's frames and the panel's own folder from GetLocalPath
                // for both the dialog and the final path. The dialog closes with OK only when Save
                // reports success.
                AnimationFrame animation = GetAnimation();
                if (animation == null)
                {
                    return;
                }
                using (var frm = new frmSaveFile())
                {
                    frm.FilePath = AnimationFrame.GetLocalPath(_row, _col);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        string fPath = Path.Combine(AnimationFrame.GetLocalPath(_row, _col), frm.FileName);
                        if (animation.Save(fPath))
                        {
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }
    }
}
