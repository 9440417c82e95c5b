/*
 * Owner-drawn radio button that paints one of two resource images as a square icon at the left,
 * centred vertically, with optional text beside it. Clicking sets Checked to true, and nothing
 * here clears it on a click.
 */
using MatrixScreen.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace MatrixScreen.MyControls
{
    public class MyRadioButton : UserControl
    {
        /// <summary>
        /// Raised by every set of Checked, including sets that leave the value unchanged.
        /// </summary>
        public event EventHandler CheckedChanged;
        [Description("是否选中")]
        [Category("自定义")]
        public bool Checked
        {
            get { return _checked; }
            set
            {
                // The setter always repaints and raises CheckedChanged, even when the new value
                // equals the old one.
                _checked = value;
                Refresh();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        [Description("显示文字")]
        [Category("自定义")]
        public string tText
        {
            get { return txt; }
            set
            {
                txt = value;
                Refresh();
            }
        }
        [Description("图标高度")]
        [Category("自定义")]
        public int IcoHeight
        {
            get { return icoHeight; }
            set
            {
                icoHeight = value;
                Refresh();
            }
        }

        /// <summary>
        /// Gap in pixels between the icon and the text.
        /// </summary>
        private int _textGap = 5;
        private string txt = "";
        private StringFormat contentAlignment;
        private bool _checked;
        private int icoHeight;
        private IContainer components;
        public MyRadioButton()
        {
            InitializeComponent();
            DoubleBuffered = true;
            contentAlignment = new StringFormat();
            contentAlignment.Alignment = StringAlignment.Near;
            contentAlignment.LineAlignment = StringAlignment.Center;
            _checked = false;
            // Set through the property, so the constructor ends with a repaint.
            IcoHeight = 20;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Any exception during painting is swallowed, so a failure partway leaves whatever had
            // already been drawn.
            try
            {
                Bitmap bitmap = null;
                if (_checked)
                {
                    bitmap = Resources.RadioButton1;
                }
                else
                {
                    bitmap = Resources.RadioButton0;
                }
                // Centres the icon vertically: a Height of 32 and an IcoHeight of 20 give y 6. The
                // whole bitmap is scaled into an IcoHeight square.
                int y = (Height - icoHeight) / 2;
                e.Graphics.DrawImage(bitmap, new Rectangle(0, y, icoHeight, icoHeight), new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
                //绘制文字
                if (!string.IsNullOrEmpty(tText))
                {
                    // The text area starts IcoHeight plus the gap from the left. At the default
                    // width of 100 and IcoHeight 20 it spans x 25 to 100, left-aligned and centred
                    // vertically.
                    using (SolidBrush brush = new SolidBrush(this.ForeColor))
                    {
                        e.Graphics.DrawString(tText, Font, brush,
                         new RectangleF(icoHeight + _textGap, 0, this.Width - icoHeight - _textGap, this.Height), contentAlignment);
                    }
                }

            }
            catch { }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            PointToClient(Control.MousePosition);
            // Only an unchecked button changes on a click; clicking a checked one raises no event.
            if (Checked == false)
            {
                Checked = true;
                Refresh();
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Passes the enabled state on to every child control.
            foreach (Control item in Controls)
            {
                item.Enabled = Enabled;
            }
        }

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
            this.SuspendLayout();
            // 
            // MyRadioButton
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "MyRadioButton";
            this.Size = new Size(100, 32);
            this.ResumeLayout(false);
        }
    }
}
