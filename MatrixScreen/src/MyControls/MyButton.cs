/*
 * Shows a label styled as a button whose clipping region is rebuilt on every paint, either rounded
 * through FromHelp.SetWindowR or as the plain client rectangle. Hovering lightens the background
 * by blending it 20 percent toward white, and the original color is held in m_cacheColor until the
 * mouse leaves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MatrixScreen.Class;

namespace MatrixScreen.MyControls {
    public class MyButton : Label {
        private System.ComponentModel.IContainer components;
        [Description("是否圆角"), Category("自定义")]
        public virtual bool IsRoundCorner {
            get => _isRoundCorner;
            // Refresh repaints at once, so the region switches between rounded and square
            // immediately.
            set {
                _isRoundCorner = value;
                this.Refresh();
            }
        }

        private int _roundRadius = 10;
        [Description("圆角半径"), Category("自定义")]
        public virtual int RoundRadius {
            get => _roundRadius;
            // The radius is kept at least 1.
            set {
                if (value < 1) {
                    value = 1;
                }
                _roundRadius = value;
                this.Refresh();
            }
        }

        private bool _isRoundCorner = true;

        private Color m_cacheColor = Color.Empty;
        /// <summary>
        /// 控件
        /// </summary>
        public MyButton() {
            // 这个调用是 Windows Form 设计器所必需的。
            InitializeComponent();
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.AutoSize = false;
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (!Visible) {
                return;
            }

            // The region is set on every paint, so the square branch also replaces an earlier
            // rounded region once IsRoundCorner is turned off.
            if (_isRoundCorner) {
                FromHelp.SetWindowR(this, _roundRadius);
            } else {
                GraphicsPath gp = new GraphicsPath();
                gp.AddRectangle(this.ClientRectangle);
                gp.CloseFigure();
                Region oldRegion = this.Region;
                this.Region = new Region(gp);
                oldRegion?.Dispose();
                gp.Dispose();
            }
        }


        /// <summary>
        /// A negative value scales each channel down by 1 plus value, so -0.25 on red 200 gives
        /// 150; a positive value blends toward 255, so 0.2 on red 100 gives 155 times 0.2 plus 100,
        /// which is 131. Results are clamped to 0 to 255, and a fully transparent alpha becomes 50
        /// so the changed color shows.
        /// </summary>
        Color ChangeColor(Color color, float value) {
            float r = color.R;
            float g = color.G;
            float b = color.B;
            float a = color.A;

            if (value < 0) {
                value = 1 + value;
                r = r * value;
                g = g * value;
                b = b * value;
            } else {
                r = (((255 - r) * value) + r);
                g = (((255 - g) * value) + g);
                b = (((255 - b) * value) + b);
            }
            if (a == 0) {
                a = 50;
            }
            if (r < 0) {
                r = 0;
            }
            if (r > 255) {
                r = 255;
            }
            if (g < 0) {
                g = 0;
            }
            if (g > 255) {
                g = 255;
            }
            if (b < 0) {
                b = 0;
            }
            if (b > 255) {
                b = 255;
            }
            return Color.FromArgb((int)a, (int)r, (int)g, (int)b);

        }

        protected override void OnMouseLeave(EventArgs e) {
            // Restores only if a color was cached on enter, then clears the cache so a second
            // leave does nothing.
            if (m_cacheColor != Color.Empty) {
                this.BackColor = m_cacheColor;
                m_cacheColor = Color.Empty;
            }
            base.OnMouseLeave(e);
        }
        protected override void OnMouseEnter(EventArgs e) {
            // Caches the current color before lightening it, so leave can put back the exact
            // original.
            if (this.BackColor != Color.Empty) {
                m_cacheColor = this.BackColor;
                this.BackColor = ChangeColor(this.BackColor, .2f);
            }
            base.OnMouseEnter(e);
        }

        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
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
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Exposed to the designer so it shows and saves the image; the constructor stretches it
        /// over the control.
        /// </summary>
        [Browsable(true)] // 最终显示在界面上
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public override System.Drawing.Image BackgroundImage {
            get => base.BackgroundImage;
            set => base.BackgroundImage = value;
        }

        //背景的显示方式
        [Browsable(true)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public override System.Windows.Forms.ImageLayout BackgroundImageLayout {
            get => base.BackgroundImageLayout;
            set => base.BackgroundImageLayout = value;
        }

        #endregion
    }
}
