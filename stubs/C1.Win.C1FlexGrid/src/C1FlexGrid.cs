// Stand-in for the commercial ComponentOne grid (C1.Win.C1FlexGrid): a small tree grid drawn on a
// WinForms control, with only the members that 007's FrmMain calls. It draws a header row with the
// column captions, then the rows (node rows indented by level, with their image), highlights the
// selected row, scrolls vertically, hit-tests points, raises BeforeMouseDown, and accepts drops
// when its DropMode is Manual (the owner's DragOver and DragDrop handlers decide).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : Control, ISupportInitialize
    {
        const int Indent = 16;

        readonly RowCollection _rows;
        readonly ColumnCollection _cols;
        readonly GridTree _tree = new GridTree();
        readonly CellStyleCollection _styles = new CellStyleCollection();
        readonly VScrollBar _vScroll = new VScrollBar();
        DropModeEnum _dropMode;
        int _selRow = -1;
        int _selCol = -1;

        public event BeforeMouseDownEventHandler BeforeMouseDown;

        public C1FlexGrid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            _vScroll.Dock = DockStyle.Right;
            _vScroll.Visible = false;
            _vScroll.ValueChanged += delegate { Invalidate(); };
            Controls.Add(_vScroll);
            _cols = new ColumnCollection(this);
            _rows = new RowCollection(this);
        }

        public RowCollection Rows { get { return _rows; } }
        public ColumnCollection Cols { get { return _cols; } }
        public GridTree Tree { get { return _tree; } }
        public CellStyleCollection Styles { get { return _styles; } }

        /// <summary>The grid has no editor; kept for the owner's settings.</summary>
        public bool AllowEditing { get; set; }
        public bool ExtendLastCol { get; set; }
        /// <summary>The grid never sorts; kept for the owner's settings.</summary>
        public AllowSortingEnum AllowSorting { get; set; }
        /// <summary>Manual: the owner starts drags itself (DoDragDrop).</summary>
        public DragModeEnum DragMode { get; set; }
        public HighLightEnum HighLight { get; set; }
        public SelectionModeEnum SelectionMode { get; set; }
        /// <summary>The designer's column layout string; the owner sets the columns itself.</summary>
        public string ColumnInfo { get; set; }
        /// <summary>The designer's style string; the owner sets the styles itself.</summary>
        public string StyleInfo { get; set; }

        /// <summary>Manual lets the control take drops.</summary>
        public DropModeEnum DropMode
        {
            get { return _dropMode; }
            set { _dropMode = value; AllowDrop = (value != DropModeEnum.None); }
        }

        /// <summary>Selects a cell; in Row selection mode the whole row is highlighted.</summary>
        public void Select(int row, int col)
        {
            // This stub only records the cell and repaints; the library's Select also scrolls the
            // selected cell into view.
            _selRow = row;
            _selCol = col;
            Invalidate();
        }

        /// <summary>Finds the header or data row under a client point; Row is -1 below the rows.</summary>
        public HitTestInfo HitTest(Point point)
        {
            int y = 0;
            for (int i = 0; i < _rows.Count; i++)
            {
                if (i == _rows.Fixed)
                    y -= ScrollOffset;
                int h = _rows[i].HeightDisplay;
                if (point.Y >= y && point.Y < y + h && (i < _rows.Fixed || point.Y >= HeaderHeight))
                    return new HitTestInfo(i < _rows.Fixed ? HitTestTypeEnum.ColumnHeader : HitTestTypeEnum.Cell, i, ColumnAt(point.X));
                y += h;
            }
            return new HitTestInfo(HitTestTypeEnum.None, -1, -1);
        }

        /// <summary>
        /// The body is empty in this stub, unlike the library's C1FlexGrid, which holds back layout
        /// and redraw between BeginInit and EndInit.
        /// </summary>
        public void BeginInit() { }

        public void EndInit() { }

        internal void RowsChanged()
        {
            UpdateScroll();
            Invalidate();
        }

        int ScrollOffset { get { return _vScroll.Visible ? _vScroll.Value : 0; } }

        int HeaderHeight
        {
            get
            {
                int h = 0;
                for (int i = 0; i < _rows.Fixed && i < _rows.Count; i++) h += _rows[i].HeightDisplay;
                return h;
            }
        }

        int ColumnAt(int x)
        {
            int left = 0;
            for (int c = 0; c < _cols.Count; c++)
            {
                int w = ColumnWidth(c);
                if (x >= left && x < left + w) return c;
                left += w;
            }
            return -1;
        }

        int ColumnWidth(int c)
        {
            int w = _cols[c].WidthDisplay;
            if (ExtendLastCol && c == _cols.Count - 1)
            {
                int others = 0;
                for (int i = 0; i < c; i++) others += _cols[i].WidthDisplay;
                w = Math.Max(w, DataWidth - others);
            }
            return w;
        }

        int DataWidth { get { return ClientSize.Width - (_vScroll.Visible ? _vScroll.Width : 0); } }

        void UpdateScroll()
        {
            if (_vScroll == null || _rows == null) return;
            int total = 0;
            for (int i = _rows.Fixed; i < _rows.Count; i++) total += _rows[i].HeightDisplay;
            int view = ClientSize.Height - HeaderHeight;
            bool need = view > 0 && total > view;
            _vScroll.Visible = need;
            if (need)
            {
                _vScroll.Minimum = 0;
                _vScroll.LargeChange = view;
                _vScroll.SmallChange = _rows.DefaultSize;
                _vScroll.Maximum = total;
                if (_vScroll.Value > total - view) _vScroll.Value = total - view;
            }
            else
                _vScroll.Value = 0;
        }

        protected override void OnResize(EventArgs e)
        {
            UpdateScroll();
            base.OnResize(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (_vScroll.Visible)
            {
                int max = _vScroll.Maximum - _vScroll.LargeChange;
                _vScroll.Value = Math.Max(0, Math.Min(max, _vScroll.Value - e.Delta / 120 * 3 * _rows.DefaultSize));
            }
            base.OnMouseWheel(e);
        }

        /// <summary>Raises BeforeMouseDown first (a drag started there ends before it returns),
        /// then selects the cell hit.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            if (BeforeMouseDown != null)
                BeforeMouseDown(this, new BeforeMouseDownEventArgs(e.X, e.Y));
            HitTestInfo ht = HitTest(e.Location);
            if (ht.Type == HitTestTypeEnum.Cell)
                Select(ht.Row, Math.Max(ht.Column, 0));
            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            CellStyle normal = _styles.Normal;
            int header = HeaderHeight;
            int y = 0;
            for (int i = 0; i < _rows.Count; i++)
            {
                bool isFixed = i < _rows.Fixed;
                if (i == _rows.Fixed)
                {
                    y -= ScrollOffset;
                    g.SetClip(new Rectangle(0, header, DataWidth, Math.Max(0, ClientSize.Height - header)));
                }
                Row row = _rows[i];
                int h = row.HeightDisplay;
                if (y + h > 0 && y < ClientSize.Height)
                    PaintRow(g, row, i, isFixed, y, h, normal);
                y += h;
            }
            g.ResetClip();
            base.OnPaint(e);
        }

        void PaintRow(Graphics g, Row row, int index, bool isFixed, int y, int h, CellStyle normal)
        {
            bool focusOk = HighLight == HighLightEnum.Always || Focused;
            int left = 0;
            for (int c = 0; c < _cols.Count; c++)
            {
                int w = ColumnWidth(c);
                Rectangle cell = new Rectangle(left, y, w, h);
                bool selected = !isFixed && focusOk && index == _selRow &&
                    (SelectionMode == SelectionModeEnum.Row || c == _selCol);
                Color back = isFixed ? SystemColors.Control : selected ? SystemColors.Highlight : normal.BackColor;
                Color fore = selected ? SystemColors.HighlightText : SystemColors.WindowText;
                using (Brush b = new SolidBrush(back))
                    g.FillRectangle(b, cell);

                Rectangle text = Rectangle.Inflate(cell, -2, 0);
                string value = isFixed ? _cols[c].Caption : Convert.ToString(row[c]);
                if (!isFixed && c == _tree.Column && row.Node != null)
                {
                    int x = left + 2 + row.Node.Level * Indent;
                    Image image = row.Node.Image;
                    if (image != null)
                    {
                        int ih = Math.Min(image.Height, h);
                        g.DrawImage(image, new Rectangle(x, y + (h - ih) / 2, image.Width * ih / Math.Max(1, image.Height), ih));
                        x += image.Width + 2;
                    }
                    text = new Rectangle(x, y, Math.Max(0, left + w - x), h);
                }
                TextRenderer.DrawText(g, value, Font, text, fore,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                if (isFixed || normal.Border.Style != BorderStyleEnum.None)
                    g.DrawRectangle(SystemPens.ControlDark, left, y, w - 1, h - 1);
                left += w;
            }
        }
    }

    /// <summary>Which column holds the tree, and its drawing flags (this stand-in draws the indent
    /// and image only).</summary>
    public class GridTree
    {
        public int Column { get; set; }
        public TreeStyleFlags Style { get; set; }
    }

    public class CellStyleCollection
    {
        readonly CellStyle _normal = new CellStyle();
        /// <summary>The style of the data cells.</summary>
        public CellStyle Normal { get { return _normal; } }
    }

    public class CellStyle
    {
        readonly CellBorder _border = new CellBorder();

        public CellStyle()
        {
            BackColor = SystemColors.Window;
        }

        public Color BackColor { get; set; }
        public CellBorder Border { get { return _border; } }
    }

    public class CellBorder
    {
        /// <summary>None draws no grid lines between data cells.</summary>
        public BorderStyleEnum Style { get; set; }
    }

    public class HitTestInfo
    {
        internal HitTestInfo(HitTestTypeEnum type, int row, int column)
        {
            Type = type;
            Row = row;
            Column = column;
        }

        public HitTestTypeEnum Type { get; private set; }
        public int Row { get; private set; }
        /// <summary>
        /// Column is internal in this stub, while the library's HitTestInfo exposes it publicly.
        /// </summary>
        internal int Column { get; private set; }
    }

    public class BeforeMouseDownEventArgs : EventArgs
    {
        public BeforeMouseDownEventArgs(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
    }

    public delegate void BeforeMouseDownEventHandler(object sender, BeforeMouseDownEventArgs e);

    public enum HitTestTypeEnum { None, Cell, ColumnHeader }

    public enum BorderStyleEnum { Flat, None }

    [Flags]
    public enum TreeStyleFlags { None = 0, Lines = 1, Symbols = 2 }

    /// <summary>
    /// This stub has only None, unlike the library's AllowSortingEnum, which also has values that
    /// let users sort.
    /// </summary>
    public enum AllowSortingEnum { None }

    /// <summary>
    /// This stub has only Manual, unlike the library's DragModeEnum, which also has automatic drag
    /// modes.
    /// </summary>
    public enum DragModeEnum { Manual }

    public enum DropModeEnum { None, Manual }

    /// <summary>
    /// This stub has no Never value, unlike the library's HighLightEnum.
    /// </summary>
    public enum HighLightEnum { WithFocus, Always }

    /// <summary>
    /// This stub has only Cell and Row, unlike the library's SelectionModeEnum, which also has
    /// range, column and list modes.
    /// </summary>
    public enum SelectionModeEnum { Cell, Row }
}
