/*
 * Keeps one double per cell of a parent DefRasterGridLayer, plus this layer's own RasterMask, and
 * always works at the parent's current cell chosen by SetCurrentCell. A write converts the
 * incoming VariableNumber to the source unit, stores the double, then marks the cell in both the
 * grid mask and this layer's mask. A null write clears both. A read rebuilds a VariableNumber from
 * the stored double with the source unit, applies the target unit, and returns null unless both
 * masks mark the cell. Number and ValueType only type-check their argument and pass through Value.
 */
using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.SpatialTools
{
	/// <summary>
	/// Double per cell tied to a VariableRepresentation, with source and target units.
	/// </summary>
	public class RasterSpatialValueRepresentationNumber : ISpatialValueRepresentationNumber
	{
        /// <summary>
        /// Separate from the grid mask, so SetInvalid can hide a cell in this layer without
        /// affecting the other value layers.
        /// </summary>
        private RasterMask _mask;
        private UnitOfMeasure _uomSource;
        private UnitOfMeasure _uomTarget;
        private DefRasterGridLayer _rasterLayer;
        private VariableRepresentation _variableRepresentation;
        /// <summary>
        /// Indexed [column, row] and held in source units.
        /// </summary>
        private Double[,] _values;

        private RasterSpatialValueRepresentationNumber()
        {
            _uomSource = null;
            _uomTarget = null;
            _rasterLayer = null;
            _variableRepresentation = null;
            _mask = null;
        }

        public RasterSpatialValueRepresentationNumber(
            DefRasterGridLayer rasterLayer,
            VariableRepresentation variableRepresentation,
            UnitOfMeasure uomSource,
            UnitOfMeasure uomTarget)
        {
            // The checks run in this order, so with several null arguments the parent layer is the
            // one reported.
            if (rasterLayer == null)
            {
                throw new ArgumentNullException(SpatialTools.ParentRasterLayer);
            }

            if (null == variableRepresentation)
            {
                throw new ArgumentNullException(SpatialTools.VariableRepresentation);
            }

            if (null == uomSource)
            {
                throw new ArgumentNullException(SpatialTools.SourceUnitOfMeasure);
            }

            if (null == uomTarget)
            {
                throw new ArgumentNullException(SpatialTools.TargetUnitOfMeasure);
            }

            _uomSource = uomSource;
            _uomTarget = uomTarget;
            _rasterLayer = rasterLayer;
            _variableRepresentation = variableRepresentation;

            // Sized once from the parent's column and row counts.
            _values = new Double[
                _rasterLayer.CellColumnCount,
                _rasterLayer.CellRowCount];

            // RasterMask throws ArgumentOutOfRangeException when columns times rows divided by
            // 1024 cubed is above 1.
            _mask = new RasterMask(_rasterLayer.CellColumnCount,
                _rasterLayer.CellRowCount);
        }

        #region ISpatialValueRepresentationNumber Members

        /// <summary>
        /// Each read builds a new VariableNumber from the current representation, so replacing it
        /// changes what every later read carries; the stored doubles stay as they are.
        /// </summary>
        public VariableRepresentation VariableRepresentation
        {
            get
            {
                return (_variableRepresentation);
            }

            set
            {
                _variableRepresentation = value;
            }
        }

        public VariableNumber Value
        {
            get
            {
                int column;
                int row;

                // With no current cell both outputs are -1, which the range checks below reject.
                _rasterLayer.GetCurrentCell(out column, out row);

                if (row < 0 || row >= _rasterLayer.CellRowCount)
                {
                    throw new ApplicationException(SpatialTools.RasterLayerRowOutOfBounds);
                }

                if (column < 0 || column >= _rasterLayer.CellColumnCount)
                {
                    throw new ApplicationException(SpatialTools.RasterLayerCellOutOfBounds);
                }

                // Both the grid mask and this layer's own mask must be set for the cell
                // to read back this layer's stored double.
                if (_rasterLayer.IsCellValid(column, row) && _mask[column, row])
                {
                    VariableNumber number;

                    // A new object is built on every read, so changing the units of the returned
                    // number never alters the stored double.
                    number = new VariableNumber(
                        _variableRepresentation,
                        new BaseNumber(_values[column, row], _uomSource));

                    number.TargetUnitOfMeasure = _uomTarget;

                    return (number);
                }

                return (null);
            }
            set
            {
                int column;
                int row;

                _rasterLayer.GetCurrentCell(out column, out row);

                if (row < 0 || row >= _rasterLayer.CellRowCount)
                {
                    throw new ApplicationException(SpatialTools.RasterLayerRowOutOfBounds);
                }

                if (column < 0 || column >= _rasterLayer.CellColumnCount)
                {
                    throw new ApplicationException(SpatialTools.RasterLayerCellOutOfBounds);
                }                
                
                if (null != value)
                {
                    // This sets the target unit on the caller's number to the source unit, so the
                    // stored double is in source units.
                    value.TargetUnitOfMeasure = _uomSource;

                    // TargetValue is now the number expressed in this layer's source unit, and
                    // that is what is stored.
                    _values[column, row] = value.TargetValue;
                    
                    // The grid mark is not undone by SetInvalid, so it stays set for the other
                    // layers even after this layer's mask is cleared.
                    _rasterLayer.SetMaskCell(column, row);

                    _mask[column, row] = true;
                }
                else
                {
                    // Clearing with null marks the cell invalid in the grid for all value layers.
                    _rasterLayer.ClearMaskCell(column, row);
                    _mask[column, row] = false;
                }
            }
        }

        #endregion ISpatialValueRepresentationNumber Members

        #region ISpatialValueRepresentation Members

        public Representation Representation
        {
            // Returned as the base Representation type; it is the same object as
            // VariableRepresentation.
            get { return (_variableRepresentation); }
        }

        #endregion ISpatialValueRepresentation Members

        #region ISpatialValueUomNumber Members

        public UnitOfMeasure SourceUnitOfMeasure
        {
            get { return (_uomSource); }
            // Stored doubles are not converted, so they are reinterpreted: a stored 5 read after
            // switching from metres to feet comes back as 5 feet.
            set { _uomSource = value; }
        }

        public UnitOfMeasure TargetUnitOfMeasure
        {
            get { return (_uomTarget); }
            // Affects only how reads are exposed, not what is stored.
            set { _uomTarget = value; }
        }

        public INumber Number
        {
            get 
            {
                return (this.Value);
            }
            set 
            {
                // A null argument fails this test and throws, so clearing a cell has to go through
                // Value directly.
                if (value is VariableNumber)
                {
                    this.Value = (VariableNumber)value;
                }
                else
                {
                    throw new ArgumentException(SpatialTools.ExpectedVariableNumber, SpatialTools.value);
                }
            }
        }

        #endregion ISpatialValueUomNumber Members

        #region ISpatialValueType Members

        public IValueType ValueType
        {
            get 
            {
                return (this.Value);
            }
            set 
            {
                if (value is VariableNumber)
                {
                    this.Value = (VariableNumber)value;
                }
                else
                {
                    throw new ArgumentException(SpatialTools.ExpectedVariableNumber, SpatialTools.value);
                }
            }
        }

        #endregion ISpatialValueType Members

        public bool IsValid()
        {
            int column;
            int row;

            //GetCurrentCell doesn't step thru the array of cells or
            //pay attention to the isCellValid flag.
            _rasterLayer.GetCurrentCell(out column, out row);

            // Own mask only; the grid mask is not consulted here.
            return _mask[column, row];
        }

        /// <summary>
        /// Only this layer's mask is cleared, and the next write through Value sets it again. With
        /// no current cell the bit index is negative and the mask access throws.
        /// </summary>
        public void SetInvalid()
        {
            int column;
            int row;

            //GetCurrentCell doesn't step thru the array of cells or
            //pay attention to the isCellValid flag.
            _rasterLayer.GetCurrentCell(out column, out row);

            _mask[column, row] = false;
        }
    }
}
