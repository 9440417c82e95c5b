/*
 * Shows the connected devices of one screen size as a horizontal strip of up to fourteen reusable
 * MyDevice tiles, with grouped tiles first, and lets the user select, group, ungroup and reorder
 * them. LoadUI rebuilds the strip from ProductGroup, ProductInfo and DeviceHelp data and is called
 * again after every change, because tiles are filled by position rather than kept per product. The
 * mouse handlers share the drag fields. MouseDown records the tile and its origin; MouseMove lifts
 * it past a 5 pixel threshold, highlights drop targets and drives the page-turning timer; MouseUp
 * either merges into a highlighted tile or writes new sort values. Host code listens through the
 * eventClick, eventDoubleClick and eventPageTurning delegate fields.
 */
using MatrixScreen.Class;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CydaTro;

namespace MatrixScreen.MyControls
{
    public partial class DeviceControl : UserControl
    {
        /// <summary>
        /// Creates all fourteen tiles once, hidden and wired to the drag and click handlers, and
        /// lays them out left to right with the same spacing LoadUI uses. The timer starts disabled
        /// with a 1000 ms interval.
        /// </summary>
        public DeviceControl()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            timer = new Timer();
            timer.Interval = 1000;
            timer.Tick += timer_Tick;
            timer.Enabled = false;
            MyDevice md = null;
            int x = productIntervaldistance;
            for (int i = 0; i < 14; i++)
            {
                md = new MyDevice();
                md.SetProducts(null);
                md.Location = new Point(x, topSize);
                md.Visible = false;
                md.ShowName = i.ToString();
                this.Controls.Add(md);
                myDevices.Add(md);
                md.Click += MyDevice_Click;
                md.DoubleClick += MyDevice_DoubleClick;
                md.MouseDown += MyDevice_Down;
                md.MouseMove += MyDevice_Move;
                md.MouseUp += MyDevice_Up;
                // The next tile starts one gap plus one tile width further right: with a tile
                // width of 100 the tiles sit at x = 30, 160, 290 and so on.
                x += productIntervaldistance;
                x += md.Width;
            }
        }

        private Timer timer;

