// Stand-in for the commercial ComponentOne grid (C1.Win.C1FlexGrid): the rows, tree nodes and
// columns of the grid, with only the members that 007's FrmMain calls. Row 0 is the fixed header
// row; the rows after it hold the data, and a row that is a node is drawn as a tree item.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    /// <summary>The grid's rows; the first Fixed rows form the header.</summary>
    public class RowCollection : IEnumerable
    {
        readonly C1FlexGrid _grid;
        internal readonly List<Row> List = new List<Row>();
        int _defaultSize = 17;

        internal RowCollection(C1FlexGrid grid)
        {
            _grid = grid;
            Count = 1;
        }

        internal int Fixed { get { return 1; } }

        /// <summary>The height of a row whose own height is not set.</summary>
        public int DefaultSize
        {
            get { return _defaultSize; }
            set { _defaultSize = value; _grid.Invalidate(); }
        }

        /// <summary>Setting it drops rows from the end or adds empty rows.</summary>
        public int Count
        {
            get { return List.Count; }
            set
            {
                while (List.Count > value) List.RemoveAt(List.Count - 1);
                while (List.Count < value) List.Add(new Row(_grid));
                _grid.RowsChanged();
            }
        }

        /// <summary>Null for an index outside the rows (HitTest gives -1 below the last row).</summary>
        public Row this[int index]
        {
            get { return (index >= 0 && index < List.Count) ? List[index] : null; }
        }

        /// <summary>Appends a plain row.</summary>
        public Row Add()
        {
            Row row = new Row(_grid);
            List.Add(row);
            _grid.RowsChanged();
            return row;
        }

        /// <summary>Inserts a node row of the given level before the row at index.</summary>
        public Node InsertNode(int index, int level)
        {
            Row row = new Row(_grid);
            row.IsNode = true;
            row.Node.Level = level;
            List.Insert(System.Math.Max(Fixed, System.Math.Min(index, List.Count)), row);
            _grid.RowsChanged();
            return row.Node;
        }

        public IEnumerator GetEnumerator()
        {
            return List.ToArray().GetEnumerator();
        }
    }

    public class Row
    {
        readonly C1FlexGrid _grid;
        readonly Dictionary<int, object> _cells = new Dictionary<int, object>();
        Node _node;
        int _height = -1;

        internal Row(C1FlexGrid grid)
        {
            _grid = grid;
        }

        internal C1FlexGrid Grid { get { return _grid; } }

        public int Index { get { return _grid.Rows.List.IndexOf(this); } }

        public object UserData { get; set; }

        public bool IsNode
        {
            get { return _node != null; }
            set
            {
                if (value && _node == null) _node = new Node(this);
                else if (!value) _node = null;
                _grid.Invalidate();
            }
        }

        /// <summary>Null when the row is not a node.</summary>
        public Node Node { get { return _node; } }

        public int HeightDisplay
        {
            get { return _height < 0 ? _grid.Rows.DefaultSize : _height; }
            set { _height = value; _grid.RowsChanged(); }
        }

        public object this[int col]
        {
            get { object value; return _cells.TryGetValue(col, out value) ? value : null; }
            set { _cells[col] = value; _grid.Invalidate(); }
        }
    }

    /// <summary>The tree side of a node row: its level (indent) and image.</summary>
    public class Node
    {
        readonly Row _row;
        int _level;
        Image _image;

        internal Node(Row row)
        {
            _row = row;
        }

        public Row Row { get { return _row; } }

        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; }
        }

        /// <summary>The number of direct children: the node rows one level deeper that follow it
        /// before the next row of its own level or above.</summary>
        public int Children
        {
            get
            {
                int count = 0;
                List<Row> rows = RowList();
                for (int i = rows.IndexOf(_row) + 1; i < rows.Count; i++)
                {
                    Node next = rows[i].Node;
                    if (next == null || next.Level <= _level) break;
                    if (next.Level == _level + 1) count++;
                }
                return count;
            }
        }

        List<Row> RowList()
        {
            return _row.Grid.Rows.List;
        }
    }

    /// <summary>The grid's columns.</summary>
    public class ColumnCollection
    {
        readonly C1FlexGrid _grid;
        readonly List<Column> _list = new List<Column>();

        internal ColumnCollection(C1FlexGrid grid)
        {
            _grid = grid;
            Count = 1;
        }

        public int Count
        {
            get { return _list.Count; }
            set
            {
                while (_list.Count > value) _list.RemoveAt(_list.Count - 1);
                while (_list.Count < value) _list.Add(new Column(_grid));
                _grid.Invalidate();
            }
        }

        /// <summary>Fixed columns are not drawn differently by this stand-in.</summary>
        public int Fixed { get; set; }

        public Column this[int index] { get { return _list[index]; } }
    }

    public class Column
    {
        readonly C1FlexGrid _grid;
        string _caption = string.Empty;
        int _width = -1;

        internal Column(C1FlexGrid grid)
        {
            _grid = grid;
        }

        public string Name { get; set; }

        /// <summary>The text of the header row.</summary>
        public string Caption
        {
            get { return _caption; }
            set { _caption = value ?? string.Empty; _grid.Invalidate(); }
        }

        public int WidthDisplay
        {
            get { return _width < 0 ? 100 : _width; }
            set { _width = value; _grid.Invalidate(); }
        }
    }
}
