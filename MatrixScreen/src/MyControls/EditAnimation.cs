/*
 * Implements a Windows Forms grid editor that keeps one GridDataInfo object per cell in three
 * parallel row-major layers: the live frame that all edits change, a preview layer that is drawn
 * in its place while a cached frame is shown, and a scratch layer rebuilt on each paint in
 * Multiple mode. Mouse handlers turn pointer positions into cell indexes by dividing by the cell
 * size. Depending on DrawMode they paint or erase squares, pick a color, erase one cell, or drag a
 * rubber band that lifts cells into a floating selection list. Most color changes pass through
 * GridColor_Changed, which saves the old colors on an undo list, raises GridColorChanged and
 * repaints; BackUpColor pops that list. Changing Row or Column rebuilds every layer and drops the
 * undo history, so per-cell state must be set after sizing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MIVEVOHelpLib;

namespace MatrixScreen.MyControls
{
    public class EditAnimation : UserControl
    {
        /// <summary>
        /// Receives the changed cells and their new colors as parallel arrays of equal length.
        /// MoveGrid and the Multiple-mode paste pass null for both arrays to signal that the whole
        /// frame may have changed, so handlers must accept nulls and then reread the frame, for
        /// example with ReadData.
        /// </summary>
        public delegate void EventGridColorChanged(EditAnimation.GridDataInfo[] grids, Color[] color, EditAnimation ctl);

        /// <summary>
        /// Raised only in Absorb mode, on a click over a fully opaque cell, with that cell's row,
        /// column and color.
        /// </summary>
        public delegate void EventAbsorbColor(int row, int col, Color color, EditAnimation ctl);

        /// <summary>
        /// Undo history: each entry pairs the cell objects that changed with the colors they held
        /// before. Entries hold references to live cells, so they only make sense until ResetTable
        /// replaces the cells; that is why ResetTable and WriteData clear the list.
        /// GridColor_Changed trims the oldest entry once more than 100 are stored. The whole-grid
        /// snapshots added by MoveGrid and AddSelectGrid bypass that trim.
        /// </summary>
        List<(GridDataInfo[],Color[])> colRecord = new List<(GridDataInfo[],Color[])>();

        /// <summary>
        /// These are public delegate fields rather than events: assigning one replaces any earlier
        /// handler. A null field simply means nobody is notified, since every call site uses the
        /// null-conditional invoke.
        /// </summary>
        public EventGridColorChanged GridColorChanged;
        public EventAbsorbColor AbsorbColor;

        /// <summary>
        /// Rubber-band state for Multiple mode. downRect is the rectangle in client pixels, kept
        /// with non-negative width and height, and downPoint is the press position it grows from.
        /// mouseDown tells DrawGrid to outline the rectangle and OnMouseUp to turn it into a
        /// selection.
        /// </summary>
        private RectangleF downRect = new RectangleF();
        private PointF downPoint;
        private bool mouseDown;

        /// <summary>
        /// Container for designer components; it is released in Dispose.
        /// </summary>
        private IContainer components = null;

        #region 字段

        /// <summary>
        /// The default grid is 28 columns by 8 rows; changing either one through its property
        /// rebuilds all cell layers.
        /// </summary>
        private int column = 28;
        private int row = 8;
        private Color _lineColor = Color.FromArgb(45, 49, 51);
        private Color _gridColor = Color.FromArgb(0, 0, 0);

        /// <summary>
        /// Alpha used in place of the stored alpha when opaque cells are painted, so it dims the
        /// display without changing cell data.
        /// </summary>
        private int alpha = 255;

        /// <summary>
        /// 是否是缓存色彩数据,数据来自缓存数据
        /// </summary>
        private bool IsCache = false;


        /// <summary>
        /// 缓存绘图色彩基本数据,数据来自缓存数据
        /// </summary>
        private GridDataInfo[][] _cacheGridData;

        /// <summary>
        /// 实时绘图色彩基本数据,数据来自实时数据
        /// </summary>
        private GridDataInfo[][] _gridDataInfos;

        /// <summary>
        /// Color painted by a left press or drag in Fill mode; it is a public field, so changing it
        /// triggers no repaint.
        /// </summary>
        [Description("选中填充颜色"),Category("自定义")]                          
        public Color SelectColor = Color.FromArgb(255, 255, 255);

        /// <summary>
        /// Fill is the starting mode, so a new control paints on a left press right away.
        /// </summary>
        private DrawMode mode = DrawMode.Fill;

        /// <summary>
        /// Number of extra cells the brush reaches right and down. FillColor paints a square of
        /// (fillSize + 1) by (fillSize + 1) cells, so 0 paints one cell and 2 paints 3 by 3.
        /// </summary>
        private int fillSize = 0;

        /// <summary>
        /// Pen width for grid lines. It is subtracted from the client size before dividing into
        /// cells so the last line stays inside the control.
        /// </summary>
        private static int _gridLine = 1;

        /// <summary>
        /// Scratch layer that DrawGrid refills from the live grid on every paint in Multiple mode.
        /// This lets floating selected cells appear at their current positions without being
        /// written into live data.
        /// </summary>
        private GridDataInfo[][] _drawTempColors;
        #endregion

        #region 属性

        /// <summary>
        /// 网格颜色
        /// </summary>
        public Color LineColor
        {
            get { return _lineColor; }
            set 
            { 
                _lineColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 背景颜色
        /// </summary>
        public Color GridColor
        {
            get { return this._gridColor; }
            set
            {
                this._gridColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 列数量
        /// </summary>
        [Description("列数量"), Category("自定义")]
        public int Column
        {
            get { return this.column; }
            set
            {
                // Only a real change rebuilds the layers, because ResetTable discards every cell
                // color, every enabled flag and the undo history.
                if (this.column != value)
                {
                    this.column = value;
                    this.ResetTable();
                }
            }
        }

        /// <summary>
        /// 行数量
        /// </summary>
        [Description("行数量"), Category("自定义")]
        public int Row
        {
            get { return this.row; }
            set
            {
                // Same rule as Column: setting an unchanged value keeps the current frame.
                if (this.row != value)
                {
                    this.row = value;
                    this.ResetTable();
                }
            }
        }

        /// <summary>
        /// 填充模式的填充大小
        /// </summary>
        public int FillSize
        {
            get { return fillSize; }
            // FillColor reads this on each press or drag step, so a new size applies from the next
            // stroke on; no repaint is needed.
            set { fillSize = value; }
        }

        /// <summary>
        /// 格子宽度
        /// </summary>
        private float GridWidth
        {
            get
            {
                // Cell width in pixels: with the default 617-pixel width and 28 columns this gives
                // (617 - 1) / 28 = 22.
                return ((float)(base.ClientSize.Width - _gridLine) / this.column);
            }
        }

        /// <summary>
        /// 格子高度
        /// </summary>
        private float GridHeight
        {
            get
            {
                // Cell height: with the default 177-pixel height and 8 rows it is (177 - 1) / 8 =
                // 22. Mouse handlers divide a pixel position by these values and truncate to get a
                // cell index.
                return ((float)(base.ClientSize.Height - _gridLine) / this.row);
            }
        }

        #endregion

        /// <summary>
        /// 控制 点击选中功能
        /// </summary>
        /// <param name="state"></param>
        private void SetGridSelect(bool state)
        {
            // Only the live layer's IsSelect flags are touched. In Multiple mode, DrawGrid takes
            // selection marks from the floating selection list instead.
            if (_gridDataInfos != null)
            {
                foreach (GridDataInfo[] ps in _gridDataInfos)
                {
                    foreach (GridDataInfo p in ps)
                    {
                        p.IsSelect = state;
                    }
                }
            }
        }

        /// <summary>
        /// 绘图模式
        /// </summary>
        public DrawMode Mode
        {
            get { return mode; }
            set
            {
                // Leaving Multiple mode clears the selection marks on live cells before the mode
                // changes.
                if (mode!=value && mode == DrawMode.Multiple)
                {
                    SetGridSelect(false);
                    this.Invalidate();
                }
                // On any real change the paste anchor is reset and the floating selection is
                // written back into the live grid. This way no lifted cells are left transparent
                // when the new mode starts.
                if (mode != value)
                {
                    _lastdownGridPoint.X = 0;
                    _lastdownGridPoint.Y = 0;
                    FillSelectColor();
                }
                mode = value;
            }
        }

        /// <summary>
        /// 透明度(0-255)
        /// </summary>
        public int Alpha
        {
            get { return alpha; }
            set
            {
                // An equal value returns early to avoid a needless repaint.
                if (alpha == value)
                {
                    return;
                }
                alpha = value;
                Invalidate();
            }
        }

        #region 方法

        /// <summary>
        /// 设置色点颜色
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="color"></param>
        public void SetGridColor(int row, int col, Color color)
        {
            // An equal color is skipped so no empty undo step is recorded. Otherwise the change
            // goes through GridColor_Changed, so it can be undone and listeners are told. Row and
            // column are used directly as indexes and must lie inside the grid.
            if (_gridDataInfos[row][col].color != color)
            {
                GridColor_Changed(new GridDataInfo[] { _gridDataInfos[row][col] }, new Color[] { color });
                this.Invalidate();
            }
        }

        /// <summary>
        /// 获取色点颜色
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public Color GetGridColor(int row, int col)
        {
            return _gridDataInfos[row][col].color;
        }

       /// <summary>
       /// 设置色块是否 启动和关闭
       /// </summary>
       /// <param name="row"></param>
       /// <param name="col"></param>
       /// <param name="state"></param>
        public void SetGridState(int row, int col, bool state)
        {
            // The enabled flag is set in all three layers so the cell is hidden or shown the same
            // way whichever layer DrawGrid paints. Disabled cells are not filled, are left out of
            // the grid lines and outline, are skipped by FillColor and are ignored by the edge
            // checks in MoveGrid. No undo entry or notice is produced.
            _gridDataInfos[row][col].isUse = state;
            _cacheGridData[row][col].isUse = state;
            _drawTempColors[row][col].isUse = state;
        }

        /// <summary>
        /// 获取色块状态
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public bool GetGridState(int row, int col)
        {
            return _gridDataInfos[row][col].isUse;
        }

        /// <summary>
        /// Recolors every cell of the floating selection with one color. It changes the detached
        /// selection copies, not live cells, and records no undo step; the copies reach the live
        /// grid when FillSelectColor commits the selection. Listeners receive those copies, whose x
        /// and y give their current, possibly moved, positions.
        /// </summary>
        public void FillSelectGrid(Color color)
        {
            try
            {
                // Outside Multiple mode, or with nothing selected, the call does nothing.
                if (Mode!= DrawMode.Multiple)
                {
                    return;
                }
                if (selectPoint.Count <= 0)
                {
                    return;
                }
                List<Color> colors = new List<Color>();
                List<GridDataInfo> grids = new List<GridDataInfo>();
                foreach (var grid in selectPoint)
                {
                    grid.color = color;
                    colors.Add(color);
                    grids.Add(grid);
                }
                GridColorChanged?.Invoke(grids.ToArray(), colors.ToArray(), this);
                this.Invalidate();
            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// 颜色改变
        /// </summary>
        /// <param name="gridDatas"></param>
        /// <param name="colors"></param>
        private void GridColor_Changed(GridDataInfo[] gridDatas,Color[] colors)
        {
            try
            {
                // Old colors are captured before being overwritten so the entry pushed below can
                // restore them. Both arrays are expected to have the same length, and any failure
                // is swallowed.
                Color[] oldColors = new Color[colors.Length];
                for (int i = 0; i < gridDatas.Length; i++)
                {
                    oldColors[i] = gridDatas[i].color;
                    gridDatas[i].color = colors[i];
                }
                // Checking before adding keeps this path at no more than 101 entries: with 101
                // stored, the oldest is dropped and the new one is added.
                if (colRecord.Count>100)
                {
                    colRecord.RemoveAt(0);
                }
                 
                // Each call pushes one entry, so a multi-cell change such as a 3 by 3 brush stroke
                // is undone in one step.
                colRecord.Add((gridDatas,oldColors));
                // Listeners get the new colors, not the old ones stored for undo.
                GridColorChanged?.Invoke(gridDatas, colors, this);
                this.Invalidate();
            }
            catch (Exception)
            {
            }
        }
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public EditAnimation()
        {
            // InitializeComponent sets the default size first. Double buffering avoids flicker on
            // the frequent repaints. ResetTable then builds the default 8 by 28 layers so every
            // public method has cells to work on.
            InitializeComponent();
            this.DoubleBuffered = true;
            this.ResetTable();
        }

        /// <summary>
        /// 退回上一次色块操作
        /// </summary>
        public void BackUpColor()
        {
            try
            {
                // Any floating selection is first written back, so undoing a later change keeps
                // the lifted cells. When the selection began, AddSelectGrid stored a whole-grid
                // snapshot on the undo list, and popping that snapshot restores the grid from
                // before the cells were lifted.
                if (selectPoint.Count>0)
                {
                    FillSelectColor();
                }
                if (colRecord.Count>0)
                {
                    List<GridDataInfo> grids = new List<GridDataInfo>();
                    // Takes the newest entry, writes each saved color back into the same cell
                    // objects it recorded, then removes the entry so the next call goes one step
                    // further back.
                    var lastRecord = colRecord[colRecord.Count-1];
                    List<Color> _colors = new List<Color>();
                    for (int i = 0; i < lastRecord.Item1.Length; i++)
                    {
                        lastRecord.Item1[i].color = lastRecord.Item2[i];
                        grids.Add(lastRecord.Item1[i]);
                        _colors.Add(lastRecord.Item2[i]);
                    }
                    colRecord.Remove(lastRecord);
                    Invalidate();
                    if (grids.Count>0)
                    {
                        // Listeners receive the restored colors; an entry with no cells sends no
                        // notice.
                        GridColorChanged?.Invoke(grids.ToArray(), _colors.ToArray(), this);
                    }
                }
            }
            catch 
            {
            }
        }
        /// <summary>
        /// 设置绘图数据 写入到 实时绘图数据
        /// </summary>
        /// <param name="colors"></param>
        public void WriteData(Color[][] colors)
        {
            try
            {
                // Loads a whole frame straight into the live layer, with no undo entry and no
                // GridColorChanged notice. Null makes every cell transparent. Otherwise only the
                // overlap is copied: a 5 by 10 array on an 8 by 28 grid leaves rows 5 to 7 and
                // columns 10 to 27 with their old colors.
                if (colors == null)
                {
                    for (int i = 0; i < row; i++)
                    {
                        for (int j = 0; j < column; j++)
                        {
                            _gridDataInfos[i][j].color = Color.Transparent;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < row && i < colors.Length; i++)
                    {
                        for (int j = 0; j < column && j < colors[i].Length; j++)
                        {
                            _gridDataInfos[i][j].color = colors[i][j];
                        }
                    }

                }
                // The paste anchor, the floating selection and the undo history all refer to the
                // previous frame, so they are reset; otherwise undo entries would write old colors
                // over the loaded frame.
                _lastdownGridPoint.X = 0;
                _lastdownGridPoint.Y = 0;
                selectPoint.Clear();
                colRecord.Clear();
                this.Invalidate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 设置绘图数据 写入到 实时绘图数据
        /// </summary>
        /// <param name="colors"></param>
        public void SetData(Color[][] colors, int offsetX = 0, int offsetY = 0)
        {
            try
            {
                // Writes the array into the live grid shifted right by offsetX and down by
                // offsetY, clipped at the right and bottom edges, as one undoable change. For
                // example, with offsetX 2 on a 28-column grid, source columns 0 to 25 land in
                // columns 2 to 27, and source column 26 ends that row.
                List<GridDataInfo> grids = new List<GridDataInfo>();
                List<Color> _colors = new List<Color>();
                {
                    int tempx, tempy;
                    for (int i = 0; i < colors.Length; i++)
                    {
                        tempy = i + offsetY;
                        if (row <= tempy)
                        {
                            break;
                        }
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            tempx = j + offsetX;
                            if (Column <= tempx)
                            {
                                break;
                            }
                            grids.Add(_gridDataInfos[tempy][tempx]);
                            _colors.Add(colors[i][j]);
                        }
                    }
                }
                if (grids.Count>0)
                {
                    this.GridColor_Changed(grids.ToArray(), _colors.ToArray());
                }
                this.Invalidate();
            }
            catch
            {
            }
        }


        /// <summary>
        /// 显示 缓存上的色块
        /// </summary>
        public void ShowColor( Color[][] colors)
        {
            try
            {
                // A null array ends the preview, so DrawGrid goes back to the live layer; the
                // cache layer keeps its colors.
                if (colors == null)
                {
                    IsCache = false;
                }
                else
                {
                    // Fills the whole cache layer and makes cells the array does not cover
                    // transparent, so no part of an earlier preview shows through. Live data, the
                    // undo history and listeners are untouched. While the preview is shown, edits
                    // still change the live layer.
                    for (int i = 0; i < row; i++)
                    {
                        if (i < colors.Length)
                        {
                            for (int j = 0; j < column; j++)
                            {
                                if (j < colors[i].Length)
                                {
                                    _cacheGridData[i][j].color = colors[i][j];
                                }
                                else
                                {
                                    _cacheGridData[i][j].color = Color.Transparent;
                                }
                            }
                        }
                        else
                        {
                            for (int j = 0; j < column; j++)
                            {
                                _cacheGridData[i][j].color = Color.Transparent;
                            }
                        }
                    }
                    IsCache = true;
                }
                this.Invalidate();
            }
            catch
            {
            }
        }
       /// <summary>
       /// 粘贴 写入实时数据
       /// </summary>
       /// <param name="colors"></param>
        public void PasteData_old(Color[][] colors)
        {
            try
            {
                // Pastes the array at the top-left corner, clipped to the grid, as one undoable
                // change. Every covered cell is written, transparent ones included, so transparent
                // source cells erase what was there; a null array does nothing.
                if (colors == null)
                {
                    return;
                }
                List<GridDataInfo> grids = new List<GridDataInfo>();
                List<Color> _colors = new List<Color>();
                for (int i = 0; i < row && i < colors.Length; i++)
                {
                    for (int j = 0; j < column && j < colors[i].Length; j++)
                    {
                        grids.Add(_gridDataInfos[i][j]);
                        _colors.Add(colors[i][j]);
                    }
                }
                if (grids.Count > 0)
                {
                    this.GridColor_Changed(grids.ToArray(), _colors.ToArray());
                }
            }
            catch
            {
            }
        }

        public GridDataInfo[] CopyData()
        {
            try
            {
                // In Multiple mode the floating selection objects themselves are returned. Later
                // changes to the selection, such as MoveGrid shifting their x and y, therefore
                // show up in the returned array too.
                if (this.Mode == DrawMode.Multiple)
                {
                    return selectPoint.ToArray();
                }
                // Otherwise each live cell is copied into a new object holding its position and
                // color, so the result is a snapshot. Enabled and selected flags are not carried
                // over and come back as the constructor defaults.
                List<GridDataInfo> grids = new List<GridDataInfo>();
                for (int i = 0; i < _gridDataInfos.Length; i++)
                {
                    for (int j = 0; j < _gridDataInfos[i].Length; j++)
                    {
                        grids.Add(new GridDataInfo(j, i) { color = _gridDataInfos[i][j].color });
                    }
                }
                return grids.ToArray();
            }
            catch (Exception)
            {
                // Any failure yields null, so callers must check the result before pasting it.
                return null;
            }
        }

        public void PasteData(Color[][] colors)
        {
            // In Multiple mode the array is shifted so its anchor lands on the last pressed cell.
            // The anchor is the first fully opaque cell found scanning rows top to bottom and,
            // within a row, left to right. An anchor at row 1, column 3 and a press at column 10,
            // row 4 give a shift of 7 right and 3 down, which is passed to AnimationFrame.Move. A
            // zero shift leaves the array as it is.
            if (Mode == DrawMode.Multiple )
            {
                if (_lastdownGridPoint.X >= 0 && _lastdownGridPoint.Y >= 0)
                {
                    int anchorX = -1;
                    int anchorY = -1;
                    for (int i = 0; i < colors.Length; i++)
                    {
                        for (int j = 0; j < colors[i].Length; j++)
                        {
                            if (colors[i][j].A == 255)
                            {
                                anchorX = j;
                                anchorY = i;
                                // This break only leaves the inner loop; the check below then ends
                                // the outer loop once an anchor has been found.
                                break;
                            }
                        }
                        if (anchorX >= 0 && anchorY >= 0)
                        {
                            int shiftX = (_lastdownGridPoint.X - anchorX);
                            int shiftY = (_lastdownGridPoint.Y - anchorY);
                            if (shiftX == 0&&shiftY==0)
                            {
                                break;
                            }
                            colors = AnimationFrame.Move(shiftX, shiftY, colors);
                            break;
                        }
                    }
                }
            }
            List<GridDataInfo> grids = new List<GridDataInfo>();
            List<Color> _colors = new List<Color>();
            // Only fully opaque source cells are written, so transparent parts of the pasted array
            // leave the grid beneath unchanged; the write is one undoable change.
            for (int i = 0; i < row && i < colors.Length; i++)
            {
                for (int j = 0; j < column && j < colors[i].Length; j++)
                {
                    if (colors[i][j].A == 255)
                    {
                        grids.Add(_gridDataInfos[i][j]);
                        _colors.Add(colors[i][j]);
                    }
                }
            }
            if (grids.Count > 0)
            {
                this.GridColor_Changed(grids.ToArray(), _colors.ToArray());
            }
        }

        public void PasteData(GridDataInfo[] copyData)
        {
            try
            {
                int offX = 0;
                int offY = 0;
                List<GridDataInfo> grids = new List<GridDataInfo>();
                List<Color> _colors = new List<Color>();
                // In Multiple mode the pasted cells become a new floating selection. When both
                // coordinates of the last press are nonzero, every cell is shifted by the same
                // amount so the first copied cell lands on the pressed cell: a first cell at (4,
                // 2) and a press at (10, 5) give offX -6 and offY -3. Otherwise cells keep their
                // copied positions; note that 0 is also the value Mode and WriteData reset the
                // anchor to.
                if (Mode == DrawMode.Multiple)
                {
                    if (_lastdownGridPoint.X != 0 && _lastdownGridPoint.Y != 0)
                    {
                        offX = copyData[0].x - _lastdownGridPoint.X;
                        offY = copyData[0].y - _lastdownGridPoint.Y;
                    }
                    else
                    {
                        offX = 0;
                        offY = 0;
                    }
                    // The current selection is committed first, so the pasted cells start a fresh
                    // selection.
                    FillSelectColor();
                    int targetX, targetY;
                    foreach (var copy in copyData)
                    {
                        targetX = copy.x - offX;
                        targetY = copy.y - offY;
                        if (targetY >= 0 && targetX >= 0 && targetY < this.Row && targetX < Column)
                        {
                            grids.Add(_gridDataInfos[targetY][targetX]);
                            _colors.Add(copy.color);
                            // Each cell is lifted by AddSelectGrid, whose snapshot for undo is taken
                            // before any cell changes, and the floating copy then gets the pasted
                            // color. The live cell is left transparent, so the pasted block can be
                            // moved before it is committed.
                            AddSelectGrid(_gridDataInfos[targetY][targetX],false);
                            selectPoint[selectPoint.Count - 1].color = copy.color;
                        }
                    }
                    // Listeners get null arrays, meaning the frame changed without a cell list.
                    // The only undo entry here is the snapshot AddSelectGrid takes when the
                    // selection starts.
                    GridColorChanged?.Invoke(null, null, this);
                    Invalidate();
                    return;
                }else
                foreach (var copy in copyData)
                {
                    // Outside Multiple mode, cells go back to their copied positions, transparent
                    // ones included, as one undoable change.
                    if (copy.y < this.Row && copy.x < Column)
                    {
                        grids.Add(_gridDataInfos[copy.y][copy.x]);
                        _colors.Add(copy.color);
                    }
                }
                   
                if (grids.Count > 0)
                {
                    this.GridColor_Changed(grids.ToArray(), _colors.ToArray());
                }
            }
            catch
            {
            }
        }

        public void MoveGrid(int offsetX, int offsetY)
        {
            try
            {
                List<GridDataInfo> grids = new List<GridDataInfo>();
                List<Color> _colors = new List<Color>();
                if (Mode == DrawMode.Multiple)
                {
                    // In Multiple mode only the floating selection moves: its copies get new
                    // coordinates while the live grid beneath stays as it is. The move is all or
                    // nothing: if any selected cell would leave the grid, nothing moves. With 28
                    // columns, a selected cell in column 27 blocks a move of +1.
                    if (selectPoint.Count <= 0)
                    {
                        return;
                    }
                    foreach (var info in selectPoint)
                    {
                        if (info.x + offsetX<0 || info.x + offsetX >= Column ||info.y + offsetY<0 || info.y + offsetY>=Row)
                        {
                            return;
                        }
                    }
                    foreach (var info in selectPoint)
                    {
                        info.x = info.x + offsetX;
                        info.y = info.y + offsetY;
                    }
                    this.Invalidate();
                    // No undo entry is pushed for this move; undo falls back to the snapshot taken
                    // when the selection began.
                    GridColorChanged?.Invoke(null,null,this);
                }
                else
                {
                    // Outside Multiple mode the whole frame moves, but only if the outermost row
                    // or column it moves toward holds no enabled, visible cell, so content is
                    // never pushed off that edge. Only that single edge line is checked, whatever
                    // the size of the offset.
                    if (offsetX<0)
                    {
                        for (int i = 0; i < this.Row; i++)
                        {
                            if (_gridDataInfos[i][0].isUse && _gridDataInfos[i][0].color.A != 0)
                            {
                                return;
                            }
                        }
                    }
                    else if (offsetX > 0)
                    {
                        for (int i = 0; i < this.Row; i++)
                        {
                            if (_gridDataInfos[i][this.Column-1].isUse && _gridDataInfos[i][Column-1].color.A != 0)
                            {
                                return;
                            }
                        }
                    }
                    if (offsetY < 0)
                    {
                        for (int i = 0; i < this.Column; i++)
                        {
                            if (_gridDataInfos[0][i].isUse && _gridDataInfos[0][i].color.A != 0)
                            {
                                return;
                            }
                        }
                    }
                    else if (offsetY > 0)
                    {
                        for (int i = 0; i < this.Column; i++)
                        {
                            if (_gridDataInfos[Row-1][i].isUse && _gridDataInfos[Row-1][i].color.A != 0)
                            {
                                return;
                            }
                        }
                    }
                    // ReadData also turns non-opaque live cells transparent. The shifted result is
                    // then compared cell by cell, so only cells whose color really changes are
                    // written.
                    var moved = AnimationFrame.Move(offsetX, offsetY, this.ReadData());
                    for (int i = 0; i < moved.Length; i++)
                    {
                        for (int j = 0; j < moved[i].Length; j++)
                        {
                            if (moved[i][j] != _gridDataInfos[i][j].color)
                            {
                                grids.Add(_gridDataInfos[i][j]);
                                _colors.Add(moved[i][j]);
                            }
                        }
                    }
                    if (grids.Count>0)
                    {
                        // Before the new colors are applied, every cell's current color is pushed
                        // as one undo entry, so a single BackUpColor restores the frame from
                        // before the move.
                        List<GridDataInfo> grids1 = new List<GridDataInfo>();
                        List<Color> _colors1 = new List<Color>();
                        for (int i = 0; i < _gridDataInfos.Length; i++)
                        {
                            for (int j = 0; j < _gridDataInfos[i].Length; j++)
                            {
                                grids1.Add(_gridDataInfos[i][j]);
                                _colors1.Add(_gridDataInfos[i][j].color);
                            }
                        }
                        colRecord.Add((grids1.ToArray(),_colors1.ToArray()));
                        for (int i = 0; i < grids.Count; i++)
                        {
                            grids[i].color = _colors[i];
                        }

                        GridColorChanged?.Invoke(null, null, this);
                        
                        this.Invalidate();
                    }
                }

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 读取 色块矩阵数据
        /// </summary>
        /// <returns></returns>
        public Color[][] ReadData()
        {
            //实时数据 是否存在
            if (_gridDataInfos == null)
            {
                // Returns null when there is no grid, or when it has no rows or no columns.
                return null;
            }
            if (_gridDataInfos.Length == 0)
            {
                return null;
            }
            if (_gridDataInfos[0].Length == 0)
            {
                return null;
            }
            // Builds a new row-major array of the visible frame. Only fully opaque cells are
            // copied; other entries keep the default Color value, whose alpha is 0. As a side
            // effect, each non-opaque live cell is set to Color.Transparent, so reading can change
            // live data.
            Color[][] colors = new Color[_gridDataInfos.Length][];
            for (int i = 0; i < _gridDataInfos.Length; i++)
            {
                // 色块
                Color[] col = new Color[_gridDataInfos[i].Length];
                for (int j = 0; j < _gridDataInfos[i].Length; j++)
                {
                    if (_gridDataInfos[i][j].color.A == 255)
                    {
                        col[j] = _gridDataInfos[i][j].color;
                    }
                    else
                    {
                        _gridDataInfos[i][j].color = Color.Transparent;
                    }
                }
                colors[i] = col;
            }
            // Floating selected cells are laid over the result at their current positions, so it
            // matches what is displayed even while a selection is lifted and moved.
            foreach (var gridInfo in selectPoint)
            {
                if (gridInfo.color != Color.Transparent)
                {
                    colors[gridInfo.y][gridInfo.x] = gridInfo.color;
                }
            }
            return colors;
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void Clear(bool isBack = true)
        {
            // With isBack true, every cell with nonzero alpha is set to fully transparent black as
            // one undoable change, with a notice. An already empty grid records nothing.
            if (isBack)
            {
                List<GridDataInfo> grids = new List<GridDataInfo>();
                List<Color> _colors = new List<Color>();
                Color gridColor = Color.FromArgb(0, 0, 0, 0);
                for (int i = 0; i < _gridDataInfos.Length; i++)
                {
                    for (int j = 0; j < _gridDataInfos[i].Length; j++)
                    {
                        if (_gridDataInfos[i][j].color.A!=0)
                        {
                            grids.Add(_gridDataInfos[i][j]);
                            _colors.Add(gridColor);
                        }
                    }
                }
                if (grids.Count > 0)
                {
                    this.GridColor_Changed(grids.ToArray(), _colors.ToArray());
                }
            }
            else
            {
                // With isBack false, cells are cleared directly with no notice, and the undo
                // history is dropped, since its entries would bring back the cleared colors.
                // Neither branch touches the floating selection.
                Color gridColor = Color.FromArgb(0, 0, 0, 0);
                for (int i = 0; i < _gridDataInfos.Length; i++)
                {
                    for (int j = 0; j < _gridDataInfos[i].Length; j++)
                    {
                        if (_gridDataInfos[i][j].color.A != 0)
                        {
                            _gridDataInfos[i][j].color = gridColor;
                        }
                    }
                }
                     colRecord.Clear();
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // All drawing happens in DrawGrid; state changes elsewhere only call Invalidate.
            this.DrawGrid(e.Graphics);
        }

        /// <summary>
        /// 重置 矩阵数据 及绘图
        /// </summary>
        private void ResetTable()
        {
            try
            {
                // Old undo entries point at cell objects that are about to be replaced, so they
                // are dropped first.
                colRecord.Clear();
                this._cacheGridData = new GridDataInfo[row][];
                this._gridDataInfos = new GridDataInfo[row][];
                this._drawTempColors = new GridDataInfo[row][];
                GridDataInfo[] gridData = null;
                GridDataInfo[] cacheData = null;
                GridDataInfo[] drawTempData = null;
                // The three layers get separate objects for each cell, each starting transparent
                // and enabled with its own x (column) and y (row), so changing one layer never
                // changes another. The floating selection list and the cache flag are left as they
                // are.
                for (int i = 0; i < row; i++)
                {
                    gridData = new GridDataInfo[column];
                    cacheData = new GridDataInfo[column];
                    drawTempData = new GridDataInfo[column];
                    for (int j = 0; j < column; j++)
                    {
                        gridData[j] = new GridDataInfo(j, i);
                        cacheData[j] = new GridDataInfo(j, i);
                        drawTempData[j] = new GridDataInfo(j, i);
                    }
                    _gridDataInfos[i] = gridData;
                    _cacheGridData[i] = cacheData;
                    _drawTempColors[i] = drawTempData;
                }
                Invalidate();
            }
            catch (Exception)
            {
            }
        }

        private Color ChangeColor(Color color, float value = 0.5f)
        {
            float r = color.R;
            float g = color.G;
            float b = color.B;
            float transparency = color.A;
            // A negative value darkens by the factor 1 + value; zero or a positive value moves
            // each channel toward 255 by that fraction. With the default 0.5, a red channel of 100
            // becomes (255 - 100) * 0.5 + 100 = 177.5, truncated to 177, and 255 stays 255.
            if (value < 0)
            {
                value = 1 + value;
                r = r * value;
                g = g * value;
                b = b * value;

            }
            else
            {
                r = (255 - r) * value + r;
                g = (255 - g) * value + g;
                b = (255 - b) * value + b;
            }
            // A fully transparent cell gets alpha 50, so a selected empty cell still shows a faint
            // highlight.
            if (transparency == 0)
            {
                transparency = 50;
            }
            // Clamping keeps each channel within 0 to 255 before the int casts, which
            // Color.FromArgb requires.
            if (r < 0)
            {
                r = 0;
            }
            if (r > 255)
            {
                r = 255;
            }
            if (g < 0)
            {
                g = 0;
            }
            if (g > 255)
            {
                g = 255;
            }
            if (b < 0)
            {
                b = 0;
            }
            if (b > 255)
            {
                b = 255;
            }
            return Color.FromArgb((int)transparency, (int)r, (int)g, (int)b);
        }

        private void DrawGrid(Graphics g)
        {
            try
            {

                #region 网格线绘图
                // The pen width is _gridLine, the same value that GridWidth and GridHeight
                // subtract.
                Pen pen = new Pen(this.LineColor, _gridLine);
                float width = GridWidth;
                float height = GridHeight;

                float x1, x2, y1, y2;
                GridDataInfo[][] datainfos;
                // Chooses the layer to draw: the preview cache while ShowColor has one, else in
                // Multiple mode the scratch layer built below, else the live layer.
                if (IsCache)
                {
                    datainfos = _cacheGridData;
                }
                else if (Mode == DrawMode.Multiple)
                {
                    // The scratch layer is rebuilt from live colors with no selection marks. Then
                    // each floating copy places a selection mark, and its color unless that is
                    // Color.Transparent, at its current position. Live cells under lifted copies
                    // are transparent, so a moved selection leaves empty cells where it started.
                    for (int i = 0; i < _gridDataInfos.Length; i++)
                    {
                        for (int j = 0; j < _gridDataInfos[i].Length; j++)
                        {
                            _drawTempColors[i][j].color = _gridDataInfos[i][j].color;
                            _drawTempColors[i][j].IsSelect = false;
                        }
                    }
                    foreach (GridDataInfo info in selectPoint)
                    {
                        if (info.color!= Color.Transparent)
                        {
                            _drawTempColors[info.y][info.x].color = info.color;
                        }
                        _drawTempColors[info.y][info.x].IsSelect = true;
                    }
                    datainfos = _drawTempColors;
                }
                else
                {
                    datainfos = _gridDataInfos;
                }

                foreach (GridDataInfo[] gridInfos in datainfos)
                {
                    foreach (GridDataInfo info in gridInfos)
                    {
                        // Disabled cells are never filled. Selected cells are drawn lightened by
                        // ChangeColor. Other cells are drawn only when fully opaque, and then with
                        // the control's Alpha instead of their own; anything else shows the
                        // control's background.
                        if (info.isUse)
                        {
                            x1 = info.x * width;
                            y1 = info.y * height;
                            if (info.IsSelect)
                            {
                                using (SolidBrush brush = new SolidBrush(ChangeColor(info.color, 0.5f)))
                                {
                                    g.FillRectangle(brush, new RectangleF(new PointF(x1, y1), new  SizeF(width, height)));
                                }
                            }
                            else if (info.color.A == 255)
                            {
                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(alpha,info.color.R, info.color.G, info.color.B)))
                                {
                                    g.FillRectangle(brush, new RectangleF(new PointF(x1, y1), new SizeF(width, height)));
                                }
                            }
                        }
                    }
                }
                // Builds the outer outline as one polygon. Going down the rows, it takes the
                // top-left and bottom-left corners of each row's first enabled cell; going back
                // up, the bottom-right and top-right corners of each row's last enabled cell. Rows
                // with no enabled cell add no points, so disabled cells at the edges fall outside
                // the outline.
                List<PointF> outline = new List<PointF>();
                for (int i = 0; i < this.row; i++)
                {
                    for (int j = 0; j < this.column; j++)
                    {
                        if (datainfos[i][j].isUse)
                        {
                            PointF p = new PointF(datainfos[i][j].x * width, datainfos[i][j].y * height);
                            outline.Add(p);
                            p = new PointF(p.X, p.Y + height);
                            outline.Add(p);
                            break;
                        }
                    }
                }
                for (int i = this.row-1; i >=0; i--)
                {
                    for (int j = this.column - 1; j >= 0 ; j--)
                    {
                        if (datainfos[i][j].isUse)
                        {
                            PointF p = new PointF((datainfos[i][j].x + 1) * width,  (datainfos[i][j].y + 1) * height);
                            outline.Add(p);
                            p = new PointF(p.X, p.Y-height);
                            outline.Add(p);
                            break;
                        }
                    }
                }
                g.DrawPolygon(pen, outline.ToArray());

                x2 = y1 = y2 = x1 = 0;
                // Inner horizontal lines run along the top edge of rows 1 and below, from the
                // first enabled cell to the end of the last one in that row. If a row has no
                // enabled cell, x1 and x2 keep the previous row's values.
                for (int i = 1; i < this.row; i++)
                {
                    for (int j = 0; j < datainfos[i].Length; j++)
                    {
                        if (datainfos[i][j].isUse)
                        {
                            x1 = j * width;
                            break;
                        }
                    }
                    for (int j = datainfos[i].Length - 1; j >= 0; j--)
                    {
                        if (datainfos[i][j].isUse)
                        {
                            x2 = (j + 1) * width;
                            break;
                        }
                    }
                    y2 = y1 = i * height;
                    g.DrawLine(pen, new PointF(x1, y1), new PointF(x2, y2));
                }
                // Vertical lines run along the left edge of each column, from the top of its first
                // enabled cell to the bottom of its last; the right edge of the last column comes
                // from the polygon.
                for (int i = 0; i < this.column; i++)
                {
                    for (int j = 0; j < this.row; j++)
                    {
                        if (datainfos[j][i].isUse)
                        {
                            y1 = j *  height;
                            break;
                        }
                    }
                    for (int j = this.row - 1; j >= 0; j--)
                    {
                        if (datainfos[j][i].isUse)
                        {
                            y2 = (j + 1) * height;
                            break;
                        }
                    }
                    x1 = x2 = i * width;
                    g.DrawLine(pen, new PointF(x1, y1), new PointF(x2, y2));
                }
                // While a rubber band is being dragged in Multiple mode, its rectangle is drawn
                // last, in olive with width 2, over the cells and lines. The pen is reused for it,
                // so this step must come after all grid lines.
                if (mouseDown)
                {
                    pen.Color = Color.FromArgb(128, 128, 0);
                    pen.Width = 2;
                    g.DrawRectangle(pen, downRect.X, downRect.Y, downRect.Width, downRect.Height);
                }
                pen.Dispose();

                #endregion
            }
            catch (Exception ex)
            {
                // Drawing errors are written to the console, and the rest of the frame is skipped.
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// 填充颜色
        /// </summary>
        /// <param name="y"></param>
        /// <param name="x"></param>
        /// <param name="color"></param>
        private void FillColor(int y, int x, Color color)
        {
            try
            {
                // Paints the square anchored at column x, row y and reaching fillSize cells right
                // and down: fillSize 2 at (5, 3) covers rows 3 to 5 and columns 5 to 7. Cells
                // outside the grid, disabled cells and cells already holding the color are
                // skipped, so dragging over painted cells records no empty undo steps. Each call
                // that changes something is one undo entry.
                List<GridDataInfo> grids = new List<GridDataInfo>();
                List<Color> _colors = new List<Color>();
                for (int i = y; i <= y + fillSize; i++)
                {
                    if (i >= 0 && i < row)
                    {
                        for (int j = x; j <= x + fillSize; j++)//选框 为可以多选框 设置颜色也是 多格设计 默认 选中1个格。
                        {
                            if (j >= 0 && j < column && _gridDataInfos[i][j].isUse && _gridDataInfos[i][j].color!=color)
                            {
                                grids.Add(_gridDataInfos[i][j]);
                                _colors.Add(color);
                            }
                        }
                    }
                }
                if (grids.Count > 0)
                {
                    GridColor_Changed(grids.ToArray(), _colors.ToArray());
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Cell of the last press in Multiple mode, used as the paste anchor. It starts at (-1,
        /// -1); Mode and WriteData reset it to (0, 0), and so does a press that maps outside the
        /// grid.
        /// </summary>
        private Point _lastdownGridPoint = new Point(-1, -1);

        /// <summary>
        /// 控件上 鼠标响应
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            try
            {
                // In Fill mode a left press paints with SelectColor and a right press erases to
                // transparent. The pointer is read from Control.MousePosition, converted to client
                // pixels, then divided by the cell size and truncated: with 22-pixel cells, X = 50
                // gives column 2. FillColor clips to the grid, so an index equal to Column paints
                // nothing.
                if (e.Button == MouseButtons.Left && this.Mode == DrawMode.Fill)
                {
                    PointF loc = this.PointToClient(Control.MousePosition);
                    int x = (int)(loc.X / GridWidth);
                    int y = (int)(loc.Y / GridHeight);
                    if (x < 0 || x > Column )
                    {
                        return;
                    }
                    if (y < 0 || y > Row)
                    {
                        return;
                    }
                    this.FillColor(y, x, this.SelectColor);
                }
                else if (e.Button == MouseButtons.Right && this.Mode == DrawMode.Fill)
                {
                    PointF loc = this.PointToClient(Control.MousePosition);
                    int x = (int)(loc.X / GridWidth);
                    int y = (int)(loc.Y / GridHeight);
                    if (x < 0 || x > this.Column)
                    {
                        return;
                    }
                    if (y < 0 || y > this.Row)
                    {
                        return;
                    }
                    this.FillColor(y, x, Color.Transparent);
                }
                // Multiple mode starts a zero-size rubber band at the press point, for any button,
                // and remembers the pressed cell as the paste anchor.
                if (this.mode==DrawMode.Multiple )
                {
                    downPoint = this.PointToClient(Control.MousePosition);
                    downRect.X = downPoint.X;
                    downRect.Y = downPoint.Y;
                    downRect.Width = 0;
                    downRect.Height = 0;
                    mouseDown = true;
                    int x = (int)(downPoint.X / GridWidth);
                    int y = (int)(downPoint.Y / GridHeight);
                    if (x < 0 || x > Column || y < 0 || y > Row)
                    {
                        _lastdownGridPoint.X = 0;
                        _lastdownGridPoint.Y = 0;
                    }
                    else
                    {
                        _lastdownGridPoint.X = x;
                        _lastdownGridPoint.Y = y;
                    }
                    Console.WriteLine(string.Format("按下位置 x={0} y ={1}", _lastdownGridPoint.X, _lastdownGridPoint.Y));
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// 控件上鼠标移动响应
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            try
            {
                // Dragging in Fill mode keeps painting or erasing, with one FillColor call, and so
                // at most one undo entry, per move event. Here indexes are limited to the last row
                // and column.
                if (e.Button == MouseButtons.Left && this.Mode == DrawMode.Fill)
                {
                    PointF loc = this.PointToClient(Control.MousePosition);
                    int x = (int)(loc.X / GridWidth);
                    int y = (int)(loc.Y / GridHeight);
                    if (x < 0 || x > Column-1 )
                    {
                        return;
                    }
                    if (y < 0 || y > Row-1 )
                    {
                        return;
                    }
                    this.FillColor(y, x, this.SelectColor);
                }
                else if (e.Button == MouseButtons.Right && this.Mode == DrawMode.Fill)
                {
                    PointF loc = this.PointToClient(Control.MousePosition);
                    int x = (int)(loc.X / GridWidth);
                    int y = (int)(loc.Y / GridHeight);
                    if (x < 0 || x > this.Column-1)
                    {
                        return;
                    }
                    if (y < 0 || y > this.Row - 1)
                    {
                        return;
                    }
                    this.FillColor(y, x, Color.Transparent);
                }
                else if (e.Button == MouseButtons.Left && this.mode == DrawMode.Multiple)
                {
                    // Keeps the rubber band normalized, with the origin at the lesser coordinate
                    // and a positive size. A press at (100, 50) and a pointer at (60, 80) give X
                    // 60, width 40, Y 50 and height 30.
                    PointF loc = this.PointToClient(Control.MousePosition);
                    float bandWidth = loc.X - downPoint.X;
                    float bandHeight = loc.Y - downPoint.Y;
                    if (bandWidth < 0)
                    {
                        downRect.X = loc.X;
                        bandWidth = -bandWidth;
                    }
                    else
                    {
                        downRect.X = downPoint.X;
                    }
                    if (bandHeight < 0)
                    {
                        downRect.Y = loc.Y;
                        bandHeight = -bandHeight;
                    }
                    else
                    {
                        downRect.Y = downPoint.Y;
                    }
                    downRect.Width = bandWidth;
                    downRect.Height = bandHeight;
                    Invalidate();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The floating selection: detached GridDataInfo copies holding the lifted colors and their
        /// current coordinates. While a cell is lifted its live counterpart is transparent, so the
        /// color exists only here until FillSelectColor writes it back.
        /// </summary>
        private List<GridDataInfo> selectPoint = new List<GridDataInfo>();

        /// <summary>
        /// 框选颜色色点 填充
        /// </summary>
        private void FillSelectColor()
        {
            try
            {
                // Commits the selection: writes each copy's color into the live cell at the copy's
                // current position, which is the moved position after MoveGrid, then empties the
                // list. No undo entry or notice is produced.
                foreach (var info in selectPoint)
                {
                    _gridDataInfos[info.y][info.x].color = info.color;
                }
                selectPoint.Clear();
            }
            catch 
            {
            }
        }

        /// <summary>
        /// 添加 框选的色点 保存色点上的颜色 
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="isControl">是否按下Control键</param>
        private void AddSelectGrid(GridDataInfo grid, bool isControl)
        {
            try
            {
                bool isadd = true;
                // Starting a new selection pushes a snapshot of every live cell's color, so one
                // BackUpColor restores the grid as it was before cells were lifted and moved.
                if (selectPoint.Count == 0)
                {
                
                    List<GridDataInfo> grids = new List<GridDataInfo>();
                    List<Color> _colors = new List<Color>();
                    for (int i = 0; i < this._gridDataInfos.Length; i++)
                    {
                        for (int j = 0; j < _gridDataInfos[i].Length; j++)
                        {
                            grids.Add(_gridDataInfos[i][j]);
                            _colors.Add(_gridDataInfos[i][j].color);
                        }
                    }
                    colRecord.Add((grids.ToArray(), _colors.ToArray()));
                    
                }
                // Matching is by coordinates, so a cell already in the selection is never added
                // twice. With Control held it is toggled off: its color returns to the live cell
                // and it leaves the list. The break right after Remove ends the foreach before the
                // changed list is enumerated again.
                foreach (var info in selectPoint)
                {
                    if (info.x == grid.x && info.y == grid.y)
                    {
                        if (isControl)
                        {
                            _gridDataInfos[info.y][info.x].color = info.color;
                            selectPoint.Remove(info);
                        }
                        isadd = false;
                        break;
                    }
                }
                // A new selection entry copies the cell's color and position, and the live cell
                // becomes transparent.
                if (isadd)
                {
                    GridDataInfo info = new GridDataInfo(grid.x, grid.y);
                    info.color = grid.color;
                    grid.color = Color.Transparent;
                    selectPoint.Add(info);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 控件上 鼠标抬起 响应
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            try
            {
                if (this.mode == DrawMode.Multiple && mouseDown)
                {
                    mouseDown = false;
                    int x1, x2, y1, y2;
                    float x;
                    float y;
                    float width = GridWidth;
                    float height = GridHeight;
                    // Converts the rubber band to a cell range by dividing its edges by the cell
                    // size and truncating: with 22-pixel cells, X 30 and width 60 give columns 30
                    // / 22 = 1 through 90 / 22 = 4. The start is clamped at 0 and the end at the
                    // last row or column.
                    x = downRect.X / width;
                    y = downRect.Y / height;
                    x1 = y1 = x2 = y2 = 0;
                    x1 = (int)x; 
                    x2 = (int)((downRect.X + downRect.Width) / width); 
                    y1 = (int)y;
                    y2 = (int)((downRect.Y + downRect.Height) / height);
                    if (x1 < 0)
                    {
                        x1 = 0;
                    }

                    if (x2 >= this.Column)
                    {
                        x2 = this.Column-1;
                    }

                    if(y1 < 0)
                    {
                        y1 = 0;
                    }

                    if (y2 >= this.Row)
                    {
                        y2 = this.Row-1;
                    }
                    // With Control held, enabled cells in the range are toggled in or out of the
                    // selection, and the rest of the existing selection is kept.
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        for (int i = y1; i <= y2; i++)
                        {
                            for (int j = x1; j <= x2; j++)
                            {
                                if (_gridDataInfos[i][j].isUse)
                                {
                                    _gridDataInfos[i][j].IsSelect = !_gridDataInfos[i][j].IsSelect;
                                    AddSelectGrid(_gridDataInfos[i][j], true);
                                }
                            }
                        }
                    }
                    else {
                        // Without Control, the current selection is committed first, then exactly
                        // the cells in the range are marked and lifted; this path does not check
                        // the enabled flag.
                        FillSelectColor();
                        for (int i = 0; i < _gridDataInfos.Length; i++)
                        {
                            if (i < y1 || i > y2)
                            {
                                for (int j = 0; j < _gridDataInfos[i].Length; j++)
                                {
                                    _gridDataInfos[i][j].IsSelect = false;
                                }
                            }
                            else
                            {
                                for (int j = 0; j < _gridDataInfos[i].Length; j++)
                                {
                                    if (j < x1 || j > x2)
                                    {
                                        _gridDataInfos[i][j].IsSelect = false;
                                    }
                                    else
                                    {
                                        _gridDataInfos[i][j].IsSelect = true;
                                        AddSelectGrid(_gridDataInfos[i][j], false);
                                    }
                                }
                            }
                        }
                    }

                    this.Invalidate();
                }
            }
            catch
            {

            }

        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                // Delete mode erases the clicked cell through SetGridColor, which makes it one
                // undoable change. Absorb mode reports the clicked cell's color through
                // AbsorbColor, but only when that color is fully opaque.
                if (mode == DrawMode.Delete)
                {
                    PointF loc = this.PointToClient(Control.MousePosition);
                    int x = (int)(loc.X / GridWidth);
                    int y = (int)(loc.Y / GridHeight);
                    if (x < 0 || x >= this.Column)
                    {
                        return;
                    }
                    if (y < 0 || y >= this.Row)
                    {
                        return;
                    }
                    this.SetGridColor(y, x, Color.Transparent);

                }else if (mode==DrawMode.Absorb)
                {
                    PointF loc = this.PointToClient(Control.MousePosition);
                    int x = (int)(loc.X / GridWidth);
                    int y = (int)(loc.Y / GridHeight);
                    if (x < 0 || x >= this.Column)
                    {
                        return;
                    }
                    if (y < 0 || y >= this.Row)
                    {
                        return;
                    }

                    if (_gridDataInfos[y][x].color.A==255)
                    {
                        AbsorbColor?.Invoke(y,x,_gridDataInfos[y][x].color,this);
                    }
                }
            }
            catch 
            {

            }
        }
        /// <summary>
        /// 绘图模式
        /// </summary>
        public enum DrawMode
        {
            /// <summary>
            /// None matches no branch in the mouse handlers, so the control ignores the mouse. Fill
            /// paints on press and drag, Multiple selects with a rubber band, Absorb picks a color
            /// on click and Delete erases on click.
            /// </summary>
            None,Fill,Multiple, Absorb,Delete
        }

        /// <summary>
        /// 网格矩阵 基本数据
        /// </summary>
        public class GridDataInfo
        {
            /// <summary>
            /// 格子X坐标
            /// </summary>
            public int x;
            /// <summary>
            /// 格子Y坐标
            /// </summary>
            public int y;
            /// <summary>
            /// 格子是否启用
            /// </summary>
            public bool isUse;
            /// <summary>
            /// 格子填充颜色
            /// </summary>
            public Color color;

            /// <summary>
            /// Selection mark: DrawGrid lightens cells whose flag is set in the layer it draws,
            /// which in Multiple mode is the scratch layer.
            /// </summary>
            public bool IsSelect = false;

            /// <summary>
            /// x is the column and y the row; a new cell starts transparent and enabled.
            /// </summary>
            public GridDataInfo(int x,int y)
            {
                this.x = x;
                this.y = y;
                color = Color.Transparent;
                this.isUse = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose; the base control then
            // releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the default size of 617 by 177 pixels, which with the default 28 columns and 8 rows
        /// gives square 22-pixel cells.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // EditAnimation
            // 
            this.Name = "EditAnimation";
            this.Size = new System.Drawing.Size(617, 177);
            this.ResumeLayout(false);

        }
    }
}
