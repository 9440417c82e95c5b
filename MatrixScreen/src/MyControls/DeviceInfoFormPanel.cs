/*
 * Overlays the host with a panel that holds a frmDeviceInfo form embedded as a child control,
 * centred over a background bitmap stretched to fill the panel. ShowForm variants make the panel
 * visible, optionally swapping the picture or loading products into the form first. A click on the
 * panel itself hides it.
 */
using MatrixScreen.Class;
using System;
using System.Drawing;
using System.Windows.Forms;
using CydaTro;

namespace MatrixScreen.MyControls
{
    public partial class DeviceInfoFormPanel : Panel
    {
        public DeviceInfoFormPanel()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            frm = new From.frmDeviceInfo();
            // TopLevel must be false before the form can be added to Controls. Centring uses the
            // designer size: 500 × 400 with a 300 × 200 form gives (100, 100). OnResize repeats
            // it.
            frm.TopLevel = false;
            this.Controls.Add(frm);
            frm.Location = new Point((this.ClientSize.Width - frm.Width) / 2, (this.ClientSize.Height - frm.Height) / 2);
            frm.Show();
        }
        private From.frmDeviceInfo frm;
        private Bitmap _bgImage;
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // Without a picture, an opaque black bitmap of the current size is created once and
            // then reused.
            if (_bgImage == null)
            {
                _bgImage = new Bitmap(this.Width, this.Height);
                using (Graphics g = Graphics.FromImage(_bgImage))
                {
                    g.Clear(Color.FromArgb(255, 0, 0, 0));
                    g.Save();
                }
            }
            pe.Graphics.DrawImage(_bgImage, new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height),
                new Rectangle(0, 0, _bgImage.Width, _bgImage.Height),
                GraphicsUnit.Pixel);
        }
        public void ShowForm()
        {
            // Does nothing until the panel has a parent.
            if (this.Parent == null) { return; }
            this.Visible = true;
        }
        public void ShowForm(Bitmap bmp)
        {
            if (this.Parent == null) { return; }
            this._bgImage = bmp;
            this.Visible = true;
            this.Invalidate();
        }
        public void ShowForm(ProductInfo[] products)
        {
            try
            {
                frm.SetProductInfos(products);
                this.ShowForm();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            this.Visible = false;
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            try
            {
                if (frm != null)
                {
                    frm.Location = new Point((this.ClientSize.Width - frm.Width) / 2, (this.ClientSize.Height - frm.Height) / 2);
                }
            }
            catch
            {

            }
        }
    }
}
