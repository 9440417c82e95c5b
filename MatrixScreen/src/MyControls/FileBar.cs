/*
 * Draws one fixed-size row of a file list: the file name without extension, plus rename and delete
 * icons that appear only while the row is selected. Hover and selection change the background
 * colour, and label events are forwarded so the whole row reacts. Deleting is left to the owner
 * through DeleteClick. Renaming is handled here: the label is swapped for a text box, and Enter
 * moves the file on disk and updates matching animation products. The row and column given at
 * construction are compared with device dimensions during that update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CydaTro;

namespace MatrixScreen.MyControls
{
    /// <summary>
    /// 自定义文件列表行
    /// </summary>
    public class FileBar : UserControl
    {   /// <summary>
        /// 按键区域点击
        /// </summary>
        public EventHandler DeleteClick;
        /// <summary>
        /// Background colours for the hover, selected and resting states; the resting colour
        /// matches the designer's BackColor.
        /// </summary>
        private Color _colorMouseEnter = Color.FromArgb(62, 66, 69);
        private Color _colorSelect = Color.FromArgb(50, 50, 50);
        private Color _colorMouseLeave = Color.FromArgb(26, 26, 26);
        /// <summary>
        /// Gives an icon label press feedback: it takes the given colour while the mouse button is
        /// down and turns transparent again on release.
        /// </summary>
        private static void SetButton(Label ctl, Color downColor)
        {
            ctl.MouseDown += (sender, e) =>
            {
                ctl.BackColor = downColor;
            };
            ctl.MouseUp += (sender, e) =>
            {
                try { ctl.BackColor = Color.Transparent; }
                catch { }
            };
        }
        /// <summary>
        /// 检查图片名字是否合法
        /// </summary>
        public static int IndexOfInvalidChar(string filename)
        {
            // Returns the index of the first character not allowed in a file name, or -1 if there
            // is none; "a:b" gives 1. A null name throws NullReferenceException.
            return filename.IndexOfAny(System.IO.Path.GetInvalidFileNameChars());
        }

        /// <summary>
        /// 鼠标位于控件上面时颜色
        /// </summary>
        public Color ColorMouseEnter
        {
            get { return _colorMouseEnter; }
            set { _colorMouseEnter = value; }
        }

        /// <summary>
        /// 控件选择时颜色
        /// </summary>
        public Color ColorSelect
        {
            get { return _colorSelect; }
            set { _colorSelect = value; }
        }
        /// <summary>
        /// 鼠标离开控件时颜色
        /// </summary>
        public Color ColorMouseLeave
        {
            get { return _colorMouseLeave; }
            // Also applied to BackColor at once, since this is the colour the row shows at rest.
            set { _colorMouseLeave = base.BackColor = value; }
        }
        private string _filePath = "";
        /// <summary>
        /// 控件关联的文件名称
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Bindable(true)]
        public override string Text
        {
            // The text lives in label1, so the row's Text is the displayed file name, not the
            // path.
            get { return label1.Text; }
            set { label1.Text = value; }
        }
        /// <summary>
        /// 控件关联的文件对齐方式
        /// </summary>
        public ContentAlignment TextAlign
        {
            get { return label1.TextAlign; }
            set { label1.TextAlign = value; }
        }

        /// <summary>
        /// 文件是否处于选择状态
        /// </summary>
        public bool IsSelect
        {
            get
            {
                return _select;
            }
            set
            {
                // Selecting shows the icons; deselecting also closes any open rename box without
                // applying it.
                la_rename.Visible = value;
                la_delete.Visible = value;
                _select = value;
                if (value)
                {
                    BackColor = _colorSelect;
                }
                else
                {
                    BackColor = _colorMouseLeave;
                    textBox1.Visible = false;
                    label1.Visible = true;
                }
            }
        }
        /// <summary>
        /// 文件绝对路径
        /// </summary>
        public string FilePath { get => _filePath; set => _filePath = value; }
        /// <summary>
        /// 读取文件，参数：文件的绝对路径
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool LoadFile(string path)
        {
            try
            {
                // The path is stored before the name is derived, so it stays set even when the
                // call returns false; "C:\anim\wave.gif" shows as "wave".
                _filePath = path;
                Text = Path.GetFileNameWithoutExtension(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private bool _select;
        /// <summary>
        /// _row and _col are compared with the device size when a rename updates products.
        /// </summary>
        private int _row;
        private int _col;
        public FileBar(int row,int col)
        {
            InitializeComponent();
            _row = row;
            _col = col;
            la_rename.Visible = false;
            la_delete.Visible = false;
            // label1 covers most of the row, so its hover and click events are passed to the row's
            // own handlers. This keeps the hover colours and Click/DoubleClick working over the
            // label.
            label1.MouseEnter += (sender, e) => { OnMouseEnter(e); };
            label1.MouseLeave += (sender, e) => { OnMouseLeave(e); };
            label1.Click += (sender, e) => { base.OnClick(e); };
            label1.DoubleClick += (sender, e) => { base.OnDoubleClick(e); };
            la_delete.MouseEnter += (sender, e) => { OnMouseEnter(e); };
            la_delete.MouseLeave += (sender, e) => { OnMouseLeave(e); };
            // The row only reports the click; the deletion itself belongs to the subscriber.
            la_delete.Click += (sender, e) =>
            {
                DeleteClick?.Invoke(this, e);
            };
            la_rename.MouseEnter += (sender, e) => { OnMouseEnter(e); };
            la_rename.MouseLeave += (sender, e) => { OnMouseLeave(e); };
            SetButton(la_rename, Color.FromArgb(31, 34, 36));
            SetButton(la_delete, Color.FromArgb(31, 34, 36));

            textBox1.Visible = false;
            // Leaving the box cancels the rename and restores the label.
            textBox1.LostFocus += (sender, e) =>
            {
                textBox1.Visible = false;
                label1.Visible = true;
            };
            textBox1.KeyPress += (sender, key) =>
            {
                if (key.KeyChar == (char)Keys.Enter)
                {
                    // Enter with an unchanged name just closes the editor.
                    if (textBox1.Text == Text)
                    {//没改名
                        textBox1.Visible = false;
                        label1.Visible = true;
                        return;
                    }
                    // A pasted name with characters a file name can't hold keeps the editor open
                    // with its text selected, as an existing name does.
                    if (IndexOfInvalidChar(textBox1.Text) >= 0)
                    {//名称不合法
                        textBox1.Focus();
                        textBox1.SelectAll();
                        return;
                    }
                    //重命名逻辑
                    string newFileName = Path.Combine(Path.GetDirectoryName(_filePath), textBox1.Text + Path.GetExtension(_filePath));
                    // The new path keeps the folder and extension: "D:\a\wave.gif" renamed to
                    // "sea" becomes "D:\a\sea.gif". If that file already exists, the editor stays
                    // open with its text selected.
                    if (System.IO.File.Exists(newFileName))
                    {//路径已存在
                        textBox1.Focus();
                        textBox1.SelectAll();
                        return;
                    }
                    // The old name is kept so that products still pointing at it can be found
                    // after Text changes.
                    string oldName = Text;
                    try
                    {
                        System.IO.File.Move(_filePath, newFileName);
                    }
                    catch (Exception)
                    {//文件被占用等，改名失败
                        textBox1.Focus();
                        textBox1.SelectAll();
                        return;
                    }
                    _filePath = newFileName;
                    Text = textBox1.Text;
                    textBox1.Visible = false;
                    label1.Visible = true;
                    //更改产品名称
                    ProductInfo[] infos = ProductInfo.GetAllProduct();
                    List<ProductInfo> changeList = new List<ProductInfo>();
                    foreach (var item in infos)
                    {
                        // Only products of animation type 1 that name the old file and whose
                        // device state reports true are considered.
                        if (item.AnimationType == 1 && item.AnimationName == oldName && DeviceHelp.Instance.GetDeviceState(item.No))
                        {//动画
                            if (DeviceHelp.Instance.GetDeviceWidth(item.No) != _col || DeviceHelp.Instance.GetDeviceHeight(item.No) != _row)
                            {//尺寸不一样就略过
                                continue;
                            }
                            item.AnimationName = Text;
                            changeList.Add(item);
                        }
                    }
                }
                else if (key.KeyChar == (char)Keys.Back)
                {
                    // Backspace (character 8) is let through before the filter below.
                    return;
                }
                else
                {
                    //去除非法文件符号
                    foreach (char item in System.IO.Path.GetInvalidFileNameChars())
                    {
                        if (key.KeyChar == item)
                        {//不允许输入非法符号
                            // Marking the key handled drops the character, so invalid name
                            // characters can't be typed.
                            key.Handled = true;
                            return;
                        }
                    }
                }
            };
        }
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Size is pinned to 220 by 28 whatever is requested; position still comes from the
            // caller.
            base.SetBoundsCore(x, y, 220, 28, specified);
        }
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            label1.Font = Font;
        }
        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            label1.ForeColor = ForeColor;
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            BackColor = ColorMouseEnter;
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving restores the selected or resting colour according to _select.
            if (_select)
                BackColor = ColorSelect;
            else
                BackColor = ColorMouseLeave;
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The label starts at x 30 and leaves 110 pixels on the right for the icons. At width
            // 220 it spans 30 to 140, just before the rename icon at 142.
            label1.Location = new Point(30, 0);
            label1.Height = ClientSize.Height;
            label1.Width = ClientSize.Width - 30 - 30 - 50;
        }

        /// <summary>
        /// 重命名
        /// </summary>
        private void la_rename_Click(object sender, EventArgs e)
        {
            textBox1.Visible = true;
            textBox1.ForeColor = this.ForeColor;
            textBox1.BackColor = BackColor;
            // The edit box is laid over the label and centred vertically; with a 28-pixel label at
            // top 0 and a 14-pixel box, its top is 7.
            textBox1.Location=new Point(label1.Left,label1.Top+ (label1.Height - textBox1.Height) / 2);
            textBox1.Width = label1.Width;
            // The box opens with the current name selected, so typing replaces it.
            textBox1.Text = Text;
            textBox1.SelectAll();
            label1.Visible = false;
            textBox1.Focus();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label la_rename;
        private System.Windows.Forms.Label la_delete;
        private System.Windows.Forms.TextBox textBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.la_delete = new System.Windows.Forms.Label();
            this.la_rename = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(30, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 28);
            this.label1.TabIndex = 0;
            this.label1.Text = "文件名称";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(19, 4);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 14);
            this.textBox1.TabIndex = 2;
            // 
            // la_delete
            // 
            this.la_delete.Image = global::MatrixScreen.Properties.Resources.la_delete;
            this.la_delete.Location = new System.Drawing.Point(172, 3);
            this.la_delete.Name = "la_delete";
            this.la_delete.Size = new System.Drawing.Size(24, 24);
            this.la_delete.TabIndex = 1;
            // 
            // la_rename
            // 
            this.la_rename.Image = global::MatrixScreen.Properties.Resources.la_rename;
            this.la_rename.Location = new System.Drawing.Point(142, 3);
            this.la_rename.Name = "la_rename";
            this.la_rename.Size = new System.Drawing.Size(24, 24);
            this.la_rename.TabIndex = 1;
            this.la_rename.Click += new System.EventHandler(this.la_rename_Click);
            // 
            // FileBar
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(26)))), ((int)(((byte)(26)))));
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.la_delete);
            this.Controls.Add(this.la_rename);
            this.Controls.Add(this.label1);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "FileBar";
            this.Size = new System.Drawing.Size(220, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
