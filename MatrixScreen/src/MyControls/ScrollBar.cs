/*
 * Scroll bar for a document longer than its page: a track and a slider drawn as thick lines (round
 * ends when L_IsRound), in the manner of LScrollBar. The slider's length is the page's share of the
 * document, at least L_SliderMiniSize. Dragging it, Next() and Prev() move L_ShowPosition within
 * 0 to L_DocSize - L_PageSize and raise LScrolled; setting L_ShowPosition only moves the slider.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MatrixScreen.MyControls
{
    public enum OrientationScrollBar
    {
        /// <summary> 水平的 </summary>
        Horizontal,

        /// <summary> 垂直的 </summary>
        Vertical
    }

    public class ScrollBar : UserControl
    {
        /// <summary>
        /// 滚动时触发
        /// </summary>
        public event EventHandler<LScrollEventArgs> LScrolled;

        OrientationScrollBar _orientation = OrientationScrollBar.Vertical;
        Color _barColor = Color.FromArgb(26, 26, 26);
        Color _sliderColor = Color.FromArgb(64, 64, 64);
        Color _sliderMouseInColor = Color.FromArgb(80, 80, 80);
        int _barSize = 10;
        bool _isRound = true;
        float _sliderMiniSize = 20;
        float _docSize = 1;
        float _pageSize = 1;
        float _showPosition = 0;
        float _scrollInterval = 10;
        bool _mouseIn = false;
        /// <summary>
        /// Distance from the slider's start to the pressed point while dragging, else -1.
        /// </summary>
        float _dragOffset = -1;

        public ScrollBar()
        {
            DoubleBuffered = true;
        }

        public OrientationScrollBar L_Orientation { get { return _orientation; } set { _orientation = value; Invalidate(); } }
        public Color L_BarColor { get { return _barColor; } set { _barColor = value; Invalidate(); } }
        public Color L_SliderColor { get { return _sliderColor; } set { _sliderColor = value; Invalidate(); } }
        public Color L_SliderMouseInColor { get { return _sliderMouseInColor; } set { _sliderMouseInColor = value; Invalidate(); } }
        public int L_BarSize { get { return _barSize; } set { _barSize = value; Invalidate(); } }
        public bool L_IsRound { get { return _isRound; } set { _isRound = value; Invalidate(); } }
        public float L_SliderMiniSize { get { return _sliderMiniSize; } set { _sliderMiniSize = value; Invalidate(); } }
        public float L_DocSize { get { return _docSize; } set { _docSize = value; Invalidate(); } }
        public float L_PageSize { get { return _pageSize; } set { _pageSize = value; Invalidate(); } }
        /// <summary>
        /// The setter does not clamp or raise LScrolled; SliderPosition clamps the value when it
        /// reads it, so an out-of-range value draws the slider at an end of the track.
        /// </summary>
        public float L_ShowPosition { get { return _showPosition; } set { _showPosition = value; Invalidate(); } }
        /// <summary>
        /// 每次 Next/Prev 滚动的距离
        /// </summary>
        public float L_ScrollInterval { get { return _scrollInterval; } set { _scrollInterval = value; } }

        /// <summary>
        /// Pixel length of the track along the scrolling direction: Height when vertical, Width
        /// when horizontal.
        /// </summary>
        float Length
        {
            get { return _orientation == OrientationScrollBar.Vertical ? Height : Width; }
        }
        float SliderSize
        {
            get
            {
                // When the whole document fits in one page (the default 1 and 1 included), the
                // slider fills the track.
                if (_docSize <= _pageSize)
                {
                    return Length;
                }
                // For example, Length 200, page 50 and document 500 give 20. A document of 2000
                // gives 5, which is raised to the minimum of 20. The outer Math.Min keeps the
                // slider from outgrowing a track shorter than the minimum.
                return Math.Min(Length, Math.Max(_sliderMiniSize, Length * _pageSize / _docSize));
            }
        }
        float SliderPosition
        {
            get
            {
                float max = _docSize - _pageSize;
                // Maps the clamped show position onto the free track. For example, Length 200,
                // slider 20, document 500 and page 50 give max 450, and a show position of 225
                // gives 180 × 225 / 450 = 90.
                return max <= 0 ? 0 : (Length - SliderSize) * Math.Max(0, Math.Min(_showPosition, max)) / max;
            }
        }

        public void Next()
        {
            ScrollTo(_showPosition + _scrollInterval);
        }
        public void Prev()
        {
            ScrollTo(_showPosition - _scrollInterval);
        }

        void ScrollTo(float position)
        {
            // When the document is shorter than the page, the upper bound is negative and Math.Max
            // turns it into 0.
            position = Math.Max(0, Math.Min(position, _docSize - _pageSize));
            // Scrolling past an end clamps to the current position, so no repaint or event
            // follows.
            if (position == _showPosition)
            {
                return;
            }
            _showPosition = position;
            Invalidate();
            // The event is passed the slider position in pixels and the new show position in
            // document units.
            LScrolled?.Invoke(this, new LScrollEventArgs(SliderPosition, _showPosition));
        }

        void MoveSlider(float sliderPosition)
        {
            // When the slider fills the track, room is 0 and the slider cannot be moved. This also
            // keeps the division below from running with 0.
            float room = Length - SliderSize;
            if (room > 0)
            {
                // The inverse of SliderPosition. For example, room 180 with the slider at 90 and a
                // scroll range of 450 gives 225.
                ScrollTo(sliderPosition / room * (_docSize - _pageSize));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            float start = SliderPosition;
            using (Pen pen = new Pen(_barColor, _barSize))
            {
                if (_isRound)
                {
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                }
                DrawBar(e.Graphics, pen, 0, Length);
                // The same pen is reused, so the slider keeps the track's width and end caps.
                pen.Color = _mouseIn ? _sliderMouseInColor : _sliderColor;
                DrawBar(e.Graphics, pen, start, start + SliderSize);
            }
        }

        void DrawBar(Graphics g, Pen pen, float from, float to)
        {
            // Round ends stick out half the bar size, so the line is inset by that much.
            float inset = _isRound ? _barSize / 2f : 0;
            if (_orientation == OrientationScrollBar.Vertical)
            {
                // The line runs down the middle of the control's width.
                g.DrawLine(pen, Width / 2f, from + inset, Width / 2f, to - inset);
            }
            else
            {
                g.DrawLine(pen, from + inset, Height / 2f, to - inset, Height / 2f);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // p is the press position along the scrolling direction.
            float p = _orientation == OrientationScrollBar.Vertical ? e.Y : e.X;
            // A press beside the slider first centres the slider there.
            if (p < SliderPosition || p > SliderPosition + SliderSize)
            {
                // The move is clamped, so the slider may stop short of being centred on p.
                MoveSlider(p - SliderSize / 2);
            }
            // Measured after the move, so dragging keeps the slider at the same distance from the
            // cursor. For example, a press at 199 on a 200-pixel track with a 20-pixel slider
            // clamps the slider to 180, which gives an offset of 19.
            _dragOffset = p - SliderPosition;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Dragging continues only while the left button is held after a press in this control.
            if (e.Button == MouseButtons.Left && _dragOffset >= 0)
            {
                MoveSlider((_orientation == OrientationScrollBar.Vertical ? e.Y : e.X) - _dragOffset);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Ends the drag, so later moves with the button held do nothing until the next press.
            _dragOffset = -1;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Repaints so the slider switches to the hover colour.
            _mouseIn = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseIn = false;
            Invalidate();
        }
    }
}