       /// <summary>
       /// Straight-line pixel distance between two points, used for the 5 pixel drag threshold in
       /// MyDevice_Move.
       /// </summary>
       public static double distance(Point p1, Point p2)
        {
            return Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
        }
        /// <summary>
        /// 设备之间的间隔长度
        /// </summary>
        private int productIntervaldistance = 30;
        /// <summary>
        /// 顶部的空间
        /// </summary>
        private int topSize = 20;
        /// <summary>
        /// 存储所有控件的集合
        /// </summary>
        private List<MyDevice> myDevices = new List<MyDevice>();
        /// <summary>
        /// Signature used by eventClick; it receives the tile and this strip.
        /// </summary>
        public delegate void EventMouseDown(MyDevice product, DeviceControl ctl);
        /// <summary>
        /// 声明MyDevice 控件单击事件
        /// </summary>
        public EventMouseDown eventClick;
        /// <summary>
        /// Receives every product of a grouped tile when that tile is double-clicked.
        /// </summary>
        public delegate void EventDoublieClick(ProductInfo[] productInfos, DeviceControl ctl);
        /// <summary>
        /// 声明MyDevice 控件双击事件
        /// </summary>
        public EventDoublieClick eventDoubleClick;
        /// <summary>
        /// 翻页的大小
        /// </summary>
        private int pageTurningSize = 50;
        /// <summary>
        /// Raised on each timer tick with the current _pageFlag as the scroll direction; the
        /// returned bool is not read.
        /// </summary>
        public delegate bool EventPageTurning(int index, DeviceControl ctl);
        /// <summary>
        /// 声明MyDevice 控件拖移到两侧，进行翻页的事件
        /// </summary>
        public EventPageTurning eventPageTurning;
        /// <summary>
        /// Clamps every resize: the width never drops below 998 and the height is always 180,
        /// whatever the caller or the Width assignment in LoadUI asks for.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (width < 998)
            {
                width = 998;
            }
            base.SetBoundsCore(x, y, width, 180, specified);
        }
        /// <summary>
        /// 加载ui面板
        /// </summary>
        /// <param name="changedSelect"></param>
        public void LoadUI(bool changedSelect = true)
        {
            // Refills the tiles by position. First comes one tile per group that has at least two
            // qualifying devices, in group order, then one tile per single device ordered by Sort.
            // A device qualifies only if GetDeviceState is true and its screen is 8 rows by 28
            // columns. Because tiles are reused, a tile index may hold a different product after
            // this call.
            try
            {
                // With no device information every tile is hidden and the width is left unchanged.
                if (DeviceHelp.Instance.deviceInfo == null)
                {
                    foreach (MyDevice m in myDevices)
                    {
                        m.Visible = false;
                    }
                    return;
                }
                // showControlCount is the next tile index to fill and, at the end, the number of
                // tiles shown.
                int showControlCount = 0;//显示控件数量计数
                List<ProductInfo> list = new List<ProductInfo>();
                ProductGroup[] allGroups = ProductGroup.GetAllGroup();
                ProductInfo[] products;
                List<ProductInfo> allProductInfo = new List<ProductInfo>();
                bool isAdd;
                foreach (ProductGroup group in allGroups)
                {
                    products = group.GetAllProduct();
                    if (products == null || products.Length == 0) { continue; }
                    foreach (ProductInfo pd in products)
                    {
                        if (DeviceHelp.Instance.GetDeviceState(pd.No) && DeviceHelp.Instance.GetScreenRow(pd.No) == 8 && DeviceHelp.Instance.GetScreenCol(pd.No) == 28)
                        {
                            list.Add(pd);
                        }
                    }
                    // A group with exactly one qualifying device gets no group tile; its device
                    // joins the single devices and is sorted with them.
                    if (list.Count == 1)
                    {
                        isAdd = false;
                        // Insertion keeps allProductInfo ordered by Sort: an item goes before the
                        // first entry with a larger Sort. With sorts [1, 4], a 3 lands between
                        // them and another 4 goes after the existing 4.
                        for (int i = 0; i < allProductInfo.Count; i++)
                        {
                            if (list[0].Sort < allProductInfo[i].Sort)
                            {
                                allProductInfo.Insert(i, list[0]);
                                isAdd = true;
                                break;
                            }
                        }
                        if (!isAdd)
                        {
                            allProductInfo.Add(list[0]);
                        }
                    }
                    else if (list.Count > 1)
                    {
                        myDevices[showControlCount++].SetProducts(list.ToArray());
                    }
                    // The list is reused for the next group, so it must be emptied here.
                    list.Clear();
                }
                // Products with no group are merged into the same Sort order. They have not been
                // filtered yet; the next loop does that.
                products = ProductInfo.GetGroupProduct(null);
                foreach (ProductInfo pd in products)
                {
                    isAdd = false;
                    for (int i = 0; i < allProductInfo.Count; i++)
                    {
                        if (pd.Sort < allProductInfo[i].Sort)
                        {
                            allProductInfo.Insert(i, pd);
                            isAdd = true;
                            break;
                        }
                    }
                    if (!isAdd)
                    {
                        allProductInfo.Add(pd);
                    }
                }
                // Single tiles are filled only after all group tiles, so group tiles always occupy
                // the lowest indices; the reorder code in MyDevice_Up relies on this.
                foreach (ProductInfo pd in allProductInfo.ToArray())
                {
                    if (DeviceHelp.Instance.GetDeviceState(pd.No) && DeviceHelp.Instance.GetScreenRow(pd.No) == 8 && DeviceHelp.Instance.GetScreenCol(pd.No) == 28)
                    {
                        myDevices[showControlCount++].SetProduct(pd);
                    }
                }
                // Shown tiles are put back at topSize, undoing any lift from a drag, and left in
                // None mode.
                int x = productIntervaldistance;
                for (int i = 0; i < myDevices.Count; i++)
                {
                    if (i < showControlCount)
                    {
                        myDevices[i].Visible = true;
                        myDevices[i].Mode = MyDevice.ShowMode.None;
                        myDevices[i].Location = new Point(x, topSize);
                        x += productIntervaldistance;
                        x += myDevices[i].Width;
                    }
                    else
                    {
                        myDevices[i].Visible = false;
                    }
                    // With changedSelect true, the default, every selection is cleared;
                    // MyDevice_Up restores one afterwards.
                    if (changedSelect)
                    {
                        myDevices[i].SelectState = false;
                    }
                }
                // Width example: three tiles 100 wide give 30 + 130 × 3 + 30 = 450, which
                // SetBoundsCore raises to 998. The formula assumes every tile is as wide as the
                // first.
                this.Width = productIntervaldistance + (myDevices[0].Width + productIntervaldistance) * showControlCount + productIntervaldistance;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 获取选择的数量
        /// </summary>
        /// <returns></returns>
        public int GetSelectCount()
        {
            // Counts only tiles that are both visible and selected; returns 0 if an exception is
            // thrown.
            try
            {
                int count = 0;
                foreach (MyDevice md in myDevices)
                {
                    if (md.Visible && md.SelectState)
                    {
                        count++;
                    }
                }
                return count;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }
        /// <summary>
        /// 选择设备下所有的
        /// </summary>
        /// <returns></returns>
        public ProductInfo[] GetSelectItems()
        {
            // Flattens the products of every selected tile in strip order, so a selected group
            // contributes all its members. Tiles without products are skipped, and visibility is
            // not checked here.
            List<ProductInfo> _list = new List<ProductInfo>();
            try
            {
                foreach (MyDevice md in myDevices)
                {
                    if (md.SelectState && md.Products != null && md.Products.Length != 0)
                    {
                        _list.AddRange(md.Products);
                    }
                }
                return _list.ToArray();
            }
            catch (Exception ex)
            {
                return _list.ToArray();
            }
        }
        /// <summary>
        /// 获取选择的控件对象
        /// </summary>
        /// <returns></returns>
        public MyDevice[] GetSelectDevices()
        {
            // Uses the same filter as GetSelectItems but returns the tiles themselves.
            List<MyDevice> _list = new List<MyDevice>();
            try
            {
                foreach (MyDevice md in myDevices)
                {
                    if (md.SelectState && md.Products != null && md.Products.Length != 0)
                    {
                        _list.Add(md);
                    }
                }
                return _list.ToArray();
            }
            catch (Exception ex)
            {
                return _list.ToArray();
            }
        }

        public uint GetSelectChannels()
        {
            // Folds the No of each selected product into ch through DeviceHelp.AddChannel. The
            // result stays 0 when nothing is selected, and whatever was accumulated before an
            // exception is returned.
            uint ch = 0;
            try
            {
                ProductInfo[] pds = GetSelectItems();
                foreach (ProductInfo p in pds)
                {
                    DeviceHelp.AddChannel(ref ch, p.No);
                }
            }
            catch (Exception ex)
            {
            }
            return ch;
        }
        private void AddGroup(ProductGroup group, MyDevice[] devices)
        {
            // Puts every product of the given tiles into group, then reloads with selection
            // cleared. A single-product tile simply gets the group. A multi-product tile already
            // in group is left alone; otherwise its old group is removed and all its products move
            // over.
            try
            {
                if (devices == null || devices.Length < 0) { return; }
                ProductGroup oldGroup = null;
                foreach (MyDevice mine in devices)
                {
                    if (mine.Products == null || mine.Products.Length == 0) { continue; }
                    if (mine.Products.Length == 1)
                    {
                        mine.Products[0].Group = group;
                    }
                    else
                    {
                        oldGroup = mine.Products[0].Group;
                        if (!object.ReferenceEquals(group, oldGroup))
                        {
                            oldGroup.Remove();
                            foreach (ProductInfo pd in mine.Products)
                            {
                                pd.Group = group;
                            }
                        }
                    }
                }
                LoadUI(true);
            }
            catch (Exception ex)
            {
            }
        }
        public void AddGroup(string groupName)
        {
            // Groups the selected visible tiles only when there are at least two. The first
            // existing group found among them, in strip order, is reused, so grouped tiles absorb
            // the others. Only when none is grouped is a new group created under groupName.
            try
            {
                List<MyDevice> tmpList = new List<MyDevice>();
                ProductGroup group = null;
                foreach (MyDevice m in myDevices)
                {
                    if (m.Visible && m.SelectState)
                    {
                        if (group == null && m.Products != null && m.Products.Length != 0)
                        {
                            group = m.Products[0].Group;
                        }
                        tmpList.Add(m);
                    }
                }
                if (tmpList.Count < 2) { return; }
                if (group == null) { group = ProductGroup.AddGroup(groupName); }
                AddGroup(group, tmpList.ToArray());
            }
            catch (Exception ex)
            {
            }
        }
        public void RemoveGroup()
        {
            // Dissolves the group of every selected visible tile that has products: the group of
            // its first product, if it has one, is removed and each product's Group is cleared.
            // The strip is reloaded only if at least one tile was handled.
            try
            {
                bool isChanged = false;
                foreach (MyDevice m in myDevices)
                {
                    if (m.Visible && m.SelectState && m.Products != null && m.Products.Length != 0)
                    {
                        m.Products[0].Group?.Remove();
                        foreach (ProductInfo p in m.Products)
                        {
                            p.Group = null;
                        }
                        isChanged = true;
                    }
                }
                if (isChanged)
                {
                    LoadUI(true);
                }
            }
            catch (Exception ex)
            {
            }
        }
        #region MyDevice事件区域
        /// <summary>
        /// Turns true once a press has moved more than 5 pixels and stays true until the next
        /// press; this is how the click and double-click handlers ignore the click that ends a
        /// drag.
        /// </summary>
        private bool _isMove;
        /// <summary>
        /// Location of the pressed tile at mouse down; MyDevice_Up compares it with the drop
        /// position to tell the drag direction.
        /// </summary>
        private Point _sourcePoint;
        private Point _downPoint;
        private MyDevice _downDevice;
        private void MyDevice_Down(object sender, MouseEventArgs e)
        {
            try
            {
                // Records the press point in this control's coordinates, the pressed tile and its
                // start location, which is also kept in Tag. BringToFront keeps the dragged tile
                // drawn above its neighbours.
                if (e.Button == MouseButtons.Left)
                {
                    _downPoint = this.PointToClient(MousePosition);
                    _downDevice = sender as MyDevice;
                    if (_downDevice != null)
                    {
                        _isMove = false;
                        _sourcePoint = _downDevice.Location;
                        _downDevice.Tag = _sourcePoint;
                        _downDevice.BringToFront();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Each tick shortens the interval by 100 ms down to a floor of 200 ms, so scrolling
            // speeds up while the cursor stays at an edge: 1000, 900 … 300, 200, then 200 onward.
            // The new interval applies from the next tick. MyDevice_Move resets it to 500 when the
            // cursor leaves the edge.
            try
            {
                int interval = timer.Interval - 100;
                if (interval >= 200)
                {
                    timer.Interval = interval;
                }
                eventPageTurning?.Invoke(_pageFlag, this);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 0:不滚动，-1:向左滚动，1：向右滚动
        /// </summary>
        private int _pageFlag;
        private void MyDevice_Move(object sender, MouseEventArgs e)
        {
            try
            {
                // Acts only while the left button is held after a press on a tile. Before the
                // threshold it only waits; after it, every move repositions the tile, updates the
                // page-turning state and highlights drop targets.
                if (e.Button == MouseButtons.Left && _downDevice != null)
                {
                    Point p = this.PointToClient(MousePosition);
                    if (!_isMove)
                    {
                        // On crossing the threshold the tile becomes the only selection, the click
                        // event is raised for it, and it switches to Min mode and rises 9 pixels.
                        // The Mode check keeps this from repeating.
                        if (distance(p,_downPoint) > 5)
                        {
                            if (_downDevice.Mode != MyDevice.ShowMode.Min)
                            {
                                foreach (MyDevice m in myDevices)
                                {
                                    if (!m.Equals(_downDevice))
                                    {
                                        m.SelectState = false;
                                    }
                                }
                                _downDevice.SelectState = true;
                                eventClick?.Invoke(_downDevice, this);
                                _downDevice.Mode = MyDevice.ShowMode.Min;
                                _downDevice.Top -= 9;
                            }
                            // Applies the movement since the press, so the tile does not jump at
                            // the threshold.
                            _downDevice.Left += p.X - _downPoint.X;
                            _isMove = true;
                        }
                    }
                    else
                    {
                        if (this.Parent != null)
                        {
                            // Edge zones are half a tile wide inside the parent. With a 100 pixel
                            // tile and a 1000 pixel parent, x from 1 to 49 scrolls left and 951 to
                            // 999 scrolls right; anything else stops the timer and resets its
                            // interval to 500.
                            Point p1 = this.Parent.PointToClient(MousePosition);
                            int edgeWidth = _downDevice.Width / 2;
                            int parentWidth = this.Parent.Width;
                            if (p1.X > 0 && p1.X < edgeWidth)
                            {
                                _pageFlag = -1;
                            }
                            else if (p1.X > parentWidth - edgeWidth && p1.X < parentWidth)
                            {
                                _pageFlag = 1;
                            }
                            else { _pageFlag = 0; }
                            if (_pageFlag != 0)
                            {
                                // The Enabled check lets the timer run on uninterrupted while the
                                // cursor keeps moving inside a zone.
                                if (!timer.Enabled)
                                {
                                    timer.Start();
                                }
                            }
                            else
                            {
                                timer.Stop();
                                timer.Interval = 500;
                            }
                        }
                        // Centres the tile horizontally on the cursor, shifted by the parent's
                        // Left; the vertical position stays where the lift left it.
                        _downDevice.Left = p.X + this.Parent.Left - _downDevice.Width / 2;
                        Rectangle downRect = new Rectangle(_downDevice.Location, _downDevice.Size);
                        // Another visible tile is highlighted in Max mode and raised 9 pixels only
                        // while its rectangle fully contains the dragged tile's rectangle. A
                        // single device may target any tile, but a grouped tile may only target
                        // another grouped tile. Every raise is paired with a lowering when the
                        // tile leaves that mode.
                        foreach (MyDevice m in myDevices)
                        {
                            if (!m.Equals(_downDevice) && m.Visible)
                            {
                                Rectangle r = new Rectangle(m.Location, m.Size);
                                if (!r.Contains(downRect))
                                {
                                    if (m.Mode != MyDevice.ShowMode.None)
                                    {
                                        m.Mode = MyDevice.ShowMode.None;
                                        m.Top += 9;
                                    }
                                }
                                else
                                {
                                    if (_downDevice.Products.Length == 1)
                                    {
                                        if (m.Mode != MyDevice.ShowMode.Max)
                                        {
                                            m.Mode = MyDevice.ShowMode.Max;
                                            m.Top -= 9;
                                        }
                                    }
                                    else if (_downDevice.Products.Length > 1)
                                    {
                                        if (m.Products.Length > 1)
                                        {
                                            if (m.Mode != MyDevice.ShowMode.Max)
                                            {
                                                m.Mode = MyDevice.ShowMode.Max;
                                                m.Top -= 9;
                                            }
                                        }
                                        else if (m.Mode != MyDevice.ShowMode.None)
                                        {
                                            m.Mode = MyDevice.ShowMode.None;
                                            m.Top += 9;
                                        }
                                    }
                                }
                            }
                        }
                        // _downPoint matters only before the threshold; here it just tracks the
                        // last cursor position.
                        _downPoint = p;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        private void MyDevice_Up(object sender, MouseEventArgs e)
        {
            // A press without movement is left to the click handlers. The dragged tile is kept in
            // down so the finally block can read its selection after _downDevice has been
            // reassigned.
            if (!_isMove || _downDevice == null) { return; }
            MyDevice down = _downDevice;
            try
            {
                if (_downDevice != null)
                {
                    if (_downDevice.Mode != MyDevice.ShowMode.None)
                    {
                        _downDevice.Mode = MyDevice.ShowMode.None;
                    }
                    timer.Stop();
                    ProductInfo dpd = _downDevice.Products[0];
                    ProductGroup group = null;
                    // The first visible highlighted tile becomes the drop target: its group is
                    // reused, or a new group named ProductGroup.groupName is created, and both
                    // tiles are merged. Hiding the dragged tile and running DoEvents lets it
                    // vanish before the regrouping reload. Clearing _downDevice skips the reorder
                    // below and the selection restore in finally.
                    foreach (MyDevice m in myDevices)
                    {
                        if (!m.Equals(_downDevice) && m.Mode == MyDevice.ShowMode.Max && m.Visible)
                        {
                            group = m.GetProductGroup();
                            if (group == null)
                            {
                                group = ProductGroup.AddGroup(ProductGroup.groupName);
                            }
                            _downDevice.Visible = false;
                            Application.DoEvents();
                            AddGroup(group, new MyDevice[] { m, _downDevice });
                            _downDevice.Visible = true;
                            _downDevice = null;
                            break;
                        }
                    }
                    // Otherwise the drop reorders. direction is 0 for a drop left of the origin or at
                    // it, and 1 for a drop to the right.
                    if (_downDevice != null)
                    {
                        //0向左，1向右
                        int direction = 0;
                        if (_sourcePoint.X > _downDevice.Location.X)
                        {
                            direction = 0;
                        }
                        else if (_sourcePoint.X < _downDevice.Location.X)
                        {
                            direction = 1;
                        }
                        Point startPoint = (Point)_downDevice.Tag;
                        // Moves of one tile width or less change nothing; the reload in finally
                        // snaps the tile back to its slot.
                        if (Math.Abs(startPoint.X - _downDevice.Left) > _downDevice.Width)
                        {
                            ///说明移动的距离太大了，只能是在同级移动
                            try
                            {
                                int _currentsort = _downDevice.Products[0].Sort;
                                int first = -1;//第一不相同的组
                                int last = -1;
                                // Grouped tiles are reordered only among group tiles. first is the
                                // first grouped index and last the last, found by stopping at the
                                // first hidden or single-device tile. A single group leaves first
                                // equal to last, so nothing is reordered.
                                if (_downDevice.Products.Length > 1)
                                {
                                    for (int i = 0; i < myDevices.Count; i++)
                                    {
                                        if (!myDevices[i].Visible || myDevices[i].Products.Length <= 1)
                                        {
                                            last = i - 1;
                                            break;
                                        }
                                        if (myDevices[i].Products.Length > 1 && first < 0)
                                        {
                                            first = i;
                                        }
                                    }
                                    // Dragging the first tile further left, or the last tile
                                    // further right, is ignored.
                                    if (first != last && (!myDevices[first].Equals(_downDevice) || direction != 0) && (!myDevices[last].Equals(_downDevice) || direction != 1))
                                    {
                                        // Past either end, the dragged group takes the end tile's
                                        // group Sort; otherwise it takes the Sort of the first
                                        // other tile to its right, minus one when moving right.
                                        // Example with group sorts 1, 2, 3 at indices 0 to 2:
                                        // dragging index 0 rightwards to land between indices 1
                                        // and 2 finds index 2, so SetSort gets 3 − 1 = 2.
                                        if (myDevices[first].Left > _downDevice.Left)
                                        {
                                            _downDevice.Products[0].Group.SetSort(myDevices[first].Products[0].Group.Sort);
                                            // _downDevice is moved to the tile index the group
                                            // will occupy after reloading, so finally restores the
                                            // selection there.
                                            _downDevice = myDevices[first];
                                        }
                                        else if (myDevices[last].Left < _downDevice.Left)
                                        {
                                            _downDevice.Products[0].Group.SetSort(myDevices[last].Products[0].Group.Sort);
                                            _downDevice = myDevices[last];
                                        }
                                        else
                                        {
                                            for (int i = first + 1; i <= last; i++)
                                            {
                                                if (!myDevices[i].Equals(_downDevice) && myDevices[i].Left > _downDevice.Left)
                                                {
                                                    _currentsort = myDevices[i].Products[0].Group.Sort;
                                                    if (direction == 1)
                                                    {
                                                        _currentsort--;
                                                        _downDevice.Products[0].Group.SetSort(_currentsort);
                                                        // Moving right, the group takes the slot just before
                                                        // the tile it was dropped in front of.
                                                        _downDevice = myDevices[i - 1];
                                                    }
                                                    else
                                                    {
                                                        _downDevice.Products[0].Group.SetSort(_currentsort);
                                                        _downDevice = myDevices[i];
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Single devices are reordered among single tiles: first is the
                                    // first single-device index and last the last visible index. The
                                    // same end and in-between rules apply, using each product's
                                    // own Sort.
                                    for (int i = 0; i < myDevices.Count; i++)
                                    {
                                        if (!myDevices[i].Visible)
                                        {
                                            last = i - 1;
                                            break;
                                        }
                                        if (myDevices[i].Products.Length == 1 && first < 0)
                                        {
                                            first = i;
                                        }
                                    }
                                    if (first != last)
                                    {
                                        if (!myDevices[first].Equals(_downDevice) || direction != 0)
                                        {
                                            if (!myDevices[last].Equals(_downDevice) || direction != 1)
                                            {
                                                if (myDevices[first].Left > _downDevice.Left)
                                                {
                                                    _downDevice.Products[0].SetSort(myDevices[first].Products[0].Sort);
                                                    _downDevice = myDevices[first];
                                                }
                                                else if (myDevices[last].Left < _downDevice.Left)
                                                {
                                                    _downDevice.Products[0].SetSort(myDevices[last].Products[0].Sort);
                                                    _downDevice = myDevices[last];
                                                }
                                                else
                                                {
                                                    for (int i = first + 1; i <= last; i++)
                                                    {
                                                        if (!myDevices[i].Equals(_downDevice) && myDevices[i].Left > _downDevice.Left)
                                                        {
                                                            _currentsort = myDevices[i].Products[0].Sort;
                                                            if (direction == 1)
                                                            {
                                                                _currentsort--;
                                                                _downDevice.Products[0].SetSort(_currentsort);
                                                                _downDevice = myDevices[i - 1];
                                                            }
                                                            else
                                                            {
                                                                _downDevice.Products[0].SetSort(_currentsort);
                                                                _downDevice = myDevices[i];
                                                            }
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // LoadUI clears every selection, so the dragged tile's state is read first and
                // then applied to the tile now at its destination; after a merge everything stays
                // cleared.
                bool selectState = down.SelectState;
                LoadUI();
                if (_downDevice != null)
                {
                    _downDevice.SelectState = selectState;
                    _downDevice = null;
                }
            }
        }
        /// <summary>
        /// The anchor for Shift range selection; only plain clicks set it.
        /// </summary>
        private MyDevice _lastDevice;
        private List<MyDevice> _selectDevices = new List<MyDevice>();
        private void MyDevice_Click(object sender, EventArgs e)
        {
            try
            {
                // Clicks that end a drag are ignored. A plain click clears every other tile's
                // selection and makes the clicked tile the anchor, and a Ctrl click leaves other
                // selections untouched.
                if (_isMove) { return; }
                MyDevice m = sender as MyDevice;
                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    if (_lastDevice != null)
                    {
                        int first = -1;
                        int last = -1;
                        // Finds the indexes of the anchor and the clicked tile, swapping them so
                        // the range runs low to high; anchor 5 and click 2 select 2 to 5.
                        // Shift-clicking the anchor itself finds no second index and changes
                        // nothing.
                        for (int i = 0; i < myDevices.Count; i++)
                        {
                            if (myDevices[i].Equals(_lastDevice))
                            {
                                first = i;
                                continue;
                            }
                            if (myDevices[i].Equals(m))
                            {
                                last = i;
                                continue;
                            }
                        }
                        if (first != -1 && last != -1)
                        {
                            if (last < first)
                            {
                                int t = last;
                                last = first;
                                first = t;
                            }
                            for (int i = 0; i < myDevices.Count; i++)
                            {
                                if (i >= first && i <= last)
                                {
                                    myDevices[i].SelectState = true;
                                }
                                else
                                {
                                    myDevices[i].SelectState = false;
                                }
                            }
                        }
                    }
                }
                else if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
                {
                    foreach (MyDevice md in myDevices)
                    {
                        if (!md.Equals(sender))
                        {
                            md.SelectState = false;
                        }
                    }
                    _lastDevice = m;
                }
                foreach (MyDevice md in myDevices)
                {
                    if (md.SelectState)
                    {
                        _selectDevices.Add(md);
                    }
                }
                // eventClick fires for every click that passes the drag check, whatever the
                // modifier.
                eventClick?.Invoke(m, this);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 在按住CTRL后，不让DOUBLIECLICK启动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyDevice_DoubleClick(object sender,EventArgs e) {
            try
            {
                // Only a grouped tile raises eventDoubleClick, passing all its products. A drag, a
                // held Ctrl or a true CheckDoublePoint result suppresses it.
                if (_isMove)
                {
                    return;
                }
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    return;
                }
                MyDevice m = sender as MyDevice;
                if (m == null)
                {
                    return;
                }
                if (m.CheckDoublePoint())
                {
                    return;
                }
                if (m.Products != null && m.Products.Length > 1)
                {
                    eventDoubleClick?.Invoke(m.Products, this);
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
    }
}
