/*
 * Shows an animation's frames as a grid of numbered thumbnails, keeps them in step with an
 * AnimationFrame model, and reports which frame is selected. Setting Animation renders every frame
 * into a PicData cell; AddData, Remove and Color_Changed first change the model and then the
 * matching cell, so a model index and a cell index refer to the same frame. Each cell stores its
 * own pixel rectangle, computed by GetPoint when the cell is added or shifted, and OnPaint just
 * draws the cells it finds there. The selection lives in _nowIndex and is reported through
 * SelectClick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MIVEVOHelpLib;

namespace MatrixScreen.MyControls
{
    public class AnimationPic : UserControl
    {

        /// <summary>
        /// One grid cell: its placement in control coordinates plus the thumbnail drawn inside it.
        /// picRect and txtRect are offsets within the cell, with the picture on top and the number
        /// label below it.
        /// </summary>
        private class PicData
        {
            /// <summary>
            /// Shared by every cell: the fill colour, the two frame images (_sidePic1 marks the
            /// selected cell, _sidePic0 the others) and the inset kept between the frame image and
            /// the thumbnail.
            /// </summary>
            private static Brush _brush = new SolidBrush(Color.FromArgb(62, 66, 69));
            private static Bitmap _sidePic0 = Properties.Resources.bg_animationgroup0;
            private static Bitmap _sidePic1 = Properties.Resources.bg_animationgroup1;
            private static int _borderSize = 6;
            public Rectangle rectangle;
            public Bitmap bitmap;
            public Rectangle picRect = new Rectangle(0, 0, 128, 72);
            public Rectangle txtRect = new Rectangle(0, 72, 128, 20);

            public PicData(Bitmap bmp, Rectangle rect)
            {
                this.rectangle = rect;
                this.bitmap = bmp;
            }
            public PicData()
            {
            }
            /// <summary>
            /// Hit-tests only the picture area, shifted by the cell origin, so clicks on the number
            /// label do not select the frame.
            /// </summary>
            public bool Contains(Point p)
            {
                try
                {
                    Rectangle rect = new Rectangle(picRect.X + rectangle.X, picRect.Y + rectangle.Y, picRect.Width, picRect.Height);
                    if (rect.Contains(p))
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            public bool Contains(PointF p)
            {
                try
                {
                    if (new RectangleF(picRect.X + rectangle.X, picRect.Y + rectangle.Y, picRect.Width, picRect.Height).Contains(p))
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            /// <summary>
            /// Paints the fill, the frame image and the scaled thumbnail, then the label. moveX and
            /// moveY shift the whole cell, which lets a cell be drawn away from its stored
            /// rectangle.
            /// </summary>
            public void DrawPicture(Graphics g, string txt, Font font, Brush brush, StringFormat format, bool isSide, float moveX = 0, float moveY = 0)
            {
                try
                {
                    RectangleF rect = rectangle;
                    rect.X += moveX;
                    rect.Y += moveY;
                    float x = rect.X + picRect.X;
                    float y = rect.Y + picRect.Y;
                    RectangleF picArea = new RectangleF(x, y, picRect.Width, picRect.Height);
                    g.FillRectangle(_brush, picArea);
                    if (isSide)
                    {
                        g.DrawImage(_sidePic1, picArea, new RectangleF(0, 0, _sidePic1.Width, _sidePic1.Height), GraphicsUnit.Pixel);
                    }
                    else
                    {
                        g.DrawImage(_sidePic0, picArea, new RectangleF(0, 0, _sidePic0.Width, _sidePic0.Height), GraphicsUnit.Pixel);
                    }
                    if (bitmap != null)
                    {
                        // Thumbnail box is the picture area less the border: 122 x 66.
                        float sizeW = picRect.Width - _borderSize;
                        float sizeH = picRect.Height - _borderSize;
                        float w, h;
                        if (picRect.Width > sizeW || picRect.Height > sizeH)
                        {
                            // Scales by the larger of the two ratios so the bitmap fits while
                            // keeping its aspect ratio. Example: a 512 x 256 bitmap gives ratios
                            // 4.20 and 3.88, so it is divided by 4.20 and becomes 122 x 61.
                            w = bitmap.Width / sizeW;
                            h = bitmap.Height / sizeH;
                            float denominator;
                            if (w > h)
                            {
                                denominator = w;
                            }
                            else
                            {
                                denominator = h;
                            }
                            w = bitmap.Width / denominator;
                            h = bitmap.Height / denominator;
                        }
                        else
                        {
                            w = sizeW;
                            h = sizeH;
                        }
                        // Centres the thumbnail inside the inset. _borderSize / 2 is integer
                        // division, giving 3. For the 122 x 61 example, x gets 3 + 0 and y gets 3
                        // + 2.5.
                        x = rect.X + _borderSize / 2 + (sizeW - w) / 2;
                        y = rect.Y + _borderSize / 2 + (sizeH - h) / 2;
                        picArea = new RectangleF(x, y, w, h);
                        g.DrawImage(bitmap, picArea, new RectangleF(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
                    }
                    x = rect.X + txtRect.X;
                    y = rect.Y + txtRect.Y;
                    g.DrawString(txt, font, brush, new RectangleF(x, y, txtRect.Width, txtRect.Height), format);
                }
                catch
                {

                }
            }

        }

        /// <summary>
        /// Receives the selected index and the control that raised it.
        /// </summary>
        public delegate void EventSelect(int index, AnimationPic ctl);

        /// <summary>
        /// Raised by the SelectIndex setter, by clicks in OnMouseDown and after every removal in
        /// Remove.
        /// </summary>
        public EventSelect SelectClick;

        public int SelectIndex
        {
            get
            {
                return _nowIndex;
            }
            // Ignores out-of-range values and the current index. A change repaints the strip and
            // raises SelectClick.
            set
            {
                if (value >= 0 && value < listPic.Count && value != _nowIndex)
                {
                    _nowIndex = value;
                    this.Invalidate();
                    SelectClick?.Invoke(_nowIndex, this);
                }
            }
        }

        public int Count
        {
            get { return listPic.Count; }
        }

        private List<PicData> listPic = new List<PicData>();


        /// <summary>
        /// Cell size, also used as the step between rows. Cells keep the rectangle they were given
        /// when they were placed, so this setter and the other layout setters below only repaint.
        /// New values affect only cells positioned after the change.
        /// </summary>
        private Size productSzie = new Size(128, 120);
        public Size ProductSzie
        {
            get { return productSzie; }
            set
            {
                productSzie = value;
                this.Invalidate();
            }
        }


        private int _colCount = 5;
        public int ColCount
        {
            get { return _colCount; }
            set
            {
                _colCount = value;
                this.Invalidate();
            }
        }



        private int _leftSize = 28;
        public int LeftSize
        {
            get { return _leftSize; }
            set
            {
                _leftSize = value;
                this.Invalidate();
            }
        }

        private int _topSize = 60;
        public int TopSize
        {
            get { return _topSize; }
            set
            {
                _topSize = value;
                this.Invalidate();
            }
        }

        private int _intervalDistance = 22;
        public int IntervalDistance
        {
            get { return _intervalDistance; }
            set
            {
                _intervalDistance = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// -1 means no frame is selected. Every index-based path checks bounds against listPic.
        /// </summary>
        private int _nowIndex = -1;
        /// <summary>
        /// Colours passed to GetFrameImage whenever a thumbnail is rendered. Changing them affects
        /// only thumbnails rendered afterwards.
        /// </summary>
        public Color AniLineColor = Color.FromArgb(255, 255, 255);
        public Color AniBackColor = Color.FromArgb(255, 255, 255);

        private AnimationFrame _animation;
        public AnimationFrame Animation
        {
            get
            {
                return _animation;
            }
            // Replacing the model discards all cells and renders one thumbnail per frame.
            // Selection is set to frame 0 directly, so SelectClick is not raised here.
            set
            {
                _animation = value;
                this.RemoveAll();
                if (_animation != null)
                {
                    var frameImages = new Bitmap[_animation.FrameCount()];
                    for (int i = 0; i < _animation.FrameCount(); i++)
                    {
                        frameImages[i] = _animation.GetFrameImage(i, AniLineColor, AniBackColor, 4f);
                    }
                    this.AddData(frameImages);
                    if (_animation.FrameCount() > 0)
                    {
                        _nowIndex = 0;
                    }
                }
                this.Invalidate();
            }
        }

        private bool _mousedown;
        private Point _downpoint;
        /// <summary>
        /// Top-left corner of a cell in row-major order. With the defaults (5 columns, 128 x 120
        /// cells, gap 22, margins 28 and 60), index 7 is column 2 and row 1, giving (2*150+28,
        /// 120+60) = (328, 180). The gap applies only between columns.
        /// </summary>
        public Point GetPoint(int index)
        {
            return new Point((index % _colCount) * (productSzie.Width + _intervalDistance) + _leftSize, (index / _colCount) * productSzie.Height + _topSize);
        }
        /// <summary>
        /// Rows are rounded up, and the top margin is counted again below the last row. Seven cells
        /// need two rows: 60*2 + 2*120 = 360.
        /// </summary>
        public int GetHeight()
        {
            int rows = (listPic.Count / _colCount);
            if (listPic.Count % _colCount != 0)
            {
                rows++;
            }
            return _topSize * 2 + rows * productSzie.Height;
        }
        public AnimationPic()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
        }
        private StringFormat format = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        /// <summary>
        /// Enforces a minimum size of 780 x 262 on every bounds change, including the Height
        /// assignments in AddData, Remove and RemoveAll.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (height < 262)
            {
                height = 262;
            }
            if (width < 780)
            {
                width = 780;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }
        /// <summary>
        /// With _mousedown set, the selected cell is drawn last so it sits on top, offset by how
        /// far the pointer has moved from _downpoint. Otherwise every cell is drawn at its own
        /// rectangle. The label brush uses ForeColor.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                using (Brush br = new SolidBrush(this.ForeColor))
                if (!_mousedown)
                {
                    for (int i = 0; i < listPic.Count; i++)
                    {
                        if (i == _nowIndex)
                        {
                            listPic[i].DrawPicture(e.Graphics, (i + 1).ToString(), this.Font, br, format, true);
                        }
                        else
                        {
                            listPic[i].DrawPicture(e.Graphics, (i + 1).ToString(), this.Font, br, format, false);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < listPic.Count; i++)
                    {
                        if (i != _nowIndex)
                        {
                            listPic[i].DrawPicture(e.Graphics, (i + 1).ToString(), this.Font, br, format, false);
                        }
                    }
                    var cursor = this.PointToClient(Control.MousePosition);
                    var moveX = cursor.X - _downpoint.X;
                    var moveY = cursor.Y - _downpoint.Y;
                    listPic[_nowIndex].DrawPicture(e.Graphics, (_nowIndex + 1).ToString(), this.Font, br, format, true, moveX, moveY);
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// While the left button is held and a frame is selected, each move repaints so the offset
        /// cell in OnPaint follows the pointer.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                base.OnMouseMove(e);
                if (e.Button == MouseButtons.Left)
                {
                    if (_nowIndex >= 0)
                    {
                        this.Invalidate();
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Selects the frame whose picture area holds the pointer and raises SelectClick even if
        /// that frame was already selected. No repaint happens here; the highlight shows after
        /// OnMouseUp invalidates.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                base.OnMouseDown(e);
                _mousedown = false;
                _downpoint = this.PointToClient(Control.MousePosition);
                for (int i = 0; i < listPic.Count; i++)
                {
                    if (listPic[i].Contains(_downpoint))
                    {
                        if (_nowIndex != i)
                        {
                            _nowIndex = i;
                        }
                        _mousedown = true;
                        SelectClick?.Invoke(_nowIndex, this);
                        break;
                    }
                }
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Repaints on release, so the selected cell returns to its stored rectangle.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _mousedown = false;
            this.Invalidate();
        }


        /// <summary>
        /// Replaces only the displayed thumbnail; the AnimationFrame model is not touched.
        /// </summary>
        public void SetBitmap(int index, Bitmap bmp)
        {
            try
            {
                if (index >= 0 && index < listPic.Count)
                {
                    listPic[index].bitmap = bmp;
                    this.Invalidate();
                }


            }
            catch (Exception)
            {


            }
        }
        /// <summary>
        /// Inserts a frame into the model first, empty when colors is null, then renders that frame
        /// and inserts its thumbnail at the same index so the strip matches the model. _animation
        /// must already be set.
        /// </summary>
        public void AddData(Color[][] colors, int index = -1)
        {
            try
            {
                if (colors == null)
                {
                    _animation.InsertFrame(index);
                }
                else
                {
                    _animation.InsertFrame(index, colors);
                }
                AddData(_animation.GetFrameImage(index, AniLineColor, AniBackColor, 4f), index);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// An index outside 0..Count-1 appends the cell. Otherwise the cell is inserted and every
        /// later cell is moved to its new grid slot.
        /// </summary>
        private void AddData(Bitmap bitmap, int index = -1)
        {
            try
            {
                PicData cell = null;
                if (index < 0 || index >= listPic.Count)
                {
                    index = listPic.Count;
                    cell = new PicData(bitmap, new Rectangle(GetPoint(index), productSzie));
                    listPic.Add(cell);
                }
                else
                {
                    cell = new PicData(bitmap, new Rectangle(new Point(0, 0), productSzie));
                    listPic.Insert(index, cell);
                    for (int i = index; i < listPic.Count; i++)
                    {
                        listPic[i].rectangle = new Rectangle(GetPoint(i), productSzie);
                    }
                    // Keeps the same frame selected after an insert before it. With selection 3,
                    // inserting at 2 moves the selection to 4.
                    if (_nowIndex >= index && _nowIndex >= 0)
                    {
                        _nowIndex++;
                    }
                }
                // The control only grows here. Shrinking happens in Remove.
                var gridHeight = GetHeight();
                if (this.Height < gridHeight)
                {
                    this.Height = gridHeight;
                }
                this.Invalidate();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Bulk append used by the Animation setter. Each cell is laid out at the next free slot,
        /// and selection is left unchanged.
        /// </summary>
        private void AddData(Bitmap[] bitmaps)
        {
            try
            {
                PicData cell = null;
                int index = listPic.Count;
                foreach (Bitmap bmp in bitmaps)
                {
                    cell = new PicData(bmp, new Rectangle(GetPoint(index), productSzie));
                    listPic.Add(cell);
                    index++;
                }
                var gridHeight = GetHeight();
                if (this.Height < gridHeight)
                {
                    this.Height = gridHeight;
                }
                this.Invalidate();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// At least one frame always remains: with one or no cells the call returns without change.
        /// The frame is removed from the model and the strip, and the cells after it move back one
        /// slot.
        /// </summary>
        public void Remove(int index)
        {
            try
            {
                if (listPic.Count <= 1)
                {
                    return;
                }
                if (index >= 0 && index < listPic.Count)
                {
                    _animation.Remove(index);
                    listPic.RemoveAt(index);
                    for (int i = index; i < listPic.Count; i++)
                    {
                        listPic[i].rectangle = new Rectangle(GetPoint(i), productSzie);
                    }
                    // If the last frame was selected, the selection moves to the new last frame.
                    // With 4 frames and frame 3 selected, removing 3 leaves the selection at 2.
                    // Otherwise the index now points at the frame that followed.
                    if (_nowIndex >= listPic.Count)
                    {
                        _nowIndex--;
                    }
                    var gridHeight = GetHeight();
                    // Height follows the grid exactly, so it can shrink, but not below the minimum
                    // in SetBoundsCore.
                    if (this.Height != gridHeight)
                    {
                        this.Height = gridHeight;
                    }
                    this.Invalidate();
                    SelectClick?.Invoke(_nowIndex, this);

                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Clears only the cells; the model and _nowIndex are left as they are. Height 0 is raised
        /// to 262 by SetBoundsCore.
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                if (listPic.Count > 0)
                {
                    listPic.Clear();
                    this.Height = 0;
                    this.Invalidate();
                }
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// The grids and color arguments are not used. The whole grid is read from ctl into the
        /// selected frame, and only that thumbnail is re-rendered.
        /// </summary>
        public void Color_Changed(EditAnimation.GridDataInfo[] grids, Color[] color, EditAnimation ctl)
        {
            try
            {

                if (_animation == null)
                {
                    return;
                }
                if (_nowIndex < 0)
                {
                    return;
                }
                _animation.SetFrame(_nowIndex, ctl.ReadData());
                listPic[_nowIndex].bitmap = _animation.GetFrameImage(_nowIndex, AniLineColor, AniBackColor, 4f);
                this.Invalidate();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Returns null when the lookup throws, for example when no animation is set.
        /// </summary>
        public Color[][] GetFrame(int index)
        {
            try
            {
                return _animation.GetFrame(index);
            }
            catch (Exception)
            {

                return null;
            }
        }
        /// <summary>
        /// Disposes designer components when disposing is true, then lets the base class release
        /// the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private IContainer components = null;


        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所必需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AnimationPic
            // 
            this.Font = new System.Drawing.Font("思源黑体", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "AnimationPic";
            this.ResumeLayout(false);
        }

        #endregion

    }

}
