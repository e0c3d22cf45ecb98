/*
 * Models a rectangular raster grid laid over a spatial extent, with a current-cell cursor and a
 * per-cell validity mask that value objects read and write through. RasterMask packs one bit per
 * cell in row-major order. DefRasterGridLayer copies the extent, sizes the mask and tracks the
 * current column and row set by SetCurrentCell. Value objects created by the Add methods are kept
 * in SpatialValues and use that cursor to choose the cell they touch. Cell size and cell-centre
 * coordinates come from the extent's width and height divided by the column and row counts.
 */
using System;
using System.Collections;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.SpatialII.DefaultImplementation;

namespace RallaRia.EIC.SpatialTools
{
    /// <summary>
    /// Holds one validity flag per grid cell, and every flag starts false.
    /// </summary>
    internal class RasterMask
    {
        private BitArray _mask;
        private int _numberOfColumns;
        private int _numberOfRows;

        public RasterMask(int columns, int rows)
        {
            if (!this.IsRasterGridValid(columns, rows))
            {
                throw new ArgumentOutOfRangeException("rows and columns",
                    SpatialTools.RasterGridSizeExceeded);
            }

            _mask = new BitArray(columns * rows, false);
            _numberOfColumns = columns;
            _numberOfRows = rows;
        }

        public bool this[int x, int y]
        {
            get
            {
                int index;

                // Row-major index: with 10 columns, cell x = 3, y = 2 maps to bit 2 × 10 + 3 = 23.
                // Only the combined index is bounds-checked, and that check is done by the
                // BitArray.
                index = (y * _numberOfColumns) + x;

                return _mask[index];
            }
            set
            {
                int index;

                index = (y * _numberOfColumns) + x;
                _mask[index] = value;
            }
        }

        /// <summary>
        /// Integer division of the cell count by 2^30 passes while the quotient is at most 1, so
        /// counts up to 2 × 2^30 − 1 pass. For example, 1000 × 1000 = 1,000,000 gives a quotient of
        /// 0.
        /// </summary>
        private bool IsRasterGridValid(int columns, int rows)
        {
            // The memory limit is an arbitrary number.
            long maxGBytes = 1024 * 1024 * 1024;

            //Don't let the grid get so big it messes up the system.
            return ( (((long)columns * (long)rows) / maxGBytes) <= 1);
        }
    }
    
    public class DefRasterGridLayer : ISpatialRasterLayer
    {
        /// <summary>
        /// Layer-wide validity flags, set when any value object on this layer writes a cell; value
        /// getters check them alongside each value's own mask.
        /// </summary>
        private RasterMask _rasterMask;
        private int _columns;
        private int _rows;        
        private DefSpatialExtent _extent = new DefSpatialExtent();
        /// <summary>
        /// A value of -1 marks no current cell, so GetCurrentCell reports false until
        /// SetCurrentCell succeeds for both coordinates.
        /// </summary>
        private int _currentColumn = -1;
        private int _currentRow = -1;
        private ArrayList _spatialValues = new ArrayList();

        public DefRasterGridLayer(ISpatialExtent extent, int columns, int rows)
        {
            if (null == extent)
            {
                throw new ArgumentNullException(SpatialTools.Extent);
            }

            // Copies the four bounds into this layer's own extent object. CopyFrom throws if their
            // source unit types differ.
            _extent.CopyFrom(extent);

            _columns = columns;
            _rows = rows;

            // Building the mask here also applies the grid-size limit, so an oversized grid fails
            // construction.
            _rasterMask = new RasterMask(columns, rows);
        }

        #region ISpatialRasterLayer Methods

        public int CellColumnCount
        {
            get { return _columns; }
        }

        public int CellRowCount
        {
            get { return _rows; }
        }

        public BaseNumber CellWidth
        {
            get
            {
                if (_extent.IsNull()) return (null);

                // Example: a width of 100 split over 4 columns gives cells 25 wide.
                return (_extent.Width / (double)_columns);
            }
        }

        public BaseNumber CellHeight
        {
            get
            {
                if (_extent.IsNull()) return (null);

                return (_extent.Height / (double)_rows);
            }
        }

        public void SetCurrentCell(int column, int row)
        {
            // The column is validated first. A bad column throws with the row untouched, while a
            // good column followed by a bad row keeps the new column and resets the row to -1, so
            // GetCurrentCell then reports no cell.
            if (column < _columns && column >= 0)
            {
                _currentColumn = column;
            }
            else
            {
                _currentColumn = -1;
                throw new ArgumentOutOfRangeException("column");
            }

            if (row < _rows && row >= 0)
            {
                _currentRow = row;
            }
            else
            {
                _currentRow = -1;
                throw new ArgumentOutOfRangeException("row"); 
            }

        }

        /// <summary>
        /// The out values are filled even when unset (as -1), so callers check the result before
        /// using them.
        /// </summary>
        public bool GetCurrentCell(out int column, out int row)
        {
            column = _currentColumn;
            row = _currentRow;

            if (_currentColumn == -1 || _currentRow == -1)
            {
                return (false);
            }

            return (true);
        }

