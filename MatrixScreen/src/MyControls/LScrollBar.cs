/*
 * Draws a rounded track with a filled part and a round thumb, and turns clicks or left-button
 * drags into a float Value between 0 and MaxValue. Every appearance setter and every changed Value
 * call Invalidate, so OnPaint rebuilds the whole picture from the fields each time. OnClick and
 * OnMouseMove both pass the cursor position through MouseToValue, which assigns Value, so
 * clamping, the change check, the ValueChanger callback and the repaint all happen in one place.
 * IsEdit blocks only the mouse paths; code can still set Value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace MatrixScreen.MyControls {
    public class LScrollBar : UserControl {
        public enum OrientationScrollBar {
            /// <summary> 水平的 </summary>
            Horizontal,

            /// <summary> 垂直的 </summary>
            Vertical
        }

        /// <summary>
        /// value發生變化時觸發
        /// </summary>
        public EventHandler ValueChanger = null;

        Color _backgroundColor = Color.FromArgb(169, 175, 192);
        Color _foregroundColor = Color.FromArgb(216, 67, 88);
        Color _sliderColor = Color.FromArgb(216, 67, 88);
        OrientationScrollBar _orientation = OrientationScrollBar.Horizontal;
        private System.ComponentModel.IContainer components;

        [Category("自定义"), Description("方向")]
        public OrientationScrollBar Orientation {
            get { return _orientation; }
            set { _orientation = value; Invalidate(); }
        }
        [Category("自定义"), Description("进度条背景颜色")]
        public System.Drawing.Color LbgColor {
            get { return _backgroundColor; }
            set { _backgroundColor = value; Invalidate(); }
        }
        [Category("自定义"), Description("进度条前景颜色")]
        public System.Drawing.Color LfgColor {
            get { return _foregroundColor; }
            set { _foregroundColor = value; Invalidate(); }
        }

        [Category("自定义"), Description("滑块颜色")]
        public Color LSliderColor {
            get { return (_sliderColor); }
            set { _sliderColor = value; Invalidate(); }
        }

        /// <summary>
        /// 是否可以編輯
        /// </summary>
        public bool IsEdit { get; set; } = true;

        private float _maxValue = 100;
        /// <summary>
        /// 最大值
        /// </summary>
        [Category("自定义"), Description("最大值")]
        public float MaxValue {
            get {
                return (_maxValue);
            }
            // Stores the maximum, then passes the current value through the Value setter, which
            // clamps it to the new maximum, and repaints.
            set {
                _maxValue = value;
                Value = _value;
                Invalidate();
            }
        }
        float _value = 50;
        /// <summary>
        /// 当前值
        /// </summary>
        [Category("自定义"), Description("当前值")]
        public float Value {
            get {
                return (_value);
            }
            // Clamps to the range 0 to MaxValue before comparing, so with MaxValue 100 assigning
            // 130 stores 100 and assigning -5 stores 0; if the clamped result equals the stored
            // value, nothing is raised or repainted.
            set {
                if (value < 0) {
                    value = 0;
                }
                if (value > _maxValue) {
                    value = _maxValue;
                }
                if (_value == value) {
                    return;
                }
                _value = value;
                ValueChanger?.Invoke(this, EventArgs.Empty);
                Invalidate();
            }
        }



        public LScrollBar() {
            InitializeComponent();
            // Double buffering avoids flicker, because the full track and thumb are repainted on
            // every drag step.
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            float x1, x2, y1, y2, trackWidth;
            float w = Width;
            float h = Height;
            float length;
            // The stroke width is a third of the short side, and the line is inset by that width
            // at both ends; for a 360 by 37 horizontal bar the width is about 12.33, the track
            // runs from x 12.33 to 347.67, and its length is about 335.33.
            if (_orientation == OrientationScrollBar.Horizontal) {
                trackWidth = h / 3;
                x1 = trackWidth;
                x2 = w - trackWidth;
                y1 = h / 2;
                y2 = h / 2;
                length = w - trackWidth * 2;
            } else {
                trackWidth = w / 3;
                x1 = w / 2;
                x2 = w / 2;
                y1 = trackWidth;
                y2 = h - trackWidth;
                length = h - trackWidth * 2;
            }
            Pen pen = new Pen(_backgroundColor, trackWidth);
            pen.StartCap = LineCap.Round;
            pen.EndCap = LineCap.Round;
            e.Graphics.DrawLine(pen, x1, y1, x2, y2);
            // The filled part covers the same fraction of the track as Value does of MaxValue;
            // with 50 of 100 on the 360 by 37 bar it ends at 12.33 plus 167.67, about x 180.
            // Nothing is drawn at zero.
            if (_value > 0) {
                if (_orientation == OrientationScrollBar.Horizontal) {
                    x2 = x1 + length / _maxValue * _value;
                } else {
                    y2 = y1 + length / _maxValue * _value;
                }
                pen.Color = _foregroundColor;
                e.Graphics.DrawLine(pen, x1, y1, x2, y2);
            }
            pen.Dispose();

            RectangleF rectangle;
            float thumbSize;

            // The thumb is a circle two pixels smaller than the short side, placed along the
            // remaining length; in the same example its diameter is 35 and its travel 325, so it
            // starts at x 162.5 and its centre lands at 180, matching the end of the filled part.
            if (_orientation == OrientationScrollBar.Horizontal) {
                thumbSize = h - 2;
                length = w - thumbSize;
                x2 = (length / _maxValue) * _value;
                rectangle = new RectangleF(x2, 0, thumbSize, thumbSize);
            } else {
                thumbSize = w - 2;
                length = h - thumbSize;
                y2 = (length / _maxValue) * _value;
                rectangle = new RectangleF(0, y2, thumbSize, thumbSize);
            }
            using (SolidBrush brush = new SolidBrush(_sliderColor)) {
                e.Graphics.FillEllipse(brush, rectangle);
            }
        }

        protected override void OnClick(EventArgs e) {
            base.OnClick(e);
            if (!IsEdit) {
                return;
            }
            // Uses the global cursor position converted to client coordinates, because Click
            // carries no location.
            MouseToValue(PointToClient(Control.MousePosition));

        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            if (!IsEdit) {
                return;
            }
            // Dragging changes the value only while the left button is held.
            if (e.Button == MouseButtons.Left) {
                MouseToValue(PointToClient(Control.MousePosition));
            }

        }

        /// <summary>
        /// Maps a client point to a value over the painted travel of the thumb's centre, so the
        /// thumb lands under the cursor; on a 360 by 37 bar the thumb size is 35, so x 180 gives
        /// (180 minus 17.5) times 100 over 325, which is 50, and x 10 gives a negative result that
        /// the Value setter clamps to 0. The vertical branch uses the thumb size as its low cut-off
        /// instead of 0. An exception thrown by a ValueChanger handler is passed on to the caller.
        /// </summary>
        void MouseToValue(Point point) {
            float position;
            int thumbSize;
            if (_orientation == OrientationScrollBar.Horizontal) {
                thumbSize = Height - 2;
                position = point.X;
                if (position <= 0) {
                    Value = 0;
                } else {
                    if (position >= Width) {
                        Value = _maxValue;
                    } else {
                        position -= thumbSize / 2f;
                        Value = (_maxValue / (Width - thumbSize)) * position;
                    }
                }
            } else {
                thumbSize = Width - 2;
                position = point.Y;
                if (position <= thumbSize) {
                    Value = 0;
                } else {
                    if (position >= Height - thumbSize) {
                        Value = _maxValue;
                    } else {
                        position -= thumbSize;
                        Value = (_maxValue / (Height - thumbSize * 2)) * position;
                    }
                }
            }
        }



        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // LScrollBar
            // 
            this.Name = "LScrollBar";
            this.Size = new System.Drawing.Size(360, 37);
            this.ResumeLayout(false);

        }

        #endregion
    }


}
