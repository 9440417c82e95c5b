/*
 * Draws a fixed-size tile that previews one product, or up to four products of a group in a
 * two-by-two grid, with the name below and page dots when there are more than four. SetProducts
 * and its overloads bind the array that OnPaint, ShowName, GetProductGroup and SetAngle all read,
 * and every change calls Invalidate so the tile repaints. Mode resizes the tile around its centre,
 * and SetBoundsCore pins the size to _nowSize so nothing else can resize it. Double-clicking the
 * name band opens an inline text box that writes each keystroke back through ShowName.
 * Right-clicking opens a rotation menu whose choice is applied to every bound product and sent to
 * the hardware through SetAngle.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;

using MatrixScreen.Class;
using System.Diagnostics.Contracts;
using Newtonsoft.Json.Linq;
using MIVEVOHelpLib;
using Newtonsoft.Json;
using CydaTro;

namespace MatrixScreen.MyControls
{
    public class MyDevice : UserControl
    {
        #region 静态数据
        /// <summary>
        /// 原始大小
        /// </summary>
        protected readonly Size _sourceSize = new Size(200, 154);

        /// <summary>
        /// 最大缩放率
        /// </summary>
        protected readonly float _maxScal = 1.1f;

        /// <summary>
        /// 最小缩放率
        /// </summary>
        protected readonly float _minScal = 0.8f;


        /// <summary>
        /// 当前大小
        /// </summary>
        private Size _nowSize = new Size(200, 154);

        /// <summary>
        /// 图片边框
        /// </summary>
        protected readonly RectangleF _sourceGroup = new RectangleF(0, 0, 200, 130);

        /// <summary>
        /// 产品图片区域
        /// </summary>
        protected readonly RectangleF _sourcePic = new RectangleF(16, 10, 168, 107);

        /// <summary>
        /// 文字大小
        /// </summary>
        protected readonly RectangleF _sourceTxt = new RectangleF(25, 133, 150, 18);

        /// <summary>
        /// 背景图片1
        /// </summary>
        protected readonly Bitmap _backgroundImage1 = Properties.Resources.bg_产品图片1;

        /// <summary>
        /// 背景图片2
        /// </summary>
        protected readonly Bitmap _backgroundImage0 = Properties.Resources.bg_产品图片0;

        /// <summary>
        /// 点
        /// </summary>
        protected readonly Bitmap _backPoint0 = Properties.Resources.bg_dian0;
        /// <summary>
        /// 点
        /// </summary>
        protected readonly Bitmap _backPoint1 = Properties.Resources.bg_dian1;

        /// <summary>
        /// 居中对齐
        /// </summary>
        protected readonly StringFormat stringFormat = new StringFormat()
        {
            Alignment = StringAlignment.Center,
            LineAlignment = StringAlignment.Center
        };

        /// <summary>
        /// 展示模式
        /// </summary>
        public enum ShowMode
        {
            /// <summary>
            /// Design size; only this mode draws the frame by selection state and the name band.
            /// </summary>
            None = 0,
            /// <summary>
            /// 80 percent of the design size.
            /// </summary>
            Min = 1,
            /// <summary>
            /// 110 percent of the design size.
            /// </summary>
            Max = 2,
        }

        #endregion

        #region 绑定数据
        /// <summary>
        /// Products bound to the tile: one element means a single product, more than one means a
        /// group whose name comes from the first element's Group. Null until one of the Set methods
        /// is called.
        /// </summary>
        private ProductInfo[] _products;

        /// <summary>
        /// 选择状态
        /// </summary>
        private bool _selectState;

        /// <summary>
        /// 控制显示模式
        /// </summary>
        private ShowMode _mode;

        /// <summary>
        /// Rotation menu, built once in InitcontextMenu and shown on right-click.
        /// </summary>
        private ContextMenuStrip contextMenu;

        /// <summary>
        /// The same items as the menu, walked by the click handler and by OnClick to set the check
        /// marks radio-style.
        /// </summary>
        private List<ToolStripMenuItem> toolList;

        /// <summary>
        /// 显示模式
        /// </summary>
        public ShowMode Mode
        {
            get { return _mode; }
            set
            {
                // Setting the current mode again returns early, so the location is never shifted
                // twice.
                if (_mode == value)
                {
                    return;
                }

                float x, y;
                // Every mode moves the location by half the size being left minus half the new
                // size, so the centre stays put and any chain of modes ends where it began:
                // coming back from Max (220 by 169) moves the location by +10 and +7, undoing the
                // -10 and -7 applied on entering Max.
                if (value == ShowMode.None)
                {
                    x = Location.X + _nowSize.Width / 2 - _sourceSize.Width / 2;
                    y = Location.Y + _nowSize.Height / 2 - _sourceSize.Height / 2;
                    this._nowSize.Width = _sourceSize.Width;
                    this._nowSize.Height = _sourceSize.Height;
                    // Size goes through SetBoundsCore, which reads _nowSize, so the size fields
                    // are set first.
                    Size = this._nowSize;
                    Location = new Point((int)x, (int)y);
                }
                else if (value == ShowMode.Min)
                {
                    // Gives 160 by 123; from None the location then moves right 20 and down 16
                    // so the smaller tile keeps its centre.
                    x = Location.X + _nowSize.Width / 2;
                    y = Location.Y + _nowSize.Height / 2;
                    this._nowSize.Width = (int)(_sourceSize.Width * _minScal);
                    this._nowSize.Height = (int)(_sourceSize.Height * _minScal);

                    x -= _nowSize.Width / 2;
                    y -= _nowSize.Height / 2;
                    this.Size = this._nowSize;
                    Location = new Point((int)x, (int)y);
                }
                else if (value == ShowMode.Max)
                {
                    x = Location.X + _nowSize.Width / 2;
                    y = Location.Y + _nowSize.Height / 2;
                    this._nowSize.Width = (int)(_sourceSize.Width * _maxScal);
                    this._nowSize.Height = (int)(_sourceSize.Height * _maxScal);

                    x -= _nowSize.Width / 2;
                    y -= _nowSize.Height / 2;
                    this.Size = this._nowSize;
                    Location = new Point((int)x, (int)y);
                }
                else
                {
                    // An undefined ShowMode value leaves size, location and _mode unchanged.
                    return;
                }

                // _mode is stored only after resizing; OnPaint reads it to choose the layout.
                this._mode = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 显示产品名称
        /// </summary>
        public string ShowName
        {
            get
            {
                // No products yields an empty name, which OnPaint treats as nothing to draw.
                if (_products == null)
                {
                    return "";
                }
                if (_products.Length == 1)
                {
                    return _products[0].ShowName;
                }
                else
                {
                    // With several products the name is that of the first product's Group.
                    return _products[0].Group.Name;
                }
            }
            set
            {
                if (_products == null)
                {
                    return;
                }
                if (_products.Length == 1)
                {
                    // A single product's name is only set on the product; this setter calls Save
                    // only in the group branch.
                    _products[0].ShowName = value;
                }
                else
                {
                    _products[0].Group.Name = value;
                    // Save runs on every assignment, and Text_Changer assigns on each keystroke of
                    // the inline editor, so a group is saved once per typed character.
                    _products[0].Group.Save();
                }
                Invalidate();
            }
        }

        /// <summary>
        /// 绑定产品
        /// </summary>
        public ProductInfo[] Products
        {
            get { return _products; }
        }

        /// <summary>
        /// 绑定产品
        /// </summary>
        /// <param name="productNo"></param>
        public void SetProduct(int productNo)
        {
            // Looks the product up by its number and binds it as a one-element array, so the tile
            // treats it as a single product.
            var product = ProductInfo.Find(productNo);
            SetProducts(new ProductInfo[] { product });
        }

        /// <summary>
        /// 绑定产品
        /// </summary>
        /// <param name="product"></param>
        public void SetProduct(ProductInfo product)
        {
            SetProducts(new ProductInfo[] { product });
        }

        /// <summary>
        /// 绑定产品
        /// </summary>
        /// <param name="group"></param>
        public void SetProductGroup(ProductGroup group)
        {
            // Binds every product of the group; with more than one, the tile switches to the grid
            // preview and the group name.
            SetProducts(group.GetAllProduct());
        }

        /// <summary>
        /// 绑定产品
        /// </summary>
        /// <param name="products"></param>
        public void SetProducts(ProductInfo[] products)
        {
            // The array is stored as given and replaces any earlier binding; Invalidate repaints
            // with the new products.
            _products = products;
            Invalidate();
        }

        /// <summary>
        /// 获取绑定的产品分组
        /// </summary>
        /// <returns></returns>
        public ProductGroup GetProductGroup()
        {
            // A tile holding zero or one product has no group, so callers get null; otherwise the
            // first product's Group stands for all of them.
            if (Products == null || Products.Length <= 1)
            {
                return null;
            }
            return Products[0].Group;
        }
        #endregion

        #region 重写

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // Keeps the inline editor the same colour as the tile so it blends into the name band.
            textBox1.BackColor = this.BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            // Same for the text colour.
            textBox1.ForeColor = this.ForeColor;
        }
        #endregion

       
        #region 自定义显示

        /// <summary>
        /// Whether OnPaint draws the name band in None mode; starts as true.
        /// </summary>
        private bool _isText = true;

        /// <summary>
        /// 是否是文字模式
        /// </summary>
        public bool IsText
        {
            get { return _isText; }
            set
            {
                this._isText = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 选择状态 
        /// </summary>
        public bool SelectState
        {
            get { return _selectState; }
            set
            {
                // Every assignment repaints, so the None-mode background switches between
                // _backgroundImage0 and _backgroundImage1.
                _selectState = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 检测是否在双击区域内
        /// </summary>
        /// <returns></returns>
        public bool CheckDoublePoint()
        {
            try
            {
                // Same name-band hit test as OnDoubleClick: the band rectangle is multiplied by w
                // and h, computed from client size over design size, and tested against the cursor
                // in client coordinates.
                var point = PointToClient(MousePosition);

                float w = ClientSize.Width / _sourceSize.Width;
                float h = ClientSize.Height / _sourceSize.Height;

                var x = (_sourceTxt.X * w);
                var y = (_sourceTxt.Y * h);
                var width = (_sourceTxt.Width * w);
                var height = (_sourceTxt.Height * h);
                var rect = new RectangleF(x, y, width, height);
                return rect.Contains(point);
            }
            catch (Exception)
            {
                // Any exception counts as outside the band.
                return false;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public MyDevice()
        {
            // Must run first because it creates textBox1, which the following lines use.
            InitializeComponent();
            // Double buffering keeps the full custom repaint in OnPaint from flickering.
            this.DoubleBuffered = true;

            this.BackgroundImage = null;
            // The editor stays hidden until a double-click on the name band shows it.
            textBox1.Visible = false;
            // TextChanged pushes every edit straight into ShowName, so there is no separate commit
            // step; Enter or a click only hides the box.
            textBox1.TextChanged += Text_Changer;
            textBox1.KeyPress += Text_KeyPress;
            InitcontextMenu();

        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Width and height requests are ignored and _nowSize is applied instead, so designer,
            // layout or Size changes cannot resize the tile; only Mode changes _nowSize. Position
            // requests pass through unchanged.
            base.SetBoundsCore(x, y, _nowSize.Width, _nowSize.Height, specified);
        }

        /// <summary>
        /// 重绘
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Any drawing exception is swallowed, leaving whatever was drawn before it.
            try
            {
                #region 比例
                // Integer division of client size by the 200 by 154 design size; in None mode the
                // client is exactly the design size, so w and h are 1 and the design rectangles
                // are used as they are.
                var w = ClientSize.Width / _sourceSize.Width;
                var h = ClientSize.Height / _sourceSize.Height;
                #endregion

                #region 绘制背景
                int _productsCount = 0;
                if (this._products != null)
                {
                    _productsCount = this._products.Length;
                }

                // None mode draws the framed preview, grid, page dots and name; Min and Max use a
                // different layout further down.
                if (Mode == ShowMode.None)
                {
                    Bitmap backgroundImage;
                    // The frame reflects selection only in this mode.
                    if (!SelectState)
                    {
                        backgroundImage = _backgroundImage0;
                    }
                    else
                    {
                        backgroundImage = _backgroundImage1;
                    }

                    float x = _sourceGroup.X * w;
                    float sw = _sourceGroup.Width * w;
                    float y = _sourceGroup.Y * h;
                    float sh = _sourceGroup.Height * h;
                    // The whole bitmap is stretched into the 200 by 130 frame.
                    e.Graphics.DrawImage(backgroundImage, new RectangleF(x, y, sw, sh), new RectangleF(0, 0, backgroundImage.Width, backgroundImage.Height), GraphicsUnit.Pixel);
                    #endregion


                    #region 单产品展示

                    if (_productsCount == 1)
                    {

                        x = (_sourcePic.X * w);
                        sw = (_sourcePic.Width * w);
                        y = (_sourcePic.Y * h);
                        sh = (_sourcePic.Height * h);
                        // The single image is stretched into the 168 by 107 picture area without
                        // keeping its aspect ratio.
                        e.Graphics.DrawImage(_products[0].Image, new RectangleF(x, y, sw, sh),
                            new RectangleF(new Point(0, 0), _products[0].Image.Size), GraphicsUnit.Pixel);
                    }
                    #endregion
                    #region 多产品展示
                    else if (_productsCount > 1)
                    {
                        var count = _productsCount;
                        // Only the first four products are drawn; the rest count only towards the
                        // page dots.
                        if (count > 4)
                        {
                            count = 4;
                        }
                        float interval = 20;

                        // Each quarter cell is 84 by 53.5 at w and h of 1, and each image is inset
                        // by 10 on every side of its cell, giving 64 by 33.5.
                        x = (_sourcePic.X * w);
                        sw = (_sourcePic.Width * w) / 2;
                        y = (_sourcePic.Y * h);
                        sh = (_sourcePic.Height * h) / 2;

                        interval = interval / 2;
                        for (int i = 0; i < count; i++)
                        {
                            // A product without an image leaves its cell empty instead of failing
                            // the whole paint.
                            if (_products[i].Image != null)
                            {
                                float itemX, itemY;
                                // Indexes 0 to 3 fill the grid left to right, top to bottom: at w
                                // and h of 1 they land at 26,20, 110,20, 26,73.5 and 110,73.5.
                                if (i == 0)
                                {
                                    itemX = x + interval;
                                    itemY = y + interval;
                                }
                                else if (i == 1)
                                {
                                    itemX = x + interval + sw;
                                    itemY = y + interval;
                                }
                                else if (i == 2)
                                {
                                    itemX = x + interval;
                                    itemY = y + interval + sh;
                                }
                                else
                                {
                                    itemX = x + interval + sw;
                                    itemY = y + interval + sh;
                                }

                                var itemSize = new RectangleF(itemX, itemY, sw - interval * 2, sh - interval * 2);

                                var image = _products[i].Image;

                                e.Graphics.DrawImage(image, itemSize,
                                    new RectangleF(new Point(0, 0), image.Size), GraphicsUnit.Pixel);
                            }
                        }

                        ///大于1时绘制当前第几页
                        {
                            // Page count is the product count divided by four, rounded up: 6
                            // products give 2 pages, 8 give 2, 9 give 3.
                            count = _products.Length / 4;
                            if (_products.Length % 4 != 0)
                            {
                                count++;
                            }

                            // Dots appear only when there are at least two pages.
                            if (count >= 2)
                            {
                                // These positions use the design rectangles directly rather than w
                                // and h; the dot row sits at y 120, 10 above the frame's bottom
                                // edge.
                                y = _sourceGroup.Y + _sourceGroup.Height - 10;

                                var pointSize = 5f;
                                // Each dot takes 5 pixels plus 5 of gap, so the row is 10 per
                                // page, centred in the 200-wide frame: 2 pages start at x 90, with
                                // dots at 90 and 100.
                                sw = pointSize * 2 * count;

                                var pointX = _sourceGroup.X + (_sourceGroup.Width - sw) / 2;

                                sw = pointSize;
                                sh = pointSize;

                                float dotStep = pointSize * 2;

                                for (int i = 0; i < count; i++)
                                {
                                    // The first dot is highlighted because this tile previews the
                                    // first four products.
                                    if (i == 0)
                                    {
                                        e.Graphics.DrawImage(_backPoint1, new RectangleF(pointX, y, sw, sh), new RectangleF(0, 0, _backPoint1.Width, _backPoint1.Height), GraphicsUnit.Pixel);
                                    }
                                    else
                                    {
                                        e.Graphics.DrawImage(_backPoint0, new RectangleF(pointX, y, sw, sh), new RectangleF(0, 0, _backPoint0.Width, _backPoint1.Height), GraphicsUnit.Pixel);
                                    }
                                    pointX += dotStep;
                                }
                            }
                        }
                    }
                    #endregion

                    #region 绘制文本

                    // The name is drawn only when IsText is set and ShowName is non-empty, centred
                    // in the name band.
                    if (IsText && !string.IsNullOrEmpty(ShowName))
                    {
                        x = (_sourceTxt.X * w);
                        sw = (_sourceTxt.Width * w);
                        y = (_sourceTxt.Y * h);
                        sh = (_sourceTxt.Height * h);
                        using (SolidBrush brush = new SolidBrush(ForeColor))
                        {
                            e.Graphics.DrawString(ShowName, Font, brush, new RectangleF(x, y, sw, sh), stringFormat);
                        }
                    }
                    #endregion
                }
                else if (Mode == ShowMode.Min || Mode == ShowMode.Max)
                {
                    // Min and Max modes use the selected-style background, stretched over the
                    // whole current size.
                    Bitmap backgroundImage = _backgroundImage1;
                    float x = 0;
                    float y = 0;
                    float sw = _nowSize.Width;
                    float sh = _nowSize.Height;
                    e.Graphics.DrawImage(backgroundImage, new RectangleF(x, y, sw, sh), new RectangleF(0, 0, backgroundImage.Width, backgroundImage.Height), GraphicsUnit.Pixel);

                    Bitmap[] images = null;
                    #region 单产品展示

                    if (_productsCount == 1)
                    {
                        images = new Bitmap[1] { _products[0].Image };
                    }
                    #endregion
                    #region 多产品展示
                    else if (_productsCount > 1)
                    {
                        // Every product's image is collected; the first four are drawn and the
                        // rest count only towards the page dots.
                        images = new Bitmap[_products.Length];
                        for (int i = 0; i < _products.Length; i++)
                        {
                            images[i] = _products[i].Image;

                        }
                    }
                    #endregion
                    if (images != null && images.Length >= 0)
                    {
                        x = (Width * 0.1f);
                        y = (Height * 0.1f);

                        RectangleF area;
                        // A single image fills the middle 80 percent with a 10 percent margin on
                        // each side: at Max size 220 by 169 that is 22,16.9 with size 176 by
                        // 135.2.
                        if (images.Length == 1)
                        {
                            area = new RectangleF((Width * 0.1f), (Height * 0.1f), (Width * 0.8f), (Height * 0.8f));
                            e.Graphics.DrawImage(images[0], area, new RectangleF(0, 0, images[0].Width, images[0].Height), GraphicsUnit.Pixel);
                        }
                        else
                        {
                            // Several images share an area raised to 5 percent from the top,
                            // leaving room for the dot row below it.
                            area = new RectangleF((Width * 0.1f), (Height * 0.05f), (Width * 0.8f), (Height * 0.8f));
                            var count = images.Length / 4;
                            if (images.Length % 4 != 0)
                            {
                                count++;
                            }
                            // Each cell is 45 percent of the area in each direction, with 2.5
                            // percent padding, so two cells fit per row and two per column.
                            sw = area.Width * 0.45f;
                            sh = area.Height * 0.45f;
                            int shownCount = Math.Min(images.Length, 4);
                            for (int i = 0; i < shownCount; i++)
                            {
                                // Even indexes start a new row at the left, with row i / 2 moved
                                // down by half the area height; odd indexes move right by half the
                                // area width on the same row.
                                if (i % 2 == 0)
                                {
                                    x = area.Width * 0.025f;
                                    y = area.Height * 0.025f + area.Height * 0.5f * (i / 2);
                                }
                                else
                                {
                                    x = x + area.Width * 0.5f;
                                }
                                e.Graphics.DrawImage(images[i], new RectangleF(x + area.X, y + area.Y, sw, sh), new RectangleF(0, 0, images[i].Width, images[i].Height), GraphicsUnit.Pixel);
                            }
                            if (count >= 2)
                            {
                                // Dots go in the bottom 15 percent of the control, centred
                                // horizontally and vertically in that strip.
                                area = new RectangleF(0, Height * 0.85f, Width, Height * 0.15f);


                                float pointSize;
                                // Dot size follows the mode, 5.5 at Max and 4 at Min, with one dot
                                // width of gap after each dot.
                                if (Mode == ShowMode.Max)
                                {
                                    pointSize = 5f * _maxScal;
                                }
                                else
                                {
                                    pointSize = 5f * _minScal;
                                }

                                sw = pointSize * 2 * count;
                                sh = pointSize;
                                x = area.X + (area.Width - sw) / 2f;
                                y = area.Y + (area.Height - pointSize) / 2f;
                                for (int i = 0; i < count; i++)
                                {
                                    // As in None mode the first dot is highlighted, since the first
                                    // four products are drawn.
                                    if (i == 0)
                                    {
                                        e.Graphics.DrawImage(_backPoint1, new RectangleF(x, y, pointSize, pointSize), new RectangleF(0, 0, _backPoint1.Width, _backPoint1.Height), GraphicsUnit.Pixel);
                                    }
                                    else
                                    {
                                        e.Graphics.DrawImage(_backPoint0, new RectangleF(x, y, pointSize, pointSize), new RectangleF(0, 0, _backPoint0.Width, _backPoint1.Height), GraphicsUnit.Pixel);
                                    }
                                    x += pointSize * 2;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

        }
        private void InitcontextMenu()
        {
            // Building only when contextMenu is null keeps the items and their Click handlers from
            // being added twice.
            if (contextMenu == null)
            {
                toolList = new List<ToolStripMenuItem>();

                contextMenu = new ContextMenuStrip();

                ToolStripMenuItem item = null;

                item = new ToolStripMenuItem();
                item.Checked = false;
                // These check marks are overwritten from the first product's RotationAngle in
                // OnClick before every showing.
                item.CheckState = CheckState.Checked;
                item.Name = "toolStripMenuItem0";
                item.Size = new System.Drawing.Size(180, 22);
                // The label comes from AngleInfo's ToString; the Tag holds the angle's integer
                // value, which ToolStripMenuItem_Click passes to SetAngle and OnClick compares
                // with RotationAngle.
                item.Text = new AnimationDownCtl.AngleInfo((int)AnimationDownCtl.AngleInfo.AngleType._0).ToString();
                item.Click += ToolStripMenuItem_Click;
                item.Tag = (int)AnimationDownCtl.AngleInfo.AngleType._0;
                contextMenu.Items.Add(item);
                toolList.Add(item);

                item = new ToolStripMenuItem();
                item.Checked = false;
                item.CheckState = CheckState.Checked;
                item.Name = "toolStripMenuItem180";
                item.Size = new System.Drawing.Size(180, 22);
                item.Text = new AnimationDownCtl.AngleInfo((int)AnimationDownCtl.AngleInfo.AngleType._180).ToString();
                item.Click += ToolStripMenuItem_Click;
                item.Tag = (int)AnimationDownCtl.AngleInfo.AngleType._180;
                contextMenu.Items.Add(item);
                toolList.Add(item);
            }
        }
        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var clicked = sender as ToolStripMenuItem;

                // Choosing the angle that is already checked does nothing, so the data is not sent
                // again.
                if (clicked.Checked)
                {
                    return;
                }
                // Only the clicked item stays checked, so the menu behaves like a radio group.
                foreach (ToolStripMenuItem item in toolList)
                {
                    if (item == clicked)
                    {
                        item.Checked = true;
                    }
                    else
                    {
                        item.Checked = false;
                    }
                }
                // The Tag was stored as an int in InitcontextMenu, so this unboxing cast matches.
                SetAngle((int)clicked.Tag);

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 设置发布角度
        /// </summary>
        /// <param name="angle"></param>
        public void SetAngle(int angle)
        {
            int[] oldAngles = null;
            try
            {
                // With nothing bound there is nothing to rotate or send.
                if (Products == null || Products.Length == 0)
                {
                    return;
                }
                // The angle is written to every bound product before anything is sent, since the
                // payload reads it; the old angles are put back below if nothing reaches the device.
                oldAngles = Products.Select(p => p.RotationAngle).ToArray();
                foreach (var item in Products)
                {
                    item.RotationAngle = angle;
                }

                // Only the first product's AnimationType decides how light, speed, colour and path
                // are chosen for the whole set.
                var type = Products[0].AnimationType;///1为动画
                int light, speed;
                int color;
                string path;
                switch (type)
                {
                    case 1:

                        // The animation file is found from the screen rows and columns for the
                        // first product's number plus its AnimationName with the .ani extension;
                        // any exception from here on ends in the catch below and nothing is sent.
                        path = Path.Combine(AnimationFrame.GetLocalPath(DeviceHelp.Instance.GetScreenRow(Products[0].No), DeviceHelp.Instance.GetScreenCol(Products[0].No)), Products[0].AnimationName + ".ani");
                        var frame = AnimationFrame.LoadFile(path);
                        // 调整亮度百分比
                        light = (int)(frame.light * 0.05882353f);
                        // Frame speed divided by 20 and truncated: 100 becomes 5, 19 becomes 0.
                        speed = (int)(frame.speed / 20f);
                        color = 7;
                        break;
                    default:
                        // Other types take the colour from the first product and the default light
                        // and speed from AnimationDownCtl, with an empty path.
                        color = Products[0].AnimationColor;
                        light = AnimationDownCtl.defauleLight;
                        speed = AnimationDownCtl.defauleSpeed;
                        path = "";
                        break;
                }

                // Builds the payload from all bound products and these settings; the result is
                // serialised as compact, unindented JSON before it is handed to DownloadResources.
                var res = Program.GetDodwnData(Products, type, light, speed, color, path);

                if (HardwareData.Instance.DownloadResources(res.ToString(Newtonsoft.Json.Formatting.None, new JsonConverter[0]), 0))
                {
                    return;
                }
            }
            catch
            {

            }
            // 未发送到设备，恢复原来的角度
            for (int i = 0; oldAngles != null && i < oldAngles.Length; i++)
            {
                Products[i].RotationAngle = oldAngles[i];
            }
        }

        protected override void OnClick(EventArgs e)
        {
            try
            {
                // base.OnClick raises Click first, so a parent such as MyDeviceCollect clears the
                // other tiles' selection before this tile selects itself.
                base.OnClick(e);
                // Mouse clicks arrive as MouseEventArgs; any other EventArgs makes the cast throw
                // and the click is dropped by the catch.
                var mouseArgs = (MouseEventArgs)e;

                // Any click closes the inline editor; its text has already been applied through
                // ShowName.
                if (textBox1.Visible)
                {
                    textBox1.Visible = false;
                }

                if (mouseArgs.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // A left click only selects; clearing the selection is left to whoever sets
                    // SelectState to false.
                    if (!SelectState)
                    {
                        SelectState = true;
                        Invalidate();
                    }
                }
                else if (mouseArgs.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    // Check marks are synced to the first product's RotationAngle before showing,
                    // or all cleared when nothing is bound; an angle not in the menu leaves none
                    // checked.
                    if (Products != null && Products.Length > 0)
                    {
                        foreach (ToolStripMenuItem item in toolList)
                        {
                            if ((int)item.Tag == Products[0].RotationAngle)
                            {
                                item.Checked = true;
                            }
                            else
                            {
                                item.Checked = false;
                            }
                        }
                    }
                    else
                    {
                        foreach (ToolStripMenuItem item in toolList)
                        {
                            item.Checked = false;
                        }
                    }
                    // The menu opens at the cursor, given in this control's client coordinates.
                    contextMenu.Show(this, PointToClient(MousePosition));
                }


            }
            catch (Exception)
            {
            }
        }


        protected override void OnDoubleClick(EventArgs e)
        {
            try
            {
                base.OnDoubleClick(e);
                var point = (PointF)PointToClient(MousePosition);

                float w = ClientSize.Width / _sourceSize.Width;
                float h = ClientSize.Height / _sourceSize.Height;

                var x = (_sourceTxt.X * w);
                var right = (x + _sourceTxt.Width * w);
                var y = (_sourceTxt.Y * h);
                var bottom = (y + _sourceTxt.Height * h);

                // The cursor must lie inside the name band, edges included, for the editor to
                // open; the band is scaled by the same w and h as in CheckDoublePoint.
                if (point.X < x || point.X > right)
                {
                    return;
                }
                if (point.Y < y || point.Y > bottom)
                {
                    return;
                }

                // Assigning Text can raise TextChanged, which writes the same name back through
                // ShowName and, for a group, saves it.
                textBox1.Text = ShowName;
                textBox1.Visible = true;
                // Focus sends the following keystrokes to the editor.
                textBox1.Focus();
            }
            catch (Exception)
            {

            }
        }

        private void Text_Changer(object sender, EventArgs e)
        {
            // Every change, including each keystroke, becomes the tile's name at once and repaints
            // it.
            ShowName = textBox1.Text;
        }

        private void Text_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter only hides the editor, since the name is already applied.
            if (e.KeyChar == '\r' && textBox1.Visible)
            {
                textBox1.Visible = false;
            }
        }
        #endregion

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Inline name editor, shown by OnDoubleClick over the name band.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                _backgroundImage0.Dispose();
                _backgroundImage1.Dispose();
                _backPoint0.Dispose();
                _backPoint1.Dispose();
                stringFormat.Dispose();
                contextMenu.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(66)))), ((int)(((byte)(69)))));
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.ForeColor = System.Drawing.Color.White;
            this.textBox1.Location = new System.Drawing.Point(25, 133);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(150, 18);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // MyDevice
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.Controls.Add(this.textBox1);
            this.Font = new System.Drawing.Font("思源黑体", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "MyDevice";
            this.Size = new System.Drawing.Size(200, 154);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