        public int CurrentRow
        {
            get { return _currentRow; }
        }

        public int CurrentColumn
        {
            get { return _currentColumn; }
        }
        
        public IPoint CurrentCellCenter
        {
            get
            {
                IPoint pt;
                int row;
                int column;

                if (this.Extent.IsNull())
                {
                    throw new ApplicationException(SpatialTools.ExtentNotInitialized);
                }

                if (!this.GetCurrentCell(out column, out row))
                {
                    throw new ApplicationException(SpatialTools.CurrentCellNotSet);
                }

                // Cells count from the south-west corner. With West = 0, cell width 25 and column
                // 2, x = 25 × 2 + 0 + 12.5 = 62.5. The y value is worked the same way from South
                // with the cell height.
                pt = new DefPointStandAlone(
                    (CellWidth * (double)column) + this.Extent.West + (CellWidth / 2.0),
                    (CellHeight * (double)row) + this.Extent.South + (CellHeight / 2.0));

                return (pt);
            }

        }

        public bool CellValid
        {
            get 
            {
                // Uses the current cell directly. With no cell set, both indices are -1, which
                // gives a negative bit index that the BitArray rejects with an exception.
                return this._rasterMask[_currentColumn, _currentRow];
            }
            set 
            { 
                _rasterMask[_currentColumn, _currentRow] = value;
            }
        }

        #endregion ISpatialRasterLayer Properties



        #region ISpatialRasterLayer Properties

        public ISpatialExtent Extent
        {
            get { return _extent; }
        }

        #endregion ISpatialRasterLayer Properties

        #region ISpatialLayer Members

        public SpatialLayerType SpatialLayerType
        {
            get { return(SpatialLayerType.Raster); }
        }

        /// <summary>
        /// Converted to output with this unit of measure. Null by default.
        /// </summary>
        public UnitOfMeasure TargetUnitOfMeasure
        {
            get
            {
                UnitOfMeasure uom;

                uom = null;

                if (_extent != null && !_extent.IsNull())
                {
                    uom = _extent.TargetUnitOfMeasure;
                }

                return uom;
            }
        }

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        /// <summary>
        /// Holds every value object created by the Add methods, in creation order. The list itself
        /// is returned, not a copy.
        /// </summary>
        public ArrayList SpatialValues
        {
            get { return (_spatialValues); }
        }

        /// <summary>
        /// Each value object allocates its own column × row storage and its own mask when it is
        /// created.
        /// </summary>
        public ISpatialValueNumber AddSpatialValue(
            UnitOfMeasure uomSource,
            UnitOfMeasure uomTarget)
        {
            RasterSpatialValueNumber valueNumber;

            if (null == uomSource)
            {
                throw new ArgumentNullException(SpatialTools.SourceUnitOfMeasure);
            }

            if (null == uomTarget)
            {
                throw new ArgumentNullException(SpatialTools.TargetUnitOfMeasure);
            }

            valueNumber = new RasterSpatialValueNumber(
                this, 
                uomSource,
                uomTarget);

            _spatialValues.Add(valueNumber);

            return valueNumber;
        }

        public ISpatialValueRepresentationNumber AddSpatialValueRepresentationNumber(
            VariableRepresentation variableRepresentation,
            UnitOfMeasure uomSource,
            UnitOfMeasure uomTarget)
        {
            RasterSpatialValueRepresentationNumber valueNumber;

            if (null == uomSource)
            {
                throw new ArgumentNullException(SpatialTools.SourceUnitOfMeasure);
            }

            if (null == uomTarget)
            {
                throw new ArgumentNullException(SpatialTools.TargetUnitOfMeasure);
            }

            if (null == variableRepresentation)
            {
                throw new ArgumentNullException(SpatialTools.VariableRepresentation); 
            }

            valueNumber = new RasterSpatialValueRepresentationNumber(
                this,
                variableRepresentation,
                uomSource,
                uomTarget);

            _spatialValues.Add(valueNumber);

            return valueNumber;

        }

        public ISpatialValueInt32 AddSpatialValueInt32()
        {
            RasterSpatialValueInt32 valueInt32;

            valueInt32 = new RasterSpatialValueInt32(this);

            _spatialValues.Add(valueInt32);

            return valueInt32;
        }

        public bool IsCellValid(int column, int row)
        {
            return(_rasterMask[column, row]);
        }

        /// <summary>
        /// Called by value objects when they write a cell, so the layer mask records that a value
        /// has been stored there.
        /// </summary>
        internal void SetMaskCell(int column, int row)
        {
            _rasterMask[column, row] = true;
        }

        /// <summary>
        /// Used when a number value is set to null.
        /// </summary>
        internal void ClearMaskCell(int column, int row)
        {
            _rasterMask[column, row] = false;
        }

        internal void SetMaskCell(int column, int row, bool valid)
        {
            _rasterMask[column, row] = valid;
        }

        #endregion
    }
}
