/*
 * TextBox that draws hint text (grey unless defaultTextColor is changed) over itself whenever it
 * is empty, after the base window procedure has handled message 0xf.
 */
using System.Windows.Forms;

namespace MatrixScreen.MyControls
{
    public class MyTextBox : TextBox
    {
        /// <summary>
        /// Static, so all instances share one hint text. The first read loads it from the language
        /// INI file and caches it, and setting it changes the hint in every box.
        /// </summary>
        public static string _defaultText;
        public string defaultText
        {
            get
            {
                if (_defaultText == null)
                {
                    _defaultText = CydaTro.ReadWriteINI.ReadIniData("frmSaveFile", "myTextBox1", "请输入动画名称", Program.languagePath);
                }
                return _defaultText;
            }
            set { _defaultText = value; }
        }
        public System.Drawing.Color defaultTextColor { get; set; } = System.Drawing.Color.FromArgb(0x99, 0x99, 0x99);
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 0xf&&string.IsNullOrEmpty(this.Text))
            {
                // Draws straight onto the window handle at offset (10,0) in defaultTextColor, after
                // the base handling so the hint lands on top.
                System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(this.Handle);
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(this.defaultTextColor))
                {
                    graphics.DrawString(this.defaultText, this.Font, brush, new System.Drawing.PointF(10, 0));
                }
                graphics.Dispose();
            }
        }

    }
}
