/*
 * Lays a transparent label over a ComboBox, so the label shows the caption while the combo box
 * supplies the item list and dropdown. Text from the combo box flows into Text, which stores it on
 * the label with two leading spaces as padding and raises TextChanged; clicking the label opens
 * the list. SetBoundsCore keeps the label covering the whole client area and the combo box pinned
 * to the bottom edge at full width. Selection changes are passed on through SelectedIndexChanged
 * only when the selected item differs from the last one reported.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using MatrixScreen.Class;

namespace MatrixScreen.MyControls {
    public class MyCombox : UserControl {

        /// <summary>
        /// Called from comboBox1_SelectedIndexChanged with this control as the sender.
        /// </summary>
        public new EventHandler SelectedIndexChanged;
        /// <summary>
        /// The last item reported through SelectedIndexChanged, compared by reference to skip
        /// repeats.
        /// </summary>
        object _lastSelectItem;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox comboBox1;
        private Label label1;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DroppedDown {
            get => comboBox1.DroppedDown;
            set => comboBox1.DroppedDown = value;
        }



        [Browsable(true)]
        [DefaultValue(106)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public int DropDownHeight {
            get => comboBox1.DropDownHeight;
            set => comboBox1.DropDownHeight = value;
        }

        public int DropDownWidth {
            get => comboBox1.DropDownWidth;
            set => comboBox1.DropDownWidth = value;
        }


        [DefaultValue(ComboBoxStyle.DropDown)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public ComboBoxStyle DropDownStyle {
            get => comboBox1.DropDownStyle;
            set => comboBox1.DropDownStyle = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Localizable(true)]
        [MergableProperty(false)]
        public ComboBox.ObjectCollection Items => comboBox1.Items;

        public Color ComBoxBackColor {
            get => comboBox1.BackColor;
            set => comboBox1.BackColor = value;
        }
        public Color ComBoxForeColor {
            get => comboBox1.ForeColor;
            set => comboBox1.ForeColor = value;
        }


        public object SelectedItem {
            get => comboBox1.SelectedItem;
            set => comboBox1.SelectedItem = value;
        }
        public int SelectedIndex {
            get => comboBox1.SelectedIndex;
            set => comboBox1.SelectedIndex = value;
        }

        [Browsable(true)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public new event EventHandler TextChanged;

        //文本对齐方式
        [Browsable(true)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public virtual ContentAlignment TextAlign {
            get => label1.TextAlign;
            set => label1.TextAlign = value;
        }

        [Browsable(true)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public override string Text {
            // The setter adds two leading spaces, so assigning Red stores "  Red" on the label and
            // the getter returns Red; label text of two characters or fewer is returned whole.
            get {
                return label1.Text.Length > 2 ? label1.Text.Substring(2) : label1.Text;
            }
            // Raises TextChanged with null event args.
            set { label1.Text = "  " + value; TextChanged?.Invoke(this, null); }
        }
        protected override void OnFontChanged(EventArgs e) {
            base.OnFontChanged(e);
            label1.Font = this.Font;
            comboBox1.Font = this.Font;
        }
        protected override void OnForeColorChanged(EventArgs e) {
            base.OnForeColorChanged(e);
            label1.ForeColor = this.ForeColor;
        }


        /// <summary>
        /// 下拉
        /// </summary>
        public MyCombox() {
            InitializeComponent();
            // Brought to the front so the label covers the combo box and receives the clicks that
            // open the list.
            label1.BringToFront();
            label1.Location = new Point(0, 0);
            label1.Size = this.ClientSize;
            comboBox1.Left = 0;
            label1.BackColor = Color.Transparent;
            // Keeps the caption in step with the combo box text, through both edits and
            // selections.
            comboBox1.TextChanged += (object sender, EventArgs e) => {
                this.Text = comboBox1.Text;
            };
            FromHelp.SetControlBackImage(label1, Properties.Resources.动画选择1, Properties.Resources.动画选择0);
            label1.Click += (object sender, EventArgs e) => {
                this.DroppedDown = true;
            };
            // Clears the designer content so the list starts empty for callers to fill through
            // Items.
            comboBox1.Items.Clear();

        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
            base.SetBoundsCore(x, y, width, height, specified);
            // After the base bounds change, the combo box is moved so its bottom meets the
            // control's bottom edge; for example, a 212-pixel-high client area puts a
            // 25-pixel-high combo box at top 187.
            comboBox1.Top = this.ClientSize.Height - comboBox1.Height;
            comboBox1.Width = this.ClientSize.Width;
            label1.Size = this.ClientSize;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                // Compares by reference, so choosing the same object again, even at another index
                // that holds that same reference, raises nothing; exceptions from handlers are
                // swallowed.
                if (_lastSelectItem == comboBox1.SelectedItem) {
                    return;
                }
                _lastSelectItem = comboBox1.SelectedItem;
                this.SelectedIndexChanged?.Invoke(this, e);
            } catch (Exception) { }
        }

        #region 组件设计器生成的代码
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(34, 84);
            this.comboBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(140, 25);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(61, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(117, 33);
            this.label1.TabIndex = 1;
            this.label1.Text = "111";
            // 
            // MyCombox
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Font = new System.Drawing.Font("思源黑体", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MyCombox";
            this.Size = new System.Drawing.Size(223, 212);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
