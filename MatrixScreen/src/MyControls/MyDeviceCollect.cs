/*
 * Shows a list of products four at a time on a fixed 500 by 400 panel, using four MyDevice tiles
 * in a two-by-two grid and a centred row of clickable dots, one per page. SetProductInfos replaces
 * the list, InitUI rebuilds the dots and resets the current page, and ShowPage fills the tiles for
 * a page and moves the highlight between dots. Clicking a dot switches page, and clicking a tile
 * clears the selection of the other three.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MatrixScreen.Class;
using CydaTro;

namespace MatrixScreen.MyControls
{
    public class MyDeviceCollect : UserControl
    {
        public int SelectIndex
        {
            // Reading gives the current page; setting goes through ShowPage, so an out-of-range or
            // unchanged value is ignored.
            get { return _nowPageIndex; }
            set { ShowPage(value); }
        }

        public int NowPageIndex
        {
            get { return _nowPageIndex; }
        }

        /// <summary>
        /// 总页数
        /// </summary>
        public int PageCount
        {
            // One dot per page, so this is the number of dot boxes InitUI created.
            get { return _listPic.Count; }
        }

        private List<MyDevice> _list = new List<MyDevice>();

        private List<PictureBox> _listPic = new List<PictureBox>();

        private List<ProductInfo> _listProduct = new List<ProductInfo>();

        /// <summary>
        /// -1 means no page shown yet, which lets the next ShowPage run even for page 0.
        /// </summary>
        private int _nowPageIndex = -1;

        /// <summary>
        /// 点宽度
        /// </summary>
        private readonly int pointWidth = 11;

        /// <summary>
        /// 点间隔
        /// </summary>
        private readonly int pointInterval = 10;

        public MyDeviceCollect()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            this.BackgroundImage = Properties.Resources.bg_产品图片1;
            // Order in _list is reading order, top-left, top-right, bottom-left, bottom-right,
            // matching slot i of a page.
            _list.Add(myDevice0);
            _list.Add(myDevice1);
            _list.Add(myDevice2);
            _list.Add(myDevice3);

            foreach (var item in _list)
            {
                item.Click += myDevice_Click;
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Requested sizes are ignored; the panel is always 500 by 400.
            base.SetBoundsCore(x, y, 500, 400, specified);
        }

        /// <summary>
        /// 设置数据源 自动隐藏
        /// </summary>
        /// <param name="products"></param>
        public void SetProductInfos(ProductInfo[] products)
        {
            _listProduct.Clear();
            if (products != null)
            {
                _listProduct.AddRange(products);
            }
            // InitUI must come first: it resets the current page to -1, so ShowPage(0) is not
            // skipped as already shown.
            InitUI();
            ShowPage(0);
        }

        public void ShowPage(int index)
        {
            try
            {
                // The last page is (count - 1) / 4: 8 products give pages 0 and 1. An empty list
                // still lets page 0 through, so its tiles are hidden.
                if (index < 0 || index > (_listProduct.Count - 1) / 4)
                {
                    return;
                }
                if (index == _nowPageIndex)
                {
                    return;
                }

                if (_nowPageIndex >= 0 && _nowPageIndex < _listPic.Count)
                {
                    _listPic[_nowPageIndex].Image = Properties.Resources.bg_dian0;
                }
                for (int i = 0; i < 4; i++)
                {
                    // Tile i shows product index * 4 + i, and tiles past the end of the list are
                    // hidden: page 1 of 6 products puts products 4 and 5 in the top row and hides
                    // the bottom row.
                    var number = index * 4 + i;
                    if (number < _listProduct.Count)
                    {
                        _list[i].SetProduct(_listProduct[number]);
                        _list[i].Visible = true;
                    }
                    else
                    {
                        _list[i].Visible = false;
                    }
                }

                _nowPageIndex = index;
                _listPic[_nowPageIndex].Image = Properties.Resources.bg_dian1;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        private void InitUI()
        {
            try
            {
                _nowPageIndex = -1;

                // Pages are the product count divided by the four tiles, rounded up: 9 products
                // need 3 dots.
                var count = _listProduct.Count / _list.Count;
                if (_listProduct.Count % _list.Count != 0)
                {
                    count++;
                }
                PictureBox control = null;
                // Dots are added or removed one at a time until the count matches; removal takes
                // from the front and disposes the box.
                while (_listPic.Count != count)
                {
                    if (_listPic.Count < count)
                    {
                        control = new PictureBox();
                        control.Size = new Size(pointWidth, pointWidth);
                        control.BackColor = Color.Transparent;
                        control.SizeMode = PictureBoxSizeMode.StretchImage;

                        control.Click += pic_Click;

                        Controls.Add(control);
                        control.Show();
                        _listPic.Add(control);
                    }
                    else if (_listPic.Count > count)
                    {
                        control = _listPic[0];
                        _listPic.Remove(control);
                        control.Dispose();
                    }
                }

                if (_listPic.Count == 0)
                {
                    return;
                }

                // The dot row is centred in the 500-wide panel: 3 dots span 3 × 21 − 10 = 53
                // pixels and sit at x 223, 244 and 265, all at y 374.
                var width = _listPic.Count * (pointWidth + pointInterval) - pointInterval;
                var x = (this.ClientSize.Width - width) / 2;

                for (int i = 0; i < _listPic.Count; i++)
                {
                    control = _listPic[i];
                    control.Location = new Point(x, 374);
                    Console.WriteLine(control.Location);
                    control.Image = Properties.Resources.bg_dian0;
                    // The index kept as text in Tag is what pic_Click parses to pick the page.
                    control.Tag = i.ToString();
                    x = x + pointWidth + pointInterval;
                }
            }
            catch (Exception)
            {
            }
        }

        private void pic_Click(object sender, EventArgs e)
        {
            try
            {
                var pic = sender as PictureBox;
                int index = int.Parse(pic.Tag.ToString());
                ShowPage(index);
            }
            catch (Exception)
            {
            }
        }

        private void myDevice_Click(object sender, EventArgs e)
        {
            try
            {
                // The sender keeps its state; MyDevice.OnClick selects it after this handler has
                // run.
                foreach (var item in _list)
                {
                    if (item != sender)
                    {
                        item.SelectState = false;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        private MyDevice myDevice0;
        private MyDevice myDevice1;
        private MyDevice myDevice3;
        private MyDevice myDevice2;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyDeviceCollect));
            this.myDevice0 = new MatrixScreen.MyControls.MyDevice();
            this.myDevice1 = new MatrixScreen.MyControls.MyDevice();
            this.myDevice3 = new MatrixScreen.MyControls.MyDevice();
            this.myDevice2 = new MatrixScreen.MyControls.MyDevice();
            this.SuspendLayout();
            // 
            // myDevice0
            // 
            this.myDevice0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(66)))), ((int)(((byte)(69)))));
            this.myDevice0.Font = new System.Drawing.Font("思源黑体", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.myDevice0.ForeColor = System.Drawing.Color.White;
            this.myDevice0.IsText = true;
            this.myDevice0.Location = new System.Drawing.Point(34, 31);
            this.myDevice0.Name = "myDevice0";
            this.myDevice0.Size = new System.Drawing.Size(200, 154);
            this.myDevice0.TabIndex = 0;
            // 
            // myDevice1
            // 
            this.myDevice1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(66)))), ((int)(((byte)(69)))));
            this.myDevice1.Font = new System.Drawing.Font("思源黑体", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.myDevice1.ForeColor = System.Drawing.Color.White;
            this.myDevice1.IsText = true;
            this.myDevice1.Location = new System.Drawing.Point(268, 31);
            this.myDevice1.Name = "myDevice1";
            this.myDevice1.Size = new System.Drawing.Size(200, 154);
            this.myDevice1.TabIndex = 0;
            // 
            // myDevice3
            // 
            this.myDevice3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(66)))), ((int)(((byte)(69)))));
            this.myDevice3.Font = new System.Drawing.Font("思源黑体", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.myDevice3.ForeColor = System.Drawing.Color.White;
            this.myDevice3.IsText = true;
            this.myDevice3.Location = new System.Drawing.Point(268, 205);
            this.myDevice3.Name = "myDevice3";
            this.myDevice3.Size = new System.Drawing.Size(200, 154);
            this.myDevice3.TabIndex = 0;
            // 
            // myDevice2
            // 
            this.myDevice2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(66)))), ((int)(((byte)(69)))));
            this.myDevice2.Font = new System.Drawing.Font("思源黑体", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.myDevice2.ForeColor = System.Drawing.Color.White;
            this.myDevice2.IsText = true;
            this.myDevice2.Location = new System.Drawing.Point(34, 205);
            this.myDevice2.Name = "myDevice2";
            this.myDevice2.Size = new System.Drawing.Size(200, 154);
            this.myDevice2.TabIndex = 0;
            // 
            // MyDeviceCollect
            // 
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.myDevice2);
            this.Controls.Add(this.myDevice3);
            this.Controls.Add(this.myDevice1);
            this.Controls.Add(this.myDevice0);
            this.Font = new System.Drawing.Font("思源黑体", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "MyDeviceCollect";
            this.Size = new System.Drawing.Size(500, 400);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
