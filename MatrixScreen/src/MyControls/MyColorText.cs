/*
 * Wraps a borderless TextBox in a fixed 40 by 20 box that accepts only decimal digits and keeps
 * the number between MinValue and MaxValue, 0 to 255 by default. Keystrokes are filtered first,
 * then the TextChanged handler strips any remaining non-digits, clamps the number and rewrites the
 * text when needed before raising this control's own TextChanged. Changing either bound re-clamps
 * the current text, and leaving an empty box fills in MinValue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MatrixScreen.MyControls {
    public class MyColorText : UserControl {

        private int _minValue = 0 ;
        private int _maxValue = 255;
        private System.ComponentModel.IContainer components;
        private TextBox textBox1;

        /// <summary>
        /// Raised when the digit text settles within range, and also by the bound setters when they
        /// clamp the text.
        /// </summary>
        public new event EventHandler TextChanged;
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("显示在控件上的文本")]
        public new string Text {
            get => textBox1.Text;
            set => textBox1.Text = value;
        }

        [Browsable(false)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Image BackgroundImage {
            get => base.BackgroundImage;
            set => base.BackgroundImage = value;
        }

        public int MaxValue {
            get => _maxValue;
            // Stores the new bound first, then lowers the shown number if it now exceeds the
            // bound; lowering MaxValue to 100 while 200 is shown rewrites the text to 100.
            set {
                try {
                    _maxValue = value;
                    int current = GetTextIntger(textBox1);
                    if (current > _maxValue) {
                        current = _maxValue;
                        this.Text = current.ToString();
                        TextChanged?.Invoke(this, EventArgs.Empty);
                    }
                } catch { }
            }
        }

        public int MinValue {
            get => _minValue;
            set {
                try {
                    _minValue = value;
                    int current = GetTextIntger(textBox1);
                    if (current < _minValue) {
                        current = _minValue;
                        this.Text = current.ToString();
                        TextChanged?.Invoke(this, EventArgs.Empty);
                    }
                } catch { }
            }
        }

        public MyColorText() {
            InitializeComponent();
            this.BackgroundImage = Properties.Resources.bg_colorValue;
            this.Size = new System.Drawing.Size(40, 20);
            textBox1.TextAlign = HorizontalAlignment.Center;

            textBox1.Location = new Point(3, 3);
            textBox1.BorderStyle = BorderStyle.None;
            this.BackColor = textBox1.BackColor = Color.FromArgb(62, 66, 69);
            textBox1.ForeColor = Color.White;

            // The initial text is set before the handlers are attached, so it raises no change
            // event.
            textBox1.Text = "0";
            textBox1.TextChanged += txtNumeric_TextChanged;
            textBox1.KeyPress += TxtNumeric_KeyPress;
            textBox1.LostFocus += txtNumeric_LostFocus;

        }

        protected override void OnFontChanged(EventArgs e) {
            base.OnFontChanged(e);
            textBox1.Font = this.Font;
        }
        protected override void OnForeColorChanged(EventArgs e) {
            base.OnForeColorChanged(e);
            textBox1.ForeColor = this.ForeColor;
        }

        /// <summary>
        /// Ignores the requested size and keeps the box at 40 by 20, whatever the designer or
        /// layout asks for.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
            width = 40;
            height = 20;
            base.SetBoundsCore(x, y, width, height, specified);
        }
        private void TxtNumeric_KeyPress(object sender, KeyPressEventArgs e) {
            // Control characters such as backspace pass through; a 0 typed when the text is
            // exactly 0 is dropped, so no leading zeros build up there.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) {
                e.Handled = true;
            } else if (e.KeyChar == '0' && textBox1.TextLength == 1 && textBox1.Text == "0") {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Empty text, and text that int.TryParse rejects, reads as MinValue; ASCII digits too
        /// large for int read as int.MaxValue, so they clamp to MaxValue.
        /// </summary>
        private int GetTextIntger(TextBox textBox) {
            int number;
            if (textBox.TextLength == 0) {
                number = _minValue;
            } else {
                if (!int.TryParse(textBox.Text, out number)) {
                    number = textBox.Text.All(c => c >= '0' && c <= '9') ? int.MaxValue : _minValue;
                }
            }
            return number;

        }
        private void txtNumeric_TextChanged(object sender, EventArgs e) {
            TextBox box = sender as TextBox;
            // Pasted text such as 1a2 becomes 12 here; that rewrite re-enters this handler, whose
            // nested pass raises the event.
            string digits = new string(box.Text.Where(c => char.IsDigit(c)).ToArray());
            if (digits != box.Text) {
                box.Text = digits;
                box.SelectionStart = box.Text.Length;
                return;
            }
            int number = GetTextIntger(box);
            if (number < _minValue) {
                number = _minValue;
            } else if (number > _maxValue) {
                number = _maxValue;
            }
            // When clamping changed the number, rewriting the text re-enters this handler and that
            // nested pass raises the event; with MaxValue 255, typing 300 becomes 255.
            if (number != GetTextIntger(box)) {
                box.Text = number.ToString();
                // Keeps the caret at the end after the text was rewritten.
                box.SelectionStart = box.Text.Length;
                return;
            }
            TextChanged?.Invoke(this, e);
        }

        private void txtNumeric_LostFocus(object sender, EventArgs e) {
            try {
                if (textBox1.TextLength == 0) {
                    textBox1.Text = this.MinValue.ToString();
                }
            } catch { }
        }


        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.999999F);
            this.textBox1.Location = new System.Drawing.Point(66, 81);
            this.textBox1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(36, 21);
            this.textBox1.TabIndex = 1;
            // 
            // MyColorText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.999999F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MyColorText";
            this.Size = new System.Drawing.Size(175, 188);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
