using System;
using System.Collections.Generic;

namespace RallaRia.GISGeneral
{
    /// <summary>
    /// Summary description for QuadNode.
    /// </summary>
    public class QuadNode<T>
    {
        public class NodeData
        {
            public T Data;
            public double X;
            public double Y;
        }

        #region Member variables

        private List<NodeData> _data;
        private GisExtent _extent;
        private int _kmax;
        private Coordinate _center;
		private QuadNode<T> _parent;
		private int _row;
		private int _col;

        /// <summary>
        /// Indexed [row, col]: row 0 is the upper half (larger Y), col 1 is the right half (larger
        /// X).
        /// </summary>
        private QuadNode<T>[,] _subNodes = new QuadNode<T>[2, 2];
        private bool _isLeaf = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QuadNode&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="kMax">The k max.</param>
        /// <param name="extent">The extent.</param>
        public QuadNode(int kMax, GisExtent extent, QuadNode<T> parent, int row, int col )
        {
            _kmax = kMax;
            _extent = extent;
            // kMax is the initial list capacity, so a negative kMax throws here.
            _data = new List<NodeData>(kMax);
            // The centre is the split line for both axes; children meet exactly at this point.
            _center = new Coordinate((_extent.XMin + _extent.XMax) / 2, (_extent.YMin + _extent.YMax) / 2);
			_parent = parent;
			_row = row;
			_col = col;

        }

        #endregion

        #region Public Methods


        /// <summary>
        /// Inserts the specified point.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="data">The data.</param>
        public void Insert(Coordinate point, T data)
        {
            Insert(point.X, point.Y, data);
        }

        /// <summary>
        /// Inserts the specified X.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="data">The data.</param>
        public void Insert(double x, double y, T data)
        {
            if (_extent.Contains(x, y))
            {
                if (_isLeaf)
                {
                    NodeData nodeData = new NodeData();
                    nodeData.Data = data;
                    nodeData.X = x;
                    nodeData.Y = y;
                    _data.Add(nodeData);

                    // A leaf splits once its count exceeds kmax, for example on the fourth point
                    // when kmax is 3, unless all its points share one coordinate.
                    if (_data.Count > _kmax && _data.Exists(d => d.X != x || d.Y != y))
                    {
                        _isLeaf = false;
                        SplitNode();
                    }
                }
                else
                {
                    InsertSubNode(x, y, data);
                }
            }
            else
            {
                // Boundary handling depends on GisExtent.Contains; points that child extents
                // exclude at shared edges would throw here.
                throw new ArgumentOutOfRangeException("point");
            }
        }

        #endregion

        #region Public Properties

        public int Row
		{
			get {return _row;}
		}

		public int Col
		{
			get {return _col;}
		}

		public QuadNode<T> Parent
		{
			get{ return _parent;}
		}
        /// <summary>
        /// Gets the sub nodes.
        /// </summary>
        /// <value>The sub nodes.</value>
        public QuadNode<T>[,] SubNodes
        {
            get { return _subNodes; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is leaf.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is leaf; otherwise, <c>false</c>.
        /// </value>
        public bool IsLeaf
        {
            get { return _isLeaf; }
        }

        /// <summary>
        /// Gets the extent.
        /// </summary>
        /// <value>The extent.</value>
        public GisExtent Extent
        {
            get { return _extent; }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>The data.</value>
        public List<NodeData> Data
        {
            get { return _data; }
        }

        #endregion

        #region Split Methods

        private void SplitNode()
        {
            IntializeSubNode(0, 0);
            IntializeSubNode(0, 1);
            IntializeSubNode(1, 0);
            IntializeSubNode(1, 1);

            foreach (NodeData nodeData in _data)
            {
                // Points equal to the centre coordinate go to the right column and upper row,
                // matching the >= tests in InsertSubNode.
                InsertSubNode(nodeData.X, nodeData.Y, nodeData.Data);
            }

            // Data is null after a split, so reading Data on an inner node returns null.
            _data = null;
        }

        private void InsertSubNode(double x, double y, T data)
        {
            int xIndex = (x >= _center.X ? 1 : 0);
            // Y at or above the centre maps to row 0, the upper half, so the row index runs
            // against the Y axis.
            int yIndex = (y >= _center.Y ? 0 : 1);

            if (_subNodes[yIndex, xIndex] == null)
            {
                // Arguments are passed as (column, row), matching the parameter order of
                // IntializeSubNode.
                IntializeSubNode(xIndex, yIndex);
            }
            _subNodes[yIndex, xIndex].Insert(x, y, data);
        }

        private void IntializeSubNode(int xIndex, int yIndex)
        {
            GisExtent subExtent;
            subExtent = new GisExtent();
            subExtent.XMin = (xIndex == 0 ? _extent.XMin : _center.X);
            subExtent.XMax = (xIndex == 0 ? _center.X : _extent.XMax);
            subExtent.YMin = (yIndex == 0 ? _center.Y : _extent.YMin);
            subExtent.YMax = (yIndex == 0 ? _extent.YMax : _center.Y);
            // The child stores yIndex as Row and xIndex as Col; the neighbour walks rely on this
            // to skip the node itself.
            _subNodes[yIndex, xIndex] = new QuadNode<T>(_kmax, subExtent, this, yIndex, xIndex);
        }
        #endregion
    }
}
