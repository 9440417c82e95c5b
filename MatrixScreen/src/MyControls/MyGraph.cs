/*
 * Draws an editable curve of points over a stretched background image and lets the user drag those
 * points with the left mouse button. Points are kept in client pixels inside a work rectangle, and
 * SetPoint and GetPoint convert between those pixels and values from 0 to MaxX and 0 to MaxY, with
 * Y growing upward. Mouse down picks the point under the cursor, mouse move clamps that point
 * between its neighbours and stores it, and mouse up releases it. Every stored change repaints the
 * control and calls ValueChanger with the point index. Resizing rescales the work rectangle and
 * all points together.
 */
using MatrixScreen.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace MatrixScreen.MyControls
{
    public class MyGraph : UserControl
    {
        public delegate void EventValueChanger(MyGraph sender, int index);

        /// <summary>
        /// A plain delegate field rather than an event, so assigning with = replaces any handler
        /// already set. It is invoked only when a drag or SetPoint actually moves a point, never
        /// when the position is unchanged.
        /// </summary>
        public EventValueChanger ValueChanger;

        /// <summary>
        /// When false, mouse down and mouse move return at once so the curve cannot be dragged;
        /// SetPoint still moves points.
        /// </summary>
        public bool IsEdit { get; set; } = true;

        /// <summary>
        /// 源矩形
        /// </summary>
        private RectangleF _sourceRect = new RectangleF(0, 0, 321, 259);
        private static RectangleF _sourceWorkRect = new RectangleF(32, 24, 262, 200);

        /// <summary>
        /// Ratio of the new size to the previous size, recomputed on each resize and applied once
        /// to the work rectangle and to every point.
        /// </summary>
        private float scalX = 1;
        private float scalY = 1;
        private float _maxX = 100;
        private float _maxY = 100;
        /// <summary>
        /// Plotting area in current client pixels; it starts at the design-size values and OnResize
        /// scales it in place.
        /// </summary>
        private RectangleF nowWorkRect = new RectangleF(32, 24, 262, 200);
        /// <summary>
        /// Used three ways: as the drawn circle radius, as the grab distance on mouse down, and as
        /// the minimum gap kept between neighbouring points while dragging.
        /// </summary>
        public float radius = 6;
        public Color roundColor = Color.FromArgb(216, 67, 88);
        public Color lineColor = Color.FromArgb(232, 232, 232);

        /// <summary>
        /// Points in client pixels, ordered left to right; dragging keeps each point right of and
        /// above its predecessor.
        /// </summary>
        private List<PointF> myPoints = new List<PointF>();

        /// <summary>
        /// 当前按下的点
        /// </summary>
        private PointF downPoint;

        /// <summary>
        /// 按下的点所在的位置
        /// </summary>
        private int downPointIndex = -1;

        private IContainer components;
        private Label label1;
        private Label label2;

        /// <summary>
        /// Changing the range only repaints, and stored pixel positions stay put, so GetPoint
        /// values scale with it: a point that reads 50 at MaxX 100 reads 100 at MaxX 200.
        /// </summary>
        public float MaxX
        {
            get { return _maxX; }
            set
            {
                if (_maxX == value)
                    return;

                _maxX = value;
                Invalidate();
            }
        }
        public float MaxY
        {
            get { return _maxY; }
            set
            {
                if (_maxY == value)
                    return;

                _maxY = value;
                Invalidate();
            }
        }

        private static Bitmap bgBmp = Resources.调节曲线;

        public MyGraph()
        {
            InitializeComponent();
            Loadlanguage();

            // Starts with two points: the bottom-left corner of the work rectangle (value 0,0) and
            // its top-right corner (value MaxX,MaxY).
            myPoints.Add(new PointF(nowWorkRect.X, nowWorkRect.Y + nowWorkRect.Height));
            myPoints.Add(new PointF(nowWorkRect.X + nowWorkRect.Width, nowWorkRect.Y));
            DoubleBuffered = true;
            BackColor = Color.Transparent;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A zero size would scale everything to zero and the next resize would divide by it,
            // so the last real size and the points are kept until the control has a size again.
            if (Width == 0 || Height == 0)
                return;

            // _sourceRect holds the previous size. Growing from 321x259 to 642x518 gives a scale
            // of 2, which moves the work rectangle X from 32 to 64 and its width from 262 to 524.
            scalX = Width * 1F / _sourceRect.Width;
            scalY = Height * 1F / _sourceRect.Height;
            nowWorkRect.X = nowWorkRect.X * scalX;
            nowWorkRect.Y = nowWorkRect.Y * scalY;
            nowWorkRect.Width = nowWorkRect.Width * scalX;
            nowWorkRect.Height = nowWorkRect.Height * scalY;
            for (int i = 0; i < myPoints.Count; i++)
            {
                myPoints[i] = new PointF(myPoints[i].X * scalX, myPoints[i].Y * scalY);
            }
            // Records the current size so the next resize scales relative to it rather than to the
            // design size.
            _sourceRect = new RectangleF(new PointF(0, 0), new SizeF(Width, Height));

            // Keeps label2 pinned to the bottom-right corner at any size.
            label2.Location = new Point(Width - label2.Width, Height - label2.Height);
        }

        /// <summary>
        /// 两点间的距离
        /// </summary>
        /// <param name="p0"></param>
        /// <param name="p1"></param>
        /// <returns></returns>
        private static double Distance(PointF p0, PointF p1)
        {
            // Euclidean distance; OnMouseDown compares it with radius to decide whether a point
            // was hit.
            return Math.Sqrt(Math.Abs(p0.X - p1.X) * Math.Abs(p0.X - p1.X) + Math.Abs(p0.Y - p1.Y) * Math.Abs(p0.Y - p1.Y));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!IsEdit)
                return;
            if (e.Button == MouseButtons.Left)
            {
                PointF point = PointToClient(MousePosition);
                // The hit area is the work rectangle enlarged by radius/2 on each side, so points
                // sitting on its edge can still be grabbed.
                RectangleF hitRect = new RectangleF(nowWorkRect.X - radius / 2, nowWorkRect.Y - radius / 2, nowWorkRect.Width + radius, nowWorkRect.Height + radius);
                if (!hitRect.Contains(point))
                {
                    return;
                }
                //按下状态
                for (int i = 0; i < myPoints.Count; i++)
                {
                    // The first point within radius pixels wins. If no point is that close,
                    // downPointIndex is reset to -1 and later moves do nothing.
                    if (Distance(point, myPoints[i]) <= radius)
                    {
                        downPoint = myPoints[i];
                        downPointIndex = i;
                        return;
                    }
                }
                downPointIndex = -1;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!IsEdit)
                return;
            if (e.Button == MouseButtons.Left && downPointIndex >= 0)
            {
                PointF point = PointToClient(MousePosition);
                RectangleF hitRect = new RectangleF(nowWorkRect.X - radius / 2, nowWorkRect.Y - radius / 2, nowWorkRect.Width + radius, nowWorkRect.Height + radius);
                // Moves outside the enlarged work rectangle are ignored rather than clamped, so
                // the point stays at its last accepted position.
                if (!hitRect.Contains(point))
                {
                    return;
                }

                float minX = nowWorkRect.X;
                float maxX = minX + nowWorkRect.Width;
                float minY = nowWorkRect.Y;
                float maxY = minY + nowWorkRect.Height;
                // Neighbours narrow the limits. With the previous point at (100,150) and radius 6,
                // X may not go below 106 and Y may not exceed 144, which keeps the point at least
                // radius pixels right of and above it; the next point bounds it from the other
                // side.
                int neighbour = downPointIndex - 1;
                if (neighbour >= 0)
                {
                    minX = myPoints[neighbour].X + radius;
                    maxY = myPoints[neighbour].Y - radius;
                }
                neighbour = downPointIndex + 1;
                if (neighbour < myPoints.Count)
                {
                    maxX = myPoints[neighbour].X - radius;
                    minY = myPoints[neighbour].Y + radius;
                }
                if (point.X < minX)
                {
                    point.X = minX;
                }
                if (point.X > maxX)
                {
                    point.X = maxX;
                }
                if (point.Y < minY)
                {
                    point.Y = minY;
                }
                if (point.Y > maxY)
                {
                    point.Y = maxY;
                }
                // Only a real change is stored, repainted and reported, so holding the mouse still
                // raises no events.
                if (myPoints[downPointIndex].X != point.X || myPoints[downPointIndex].Y != point.Y)
                {
                    myPoints[downPointIndex] = point;
                    Invalidate();

                    ValueChanger?.Invoke(this, downPointIndex);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any button release ends the drag.
            downPointIndex = -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (myPoints == null || myPoints.Count < 1)
            {
                return;
            }

            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

            //绘制线
            Pen pen = new Pen(lineColor, 2);
            // Lines are drawn first and circles after them, so the circles cover the line ends.
            for (int i = 1; i < myPoints.Count; i++)
            {
                e.Graphics.DrawLine(pen, myPoints[i - 1], myPoints[i]);
            }
            pen.Dispose();

            //绘制圆
            Brush brush = new SolidBrush(roundColor);
            for (int i = 0; i < myPoints.Count; i++)
            {
                e.Graphics.FillEllipse(brush, new RectangleF(myPoints[i].X - radius, myPoints[i].Y - radius, radius * 2, radius * 2));
            }
            brush.Dispose();
        }

        /// <summary>
        /// 设置某个点的位置
        /// </summary>
        /// <param name="index"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void SetPoint(int index, float x, float y)
        {
            // Throws a plain Exception for any index outside the list.
            if (index < 0 || index >= myPoints.Count)
                throw new Exception("数组越界");

            // Values are clamped only to 0..MaxX and 0..MaxY; the neighbour spacing enforced while
            // dragging is not applied here.
            if (x < 0)
            {
                x = 0;
            }
            if (x > MaxX)
            {
                x = MaxX;
            }
            if (y < 0)
            {
                y = 0;
            }
            if (y > MaxY)
            {
                y = MaxY;
            }
            // Converts a value to pixels with Y inverted. With the work rectangle (32,24,262,200)
            // and a range of 100, x 50 gives 50/100*262+32 = 163 and y 25 gives (1-0.25)*200+24 =
            // 174.
            x = x / MaxX * nowWorkRect.Width + nowWorkRect.X;
            y = (1 - (y / MaxY)) * nowWorkRect.Height + nowWorkRect.Y;

            if (x == myPoints[index].X)
            {
                if (y == myPoints[index].Y)
                {
                    return;
                }
            }

            // Like a drag, this raises ValueChanger, so handlers also run for changes made from
            // code.
            myPoints[index] = new PointF(x, y);
            Invalidate();
            ValueChanger?.Invoke(this, index);
        }

        /// <summary>
        /// 当前某个点的位置
        /// </summary>
        public void GetPoint(int index, out float x, out float y)
        {
            if (index < 0 || index >= myPoints.Count)
                throw new Exception("数组越界");

            // Inverse of SetPoint, computed with the current MaxX and MaxY: pixel (163,174) gives
            // x (163-32)/262*100 = 50 and y (1-150/200)*100 = 25.
            x = (myPoints[index].X - nowWorkRect.X) / nowWorkRect.Width * MaxX;
            y = (1 - ((myPoints[index].Y - nowWorkRect.Y) / nowWorkRect.Height)) * MaxY;
        }

        private void MyGraph_Load(object sender, EventArgs e)
        {
            this.BackgroundImage = Resources.调节曲线1;
        }
        /// <summary>
        /// Replaces the label texts from the language INI file, using a section named after the
        /// runtime type and the keys label1 and label2, with the designer text as the fallback. It
        /// must run after InitializeComponent has created the labels.
        /// </summary>
        public void Loadlanguage()
        {
            string path = Program.languagePath;
            this.label1.Text = CydaTro.ReadWriteINI.ReadIniData(this.GetType().Name, "label1", this.label1.Text, path);
            this.label2.Text = CydaTro.ReadWriteINI.ReadIniData(this.GetType().Name, "label2", this.label2.Text, path);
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
            this.label1 = new Label();
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = Color.Transparent;
            this.label1.ForeColor = Color.FromArgb(225, 225, 225);
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(140, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "转速(%)";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.BackColor = Color.Transparent;
            this.label2.ForeColor = Color.FromArgb(225, 225, 225);
            this.label2.Location = new Point(163, 242);
            this.label2.Name = "label2";
            this.label2.Size = new Size(156, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "温度(C°)";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // MyGraph
            // 
            this.BackColor = Color.Black;
            this.BackgroundImage = Resources.调节曲线1;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.DoubleBuffered = true;
            this.Font = new Font("思源黑体", 8.999999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Name = "MyGraph";
            this.Size = new Size(321, 259);
            this.Load += new EventHandler(this.MyGraph_Load);
            this.ResumeLayout(false);
        }
    }
}
